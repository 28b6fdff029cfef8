/*
 * Drives the player in scene 0 after its opening dialog and checks walking, running and turning,
 * the jump cut and the pooled double jump, raised magic with pooled bullets, the tool switch, and
 * the noise the eye enemy hears. Begin loads the scene, reads the dialog through and caches the
 * player's Rigidbody and Animator in static fields. Every test calls Begin first, so those fields
 * always point at the latest load. Keys are held with Game.Run or Input.Hold, and frames advanced
 * with Engine.Step where a check must fall between press and release.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static Rigidbody body;
    static Animator anim;

    /// <summary>Scene 0 with the opening dialog read through with Enter.</summary>
    static void Begin()
    {
        Game.Load(0);
        Game.Run(30);
        Game.EndDialog();
        // Stops here if Game.EndDialog used up its 20 tries with the dialog still open.
        Assert.False(eventsDialog.startFlag);
        body = Level.player.GetComponent<Rigidbody>();
        anim = Level.player.GetComponentInChildren<Animator>();
    }

    [Fact]
    public void MoveWalksRunsTurnsAndStops()
    {
        Begin();
        // Walking +z gives yaw 0 and an animator x of 0.5; adding LeftShift raises speed by more
        // than 1 and x above 0.8.
        Game.Run(30, KeyCode.D);
        float walk = body.velocity.z;
        Assert.True(walk > 1);
        Assert.Equal(0f, Level.player.transform.eulerAngles.y, 1);
        Assert.Equal(0.5f, anim.GetFloat("x"), 1);

        Game.Run(30, KeyCode.D, KeyCode.LeftShift);
        Assert.True(body.velocity.z > walk + 1);
        Assert.True(anim.GetFloat("x") > 0.8f);

        // A and D held together cancel out: after 100 frames both velocity and x are back at 0.
        Game.Run(100, KeyCode.A, KeyCode.D);
        Assert.Equal(0f, body.velocity.z, 0);
        Assert.Equal(0f, anim.GetFloat("x"), 1);

        Game.Run(30, KeyCode.A);
        Assert.True(body.velocity.z < -1);
        Assert.Equal(180f, Level.player.transform.eulerAngles.y, 1);

        // With p_moveFlag cleared, 100 frames of D produce no movement.
        gameManager.instance.p_moveFlag = false;
        Game.Run(100, KeyCode.D);
        Assert.Equal(0f, body.velocity.z, 0);
        Assert.Equal(0f, anim.GetFloat("x"), 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void JumpCutsTheRiseAndDoubleJumpsOnAPooledPlatform()
    {
        Begin();
        // Input.Hold and Engine.Step are used here so K can be released in mid-rise; one frame
        // after release the upward speed is below half of what it was.
        Input.Hold(KeyCode.K);
        Engine.Step(5);
        GameObject par = GameObject.Find("循环粒子jump(Clone)");
        float rising = body.velocity.y;
        Assert.True(rising > 4);
        Input.Release(KeyCode.K);
        Engine.Step(1);
        Assert.True(body.velocity.y < rising / 2);

        Game.Run(10);
        Assert.True(Level.camera.transform.position.x > 10.5f);
        // A second K in the air sets the upward speed to 7 and leaves a jumpstand clone.
        Game.Run(1, KeyCode.K);
        Assert.Equal(7f, body.velocity.y, 1);
        GameObject stand = GameObject.Find("jumpstand(Clone)");
        Game.Run(60);
        // 60 frames later the stand and the jump particle are only switched off, and the next jump
        // and double jump bring the same objects back, so both are reused.
        Assert.False(stand.activeSelf);
        Assert.False(par.activeSelf);

        Game.Run(1, KeyCode.K);
        Assert.True(par.activeSelf);
        Game.Run(15);
        Game.Run(1, KeyCode.K);
        Assert.True(stand.activeSelf);
        Game.Run(60);
        Assert.False(stand.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HoldingJRaisesMagicAndFiresAPooledBullet()
    {
        Begin();
        var g = Level.player.GetComponentInChildren<gun>();
        var hand = Level.player.GetComponentInChildren<magic>();
        // from z 2 facing -z the shot slows down before it reaches the exit trigger
        Game.Run(40, KeyCode.D);
        // The steps leave the player at rest facing −z; 20 frames of J raise the effect but not
        // yet magicOn, so magic needs a longer hold.
        Game.Run(40);
        Game.Run(2, KeyCode.A);
        Game.Run(20, KeyCode.J);
        GameObject effect = GameObject.Find("goUpMagic(Clone)");
        var glow = effect.transform.Find("glow").GetComponent<MeshRenderer>().material;
        Assert.False(hand.magicOn);
        // After 40 held frames magic is on and x is below −0.3, 4 bullets remain, and the bullet
        // flies −z faster than 5 while the body drifts +z.
        Input.Hold(KeyCode.J);
        Engine.Step(40);
        Assert.True(hand.magicOn);
        Assert.True(anim.GetFloat("x") < -0.3f);
        Assert.Equal(4, g.numBullet);
        Assert.True(glow.GetColor("_TintColor").a > 0.3f);
        GameObject bullet = GameObject.Find("bullet_player(Clone)");
        Assert.True(bullet.GetComponent<Rigidbody>().velocity.z < -5);
        Assert.True(body.velocity.z > 0);
        GameObject fire = GameObject.Find("gunFire(Clone)");
        Input.Release(KeyCode.J);
        Game.Run(20);
        Assert.False(fire.activeSelf);
        // faded records whether the bullet was ever active with tint alpha below 0.9 during the
        // 200 frames, since a single check could miss the fade before it switches off.
        bool faded = false;
        for (int i = 0; i < 200; i++)
        {
            Engine.Step(1);
            faded |= bullet.activeSelf && bullet.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a < 0.9f;
        }
        Assert.True(faded);
        Assert.False(bullet.activeSelf);
        // Passes once the effect is destroyed, through Unity's bool conversion.
        Assert.False(effect);

        // a hand against the wall raises no magic
        int left = g.numBullet;
        // At z −13, pushed by A for 30 frames, 60 frames of J raise no effect and spend no bullet.
        Level.player.transform.position = new Vector3(0, 0.6f, -13f);
        Game.Run(30, KeyCode.A);
        Game.Run(60, KeyCode.J);
        Assert.Null(GameObject.Find("goUpMagic(Clone)"));
        Assert.Equal(left, g.numBullet);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ETogglesTheToolAndShowsTheHud()
    {
        Begin();
        var hud = GameObject.Find("_tool").GetComponent<CanvasGroup>();
        // E selects tool 2 in both the UI and useTool and shows the cloth image; the HUD is nearly
        // opaque, then fades below 0.6 within 100 idle frames.
        Game.Run(10, KeyCode.E);
        Assert.Equal(2, UI_tool.instance.toolID);
        Assert.Equal(2, useTool.instance.ToolID);
        Assert.NotNull(GameObject.Find("Image_cloth"));
        Assert.Null(GameObject.Find("Image_shield"));
        Assert.True(hud.alpha > 0.95f);
        Game.Run(100);
        Assert.True(hud.alpha < 0.6f);
        // putting out the cloth keeps the tool busy: the new tool waits
        Input.Hold(KeyCode.L);
        Game.Run(30);
        Assert.True(player_amazingCloth.instance.puttingFlag);
        // E pressed while the cloth is being put out moves the UI to tool 1, but useTool stays on
        // 2.
        Game.Run(2, KeyCode.E);
        Input.Release(KeyCode.L);
        Assert.Equal(1, UI_tool.instance.toolID);
        Assert.NotNull(GameObject.Find("Image_shield"));
        Assert.Equal(2, useTool.instance.ToolID);
        // once the cloth is put back and its layer is down, the shield is the tool and L raises it
        Game.Run(80);
        Assert.Equal(1, useTool.instance.ToolID);
        // Three frames of L raise both shine and shield, and two frames after release both are
        // down.
        Game.Run(3, KeyCode.L);
        var shield = Level.player.GetComponentInChildren<player_shield>();
        Assert.True(shield.shine.activeSelf && shield.shield);
        Game.Run(2);
        Assert.False(shield.shine.activeSelf || shield.shield); // the shield goes down with the shine
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RunningAndHardLandingsMakeNoiseThatTheEyeHears()
    {
        Begin();
        // The noise object comes on only with LeftShift held, and goes off within 80 idle frames.
        GameObject noise = Level.player.transform.Find("noise").gameObject;
        Game.Run(10, KeyCode.D);
        Assert.False(noise.activeSelf);
        Game.Run(30, KeyCode.D, KeyCode.LeftShift);
        Assert.True(noise.activeSelf);
        Game.Run(80);
        Assert.False(noise.activeSelf);

        var ear = GameObject.Find("enemy_eye/_ear_").GetComponent<_EnemyHearing>();
        Assert.False(ear.heared);
        // a drop near the eye enemy lands hard
        Level.player.transform.position = new Vector3(0, 6, 16);
        // 60 frames cover the fall from y 6 and the landing, which turns the noise on and is
        // heard.
        Game.Run(60);
        Assert.True(noise.activeSelf);
        Assert.True(ear.heared);
    }
}
