/*
 * Drives the first story scene through its static instances and simulated input. It checks that
 * the dialogue data loads once, that walking, talking and setProcess move the progress number, and
 * that dialogue lines, actions and choices reach their UI texts. It also checks that scene objects
 * appear, fade and vanish as progress changes. Each test starts from Game.Load(0), and several end
 * by requiring no engine exceptions. The helpers advance in fixed engine steps, so later asserts
 * depend on the exact step counts between calls.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    static GameObject Obj(string name) => GameObject.Find(name);
    /// <summary>
    /// Returns null when no object has that name, which is why tests compare a cleared text through
    /// ?? "".
    /// </summary>
    static string Say(string name) => Obj(name)?.GetComponent<Text>().text;
    static void Enter(int times)
    {
        // Each advance sends Return through one Game.Run and then two engine steps, so Enter(7)
        // costs seven presses and fourteen extra steps.
        for (int i = 0; i < times; i++) { Game.Run(1, KeyCode.Return); Engine.Step(2); }
    }
    static void Walk(KeyCode key, Func<bool> until)
    {
        Input.Hold(key);
        // Gives up after 400 steps even if until never turns true, so a walk that misses its goal
        // falls through to the next assert instead of hanging.
        for (int i = 0; i < 400 && !until(); i++) Engine.Step();
        Input.Release(key);
    }

    [Fact]
    public void DialogFileIsReadOnceAndEventsAreFoundByProgress()
    {
        Game.Load(0);
        Events read = Events.instance;

        // The order matters: the following lookups expect progress 2 to give the second event.
        Assert.Equal(new[] { "开场", "选择", "入口", "木桥", "出发" }, read.events.Select(e => e.eventName));
        // 2.0005 still resolves to the event of progress 2 while 2.002 gives null, which pins how
        // far a progress value may sit from an event.
        Assert.Equal("选择", read.getEvent(2.0005f).eventName);
        Assert.Null(read.getEvent(2.002f));
        // A second loader must leave Events.instance as the same object, which is how reading the
        // file only once is checked.
        Obj("GameManager").AddComponent<loadChatXml>();
        Assert.Same(read, Events.instance);
    }

    [Fact]
    public void TriggersAndSetProcessMoveTheStoryOn()
    {
        Game.Load(0);
        gameManager gm = gameManager.instance;
        // Progress stays 0 through the first 20 steps and reaches 1 within 10 more, when the
        // opening event is current.
        Engine.Step(20);
        Assert.Equal(0f, gm.getProcess());
        Engine.Step(10);
        Assert.Equal(1f, eventManager.getProcess());
        Assert.Equal("开场", eventsDialog.currentEvent.eventName);
        // Seven Returns page through the opening dialogue before walking.
        Enter(7);

        Walk(KeyCode.D, () => Obj("talkTip"));
        GameObject tip = Obj("talkTip");
        Assert.Equal("按下 [F] 和藤互动", tip.GetComponent<Text>().text);
        // Teng's world position is turned into screen and then canvas-local coordinates, and the
        // tip must sit within 10 units of it.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gm.MainCanvas.transform as RectTransform,
            Camera.main.WorldToScreenPoint(Level.teng.transform.position), null, out Vector2 overTeng);
        Assert.InRange(Vector3.Distance(overTeng, tip.transform.localPosition), 0f, 10f);
        Game.Run(1, KeyCode.F);
        Assert.Equal(2f, gm.getProcess());
        Assert.Equal("选择", eventsDialog.currentEvent.eventName);
        Assert.Null(Obj("talkTip"));
        // The wait lets the choices show before key 1 picks the first one.
        Engine.Step(110);
        Game.Run(1, KeyCode.Alpha1);
        Enter(1);

        Walk(KeyCode.D, () => gm.getProcess() == 3);
        Assert.Equal("入口", eventsDialog.currentEvent.eventName);
        Assert.Null(Obj("entrance"));
        Enter(1);
        Walk(KeyCode.D, () => gm.getProcess() == 4);
        Assert.Equal(4f, eventManager.getProcess());
        Assert.Equal("木桥", eventsDialog.currentEvent.eventName);
        Enter(1);
        Engine.Step(2);

        // Starting from 4, minus 3 gives 1 and plus 0.5 gives 1.5, so the "=" call with 0 must
        // leave the value unchanged.
        gm.setProcess("-", 3);
        gm.setProcess("=", 0);
        gm.setProcess("+", 0.5f);
        Engine.Step(1);
        Assert.Equal(1.5f, gm.getProcess());
        Assert.False(eventsDialog.startFlag);
        // In special mode over events 1 to 5, the resumer lifts progress from 1.5 to 4, the last
        // event reached, and restarts the dialogue.
        var resume = new GameObject("resume").AddComponent<setoutEvent>();
        resume.mode = setoutEvent.setoutMode.special;
        resume.min = 1; resume.max = 5;
        resume.endChange = true; resume.endProcess = 6; // only event 5 has not happened: the end is not reached
        Engine.Step(2);
        Assert.Equal(4f, gm.getProcess());
        Assert.True(eventsDialog.startFlag);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DialogShowsLinesRunsActionsAndTakesChoices()
    {
        Game.Load(0);
        follower teng = Level.teng.GetComponent<follower>();
        // By step 30 the opening line is shown and its action has spawned a particle clone.
        Engine.Step(30);
        Assert.Equal("藤：这里是哪里？", Say("tengText"));
        Assert.NotNull(Obj("爆破粒子enemyHurt_red(Clone)"));
        Engine.Step(100);
        Assert.Equal("藤：好像有什么在发光。", Say("tengText"));
        Enter(1);
        Assert.Equal("石：别乱跑，跟紧我。", Say("shiText"));
        // The system panel is absent until its own line comes up, and then shi's text is emptied.
        Assert.Null(Obj("systemSpeakUI"));
        Enter(1);
        Assert.Equal("按回车键继续对话。", Say("systemText"));
        Assert.Equal("", Say("shiText") ?? "");
        Enter(1);
        Assert.Equal("藤：我有点累了，先歇一会儿。", Say("tengText"));
        // This line's action sets teng's follower mode to 1, and a later line sets it back to 0.
        Assert.Equal(1, teng.mode);
        // Waiting does not advance the dialogue, which moves on only with Return.
        Engine.Step(100);
        Assert.Null(Obj("systemSpeakUI"));
        Enter(1);
        Assert.Equal(0, teng.mode);
        Enter(1);
        Assert.True(eventsDialog.isFinished);
        Assert.Null(Obj("tengSpeakUI"));

        Walk(KeyCode.D, () => Obj("talkTip"));
        Game.Run(1, KeyCode.F);
        Engine.Step(110);
        // Options are numbered in the order keys Alpha1 to Alpha3 select them.
        Assert.Equal(new[] { "1[在找路]", "2[在休息]", "3[不告诉你]" }, new[] { Say("chooseD1"), Say("chooseD2"), Say("chooseD3") });
        Game.Run(1, KeyCode.Alpha3);
        Engine.Step(1);
        Assert.Equal("藤：哼，小气鬼。", Say("tengText"));
        // Picking an option clears the choice texts and runs that option's action, which spawns
        // oldSign.
        Assert.Equal("", Say("chooseD1") ?? "");
        Assert.NotNull(Obj("oldSign"));
        Enter(1);
        // Ending the dialogue clears startFlag and removes the sign.
        Assert.False(eventsDialog.startFlag);
        Assert.Null(Obj("oldSign"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StoryObjectsFollowTheProgress()
    {
        Game.Load(0);
        gameManager gm = gameManager.instance;
        // mark should appear after its delay at teng's position, raised by up and shifted by
        // right.
        var mark = new GameObject("mark").AddComponent<showUp>();
        mark.mode = showUp.showMode.delay;
        mark.delayT = 0.1f;
        mark.pos = showUp.posMode.destination;
        mark.destination = Level.teng.transform;
        mark.up = 1; mark.right = 0.5f;
        float height = Level.teng.transform.position.y + 1;
        var on = new GameObject("on").AddComponent<showUp>();
        on.mode = showUp.showMode.on;
        Engine.Step(1);
        Assert.True(on.gameObject.activeSelf);
        // At the start no talk flag is shown and the movement tip is up.
        Assert.True(gm.stillToTalk);
        Assert.Null(Obj("talkFlag"));
        Assert.Equal("按下 [A] [D] 移动", Say("tipsText"));
        Assert.False(mark.gameObject.activeSelf);
        Engine.Step(5);
        Vector3 teng = Level.teng.transform.position;
        // right = 0.5 lands on z, and up is added to teng's height read before any step.
        Assert.Equal(new Vector3(teng.x, height, teng.z + 0.5f), mark.transform.position);

        Engine.Step(30);
        Game.Run(50, KeyCode.D);
        // Holding D for 50 runs must keep the player on the z = 0 plane.
        Assert.Equal(0f, Level.player.transform.position.z, 2);
        Enter(7);
        Engine.Step(250);
        Assert.Equal("", Say("tipsText") ?? "");

        Walk(KeyCode.D, () => gm.getProcess() == 3);
        // The bridge exists only after the entrance dialogue ends, then fades in: partly
        // transparent 3 steps later, nearly opaque 60 steps after that.
        Assert.Null(Obj("bridge"));
        Enter(1);
        Engine.Step(3);
        Material bridge = Obj("bridge").GetComponent<Renderer>().material;
        float first = bridge.GetColor("_Color").a;
        Engine.Step(60);
        Assert.InRange(first, 0.01f, 0.8f);
        Assert.True(bridge.GetColor("_Color").a > 0.9f);
        Assert.NotNull(Obj("oldSign"));

        Walk(KeyCode.A, () => Level.scene == 1);
        GameObject echo = Obj("introEcho");
        Engine.Step(1);
        // Compared with == null because Unity makes a destroyed object equal to null; the echo
        // must be gone one step after scene 1 loads.
        Assert.True(echo == null);
        Assert.Empty(Engine.Exceptions);
    }
}
