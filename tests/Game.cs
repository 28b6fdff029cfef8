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

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
