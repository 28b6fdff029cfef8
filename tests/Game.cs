using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Loads the start's level fresh for each test and drives it with keys and frames.</summary>
public static class Game
{
    public static void Load(int scene)
    {
        Engine.Reset();
        eventsDialog.startFlag = false;
        eventsDialog.isFinished = false;
        eventsDialog.currentEvent = null;
        eventManager.setProcess(0);
        loadChatXml.flag = true;
        Level.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>Holds the keys for n frames, then releases them.</summary>
    public static void Run(int frames, params KeyCode[] keys)
    {
        foreach (KeyCode k in keys) Input.Hold(k);
        Engine.Step(frames);
        foreach (KeyCode k in keys) Input.Release(k);
    }

    /// <summary>Reads the playing dialog through with Enter.</summary>
    public static void EndDialog()
    {
        for (int i = 0; i < 20 && eventsDialog.startFlag; i++) { Run(1, KeyCode.Return); Run(2); }
    }

    /// <summary>Takes a bullet from its pool as the guns do, reset and flying at velocity.</summary>
    public static GameObject Shoot(string key, GameObject prefab, Vector3 at, Vector3 velocity)
    {
        GameObject b = objectPools.instance.create(key, prefab, at, Quaternion.LookRotation(velocity));
        b.GetComponent<delbullet>()?.Reset();
        b.GetComponent<delBullet_eye>()?.Reset();
        b.GetComponent<Rigidbody>().velocity = velocity;
        return b;
    }

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
