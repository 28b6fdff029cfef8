// The start: loads the level, then reads `N KEY... [@X,Y]` lines (hold those keys for N frames, release
// the others, with the mouse at screen pixel X,Y), runs the frames and prints one status line after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Registration must come before LoadScene, which builds a scene from its registered
        // builder. An optional first argument picks the scene, and it must parse as an integer.
        Level.Register();
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A line such as "30 D Space @100,200" holds D and Space for 30 frames with the mouse
            // at (100, 200). Lines that are empty or do not start with a number are skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !int.TryParse(words[0], out int frames)) continue;
            // An @ word may appear anywhere after the count, and if there are several, the last
            // one wins. Each must hold both X and Y separated by a comma.
            foreach (string[] xy in words.Where(w => w.StartsWith("@")).Select(w => w.Substring(1).Split(',')))
                Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
            // Key names are matched case-insensitively to KeyCode. A name that is not a KeyCode
            // makes Enum.Parse throw.
            var keys = words.Skip(1).Where(w => !w.StartsWith("@")).Select(k => Enum.Parse<KeyCode>(k, true)).ToList();
            // Every key not listed is released first, then each listed key is held. A key listed
            // on consecutive lines therefore stays held across batches.
            foreach (KeyCode k in Enum.GetValues<KeyCode>()) if (!keys.Contains(k)) Input.Release(k);
            keys.ForEach(Input.Hold);
            Engine.Step(frames);
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Returns an empty string when no object has that name or the object has no Text.
    /// </summary>
    static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>()?.text ?? "";

    public static string Status()
    {
        var s = $"frame {Engine.frameCount} scene {Level.scene}";
        // Player fields appear only while gameManager.instance exists and has a player.
        GameObject p = gameManager.instance ? gameManager.instance.player : null;
        if (p)
        {
            var body = p.GetComponent<Rigidbody>();
            s += $" | player {p.transform.position} v {body.velocity}";
            var move = p.GetComponent<Cubemove2>();
            // Only the story player has Cubemove2, so the workshop cube prints position, velocity,
            // progress and camera but skips these tool, shield and bullet fields.
            if (move) s += $" grounded {move.isGround} tool {UI_tool.instance?.toolID} in use {useTool.instance?.ToolID}"
                + $" cloth {player_amazingCloth.instance?.gameObject.activeSelf}"
                + $" shield {p.GetComponentInChildren<player_shield>()?.shieldLife:F2} raised {p.transform.Find("shield/shine").gameObject.activeSelf}"
                + $" bullets {p.GetComponentInChildren<gun>()?.numBullet} time {Time.timeScale}"
                + $" {Text("Be hited")}";
            s += $" | progress {gameManager.instance.getProcess()} | camera {Camera.main.transform.position}"
                + (Camera.main.GetComponent<camfollow>() is camfollow cf && cf.moving ? " moving" : "");
        }
        s += $" | teng '{Text("tengText")}' shi '{Text("shiText")}' system '{Text("systemText")}'";
        s += $" | choices '{Text("chooseD1")}' '{Text("chooseD2")}' '{Text("chooseD3")}' | tips '{Text("tipsText")}' '{Text("talkTip")}'";
        if (GameObject.Find("airGround") is GameObject a) s += $" | platform tilt {a.transform.localEulerAngles.x:F1}";
        foreach (GameObject c in GameObject.FindGameObjectsWithTag("cube"))
            s += $" | cube {c.transform.position} mass {c.GetComponent<enermy>().mass} lift {c.GetComponent<goUp>().upPower}";
        // Only objects tagged "enemy" that carry _EnemyMode are listed, which are the roots built
        // by EnemyFrame. Aim is added only for the follower boss.
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("enemy").Where(e => e.GetComponent<_EnemyMode>()))
            s += $" | {e.name} mode {e.GetComponent<_EnemyMode>().mode} life {e.GetComponentInChildren<enemy_hurt>()?.life}"
                + (e.GetComponent<enemy_FollowerMode>() is enemy_FollowerMode f && f ? $" aim {f.aim:F2}" : "");
        return s;
    }
}
