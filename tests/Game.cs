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

    /// <summary>Runs right (D, LeftShift) until shi passes z, reading each dialog on the way through with Enter.</summary>
    public static void RunTo(float z)
    {
        for (int i = 0; i < 1000 && Level.player.transform.position.z < z; i++)
            Run(1, eventsDialog.startFlag && i % 2 == 0 ? KeyCode.Return : KeyCode.D, KeyCode.LeftShift);
    }

    /// <summary>Scene 0 by keys: the opening, the entrance and the crossing read through; shi stops before the power cubes.</summary>
    public static void ToTheCubes()
    {
        Load(0);
        Run(30);
        EndDialog();
        RunTo(10.5f);
        Run(10);
        EndDialog();
        for (int i = 0; i < 300 && Level.camera.GetComponent<camfollow>().moving; i++) Run(1);
    }

    /// <summary>On from the power cubes by keys: onto the first cube, along the second, over the eye enemy
    /// (a jump and a double jump) and up onto the near end of the tilting platform. Each number is a run of
    /// frames with D and LeftShift held; a negative one holds K too.</summary>
    public static void ToThePlatform()
    {
        ToTheCubes();
        foreach (int n in new[] { 40, -20, 95, -12, 2, -10, 90, -12, 2, -10, 10 })
            Run(System.Math.Abs(n), n < 0 ? new[] { KeyCode.D, KeyCode.LeftShift, KeyCode.K } : new[] { KeyCode.D, KeyCode.LeftShift });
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
