// A plain stand-in for the game engine, which is not here: renderers, materials, lights, sound,
// the camera's projection and the animator's states. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material() { }
        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
        public void SetColor(string name, Color value) => colors[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float f) ? f : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        /// <summary>
        /// This returns the stored material itself. Unity instead hands each renderer its own copy
        /// on first access, so edits do not reach other users of a shared material.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }
        internal bool visible;

        internal override void Cloned(Dictionary<Object, Object> map)
        {
            materials = materials.Select(m => new Material(m)).ToArray();
            visible = false;
        }

        /// <summary>Sends OnBecameVisible/OnBecameInvisible as a renderer enters or leaves the main camera's screen.</summary>
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (Renderer r in Engine.components.OfType<Renderer>().Where(r => r && r.gameObject.inScene).ToList())
            {
                // Only the main camera and the transform's position count here. Unity uses the
                // renderer's bounds against any camera, the scene view included.
                bool now = cam != null && r.gameObject.activeInHierarchy && cam.OnScreen(r.transform.position);
                if (now == r.visible) continue;
                r.visible = now;
                Engine.Send(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How often Play was called; the stand-in plays no sound.</summary>
        public int plays;
        public void Play() => plays++;
    }

    public class Animation : Behaviour { }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main =>
            Engine.components.OfType<Camera>().FirstOrDefault(c => c && c.gameObject.inScene && c.isActiveAndEnabled && c.tag == "MainCamera");

        float Focal => 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float nx = local.x / z * Focal / Aspect, ny = local.y / z * Focal;
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            var local = new Vector3(nx * Aspect / Focal, ny / Focal, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        internal bool OnScreen(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name;
        public override string ToString() => $"AnimatorStateInfo({state}, {normalizedTime:F2})";
    }

    /// <summary>No clips: a state is what the host plays or what a transition it gave enters, and its time
    /// grows by deltaTime each frame.</summary>
    public class Animator : Behaviour
    {
        Dictionary<int, (string state, float time)> layers = new Dictionary<int, (string, float)>();
        Dictionary<int, string> firstStates = new Dictionary<int, string>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<int, float> weights = new Dictionary<int, float>();
        List<(int layer, string from, string to, Func<Animator, bool> when, bool atEnd)> transitions =
            new List<(int, string, string, Func<Animator, bool>, bool)>();

        /// <summary>The host's side (Unity has no such call): a transition of the controller on a layer.
        /// from null: the layer has no state yet; to null: the layer leaves its state. atEnd waits for
        /// normalizedTime 1. The new state starts at time 0.</summary>
        public void AddTransition(int layer, string from, string to, Func<Animator, bool> when, bool atEnd = false) =>
            transitions.Add((layer, from, to, when, atEnd));

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // A negative layer falls to layer 0. In Unity, -1 picks the first layer that holds a
            // state of that name.
            if (layer < 0) layer = 0;
            if (!firstStates.ContainsKey(layer)) firstStates[layer] = stateName;
            layers[layer] = (stateName, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            layers.TryGetValue(layerIndex, out var s) ? new AnimatorStateInfo { state = s.state, normalizedTime = s.time } : default;

        internal void Advance(float dt)
        {
            foreach (int layer in layers.Keys.ToList())
                layers[layer] = (layers[layer].state, layers[layer].time + dt);
            foreach (int layer in transitions.Select(t => t.layer).Distinct().ToList())
            {
                AnimatorStateInfo now = GetCurrentAnimatorStateInfo(layer);
                var go = transitions.FirstOrDefault(t => t.layer == layer && t.from == now.state && (!t.atEnd || now.normalizedTime >= 1) && t.when(this));
                if (go.when == null) continue;
                if (go.to == null) layers.Remove(layer);
                else layers[layer] = (go.to, 0f);
            }
        }

        internal override void EngineEnable()
        {
            foreach (var first in firstStates) layers[first.Key] = (first.Value, 0f);
        }

        internal override void Cloned(Dictionary<Object, Object> map)
        {
            layers = new Dictionary<int, (string, float)>(layers);
            firstStates = new Dictionary<int, string>(firstStates);
            parameters = new Dictionary<string, object>(parameters);
            weights = new Dictionary<int, float>(weights);
            transitions = new List<(int, string, string, Func<Animator, bool>, bool)>(transitions);
        }

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) ? (T)v : default;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        /// <summary>
        /// An unset layer gives 0 here, layer 0 included, while Unity's base layer weight is always
        /// 1.
        /// </summary>
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out float w) ? w : 0f;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public static class RectTransformUtility
    {
        /// <summary>With a null camera the canvas covers the screen, its centre at local (0, 0).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The rect's own position and size are ignored, and the result is always true. Unity
            // maps the point into the rect's local space and returns false when the point misses
            // its plane.
            localPoint = new Vector2(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}
