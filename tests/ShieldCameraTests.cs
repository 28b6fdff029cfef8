/*
 * Covers the shield against eye bullets, putting out the cloth, an eye bullet on the player's
 * body, the camera's follow, visit and shake, and teng's following and resting. Most tests reach
 * their place by keys through the Game helpers. Fire puts an eye bullet from the pool just ahead
 * of the player instead of waiting for the enemy. State is read from singletons such as
 * gameManager, useTool and player_amazingCloth and from named scene objects. The order of
 * Input.Hold, Engine.Step and Input.Release matters, because several checks fall while a key is
 * still held.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShieldCameraTests
{
    /// <summary>Takes an eye bullet from the pool as _EnemyShoot does, dz ahead of the player, flying at it.</summary>
    static delBullet_eye Fire(float dz, float dx = 0, float dy = 0)
    {
        // Reads the prefab from the eye's shooter component, so it needs scene 0 with
        // enemy_eye/eye present.
        GameObject prefab = Game.Find<enemy_EyeShoot>("enemy_eye/eye").bullet;
        Vector3 p = Level.player.transform.position;
        // Places the bullet dz ahead along z and 0.1 (plus dy) above the player's position, flying
        // −z at 8 toward them.
        return Game.Shoot("bullet_eye", prefab, p + new Vector3(dx, 0.1f + dy, dz), new Vector3(0, 0, -8)).GetComponent<delBullet_eye>();
    }

    [Fact]
    public void ShieldReflectsThenBlocksBreaksAndRebuilds()
    {
        // up onto the first power cube, in the eye enemy's sight
        Game.ToTheCubes();
        // Running for 40 frames, jumping for 20 and 5 more of D carry the player up onto the cube.
        Game.Run(40, KeyCode.D, KeyCode.LeftShift);
        Game.Run(20, KeyCode.D, KeyCode.K);
        Game.Run(5, KeyCode.D);
        var shield = Level.player.GetComponentInChildren<player_shield>();
        var eye = GameObject.Find("enemy_eye/eye");
        int shots = eye.GetComponent<AudioSource>().plays;

        // L 10 frames after the eye's next shot: it meets the shine within shieldTime and flies back at the eye
        for (int i = 0; i < 100 && eye.GetComponent<AudioSource>().plays == shots; i++) Engine.Step();
        Game.Run(10);
        int hits = Game.Find<showUI>("Be hited").num;
        Input.Hold(KeyCode.L);
        // Steps until the time scale leaves 1, at most 30 frames; the reflection shows as 0.2,
        // which has ended 70 frames later.
        for (int i = 0; i < 30 && Time.timeScale == 1; i++) Engine.Step();
        Assert.Equal(0.2f, Time.timeScale);
        Engine.Step(70);
        Assert.Equal(1f, Time.timeScale);
        // Life below 3 shows that the returned bullet struck the eye.
        Assert.True(eye.GetComponent<enemy_hurt>().life < 3);

        // later shots are only blocked (the eye still sees shi behind the shine): each takes 0.3 of the
        // shield's life, which creeps back until the next
        Assert.False(shield.shield);
        // Counts the frames where shieldLife falls and where it rises until the shield flag drops,
        // at most 1000.
        int drops = 0, rises = 0;
        for (int i = 0; i < 1000 && gameManager.instance.p_shieldFlag; i++)
        {
            float last = shield.shieldLife;
            Engine.Step();
            if (shield.shieldLife < last) drops++;
            else if (shield.shieldLife > last) rises++;
        }
        Assert.False(gameManager.instance.p_shieldFlag);
        // The eye is still in mode 3, and the hit counter has not changed, so no shot reached the
        // player.
        Assert.Equal(3, eye.GetComponentInParent<_EnemyMode>().mode);
        Assert.True(drops >= 3 && rises > 100);
        Assert.Equal(hits, Game.Find<showUI>("Be hited").num);
        // One more frame lets the bright bar empty and the break effects show: the break sound
        // once, a burst clone, and the crack under the now hidden shine.
        Engine.Step();
        Assert.Equal(0f, GameObject.Find("shieldLife(bright)").GetComponent<Image>().fillAmount);
        Assert.Equal(1, GameObject.Find("shieldSE(des)").GetComponent<AudioSource>().plays);
        Assert.NotNull(GameObject.Find("parShieldDes(Clone)"));
        Assert.True(shield.shine.transform.Find("crack").gameObject.activeSelf);
        Assert.False(shield.shine.activeSelf);
        Input.Release(KeyCode.L);
        // 150 frames after release the shield is back with life at 1.
        Engine.Step(150);
        Assert.True(gameManager.instance.p_shieldFlag);
        Assert.Equal(1f, shield.shieldLife);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClothFadesInFromHalfThePutOutClipAndHidesThePlayer()
    {
        Game.Load(0);
        Game.Run(30);
        Game.EndDialog();
        // E selects the cloth; the loop runs once facing right and once facing left, checking the
        // matching holdCloth state on animator layer 3.
        Game.Run(2, KeyCode.E);
        var cloth = player_amazingCloth.instance;
        Animator animator = animations2.instance.movement;
        foreach (var (face, side) in new[] { (KeyCode.D, "right"), (KeyCode.A, "left") })
        {
            Game.Run(10, face);
            Game.Run(20);
            Input.Hold(KeyCode.L);
            // 20 frames into the hold the cloth is still hidden, and by 30 it is out with its hide
            // area, so it appears partway through putting out.
            Engine.Step(20);
            Assert.False(cloth.gameObject.activeSelf);
            Engine.Step(10);
            Assert.True(cloth.gameObject.activeSelf && cloth.hideArea.activeSelf && cloth.puttingFlag);
            // After 70 frames in all it is fully opaque, clothFlag is on and the player is not
            // seen.
            Engine.Step(40);
            Assert.True(animator.GetCurrentAnimatorStateInfo(3).IsName($"holdCloth({side})"));
            Assert.Equal(1f, cloth.GetComponent<SkinnedMeshRenderer>().material.color.a);
            Assert.True(cloth.clothFlag);
            Assert.False(useTool.instance.beSeen());
            if (face == KeyCode.A)
            {
                // C blows up the ground just ahead of shi's feet: shi leaves the ground with L still held
                Input.mousePosition = Camera.main.WorldToScreenPoint(Level.player.transform.position - new Vector3(0, 0.6f, 1));
                // The mouse points 0.6 below and 1 unit along −z from the player, the way they
                // face after A.
                Game.Run(2, KeyCode.C);
                Engine.Step(1);
                Assert.False(Level.player.GetComponent<Cubemove2>().isGround);
                Engine.Step(40);
                // Leaving the ground takes down the cloth, its hide area and clothFlag, even with
                // L still held.
                Assert.False(cloth.gameObject.activeSelf || cloth.hideArea.activeSelf || cloth.clothFlag);
            }
            Input.Release(KeyCode.L);
            // 80 frames after release, the cloth, its hide area and puttingFlag are all off in
            // both passes.
            Engine.Step(80);
            Assert.False(cloth.gameObject.activeSelf || cloth.puttingFlag || cloth.hideArea.activeSelf);
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EyeBulletOnTheBodyHurtsThePlayer()
    {
        Game.Load(0);
        Game.Run(5);
        var body = Level.player.GetComponentInChildren<hurted_player>();
        float z = Level.player.transform.position.z;
        // J is held so the test can see that a hurt player does not shoot: shooted stays false
        // while hurtFlag is on, and is true once it clears 30 frames later.
        Fire(1.5f);
        Input.Hold(KeyCode.J);
        Engine.Step(10);
        Assert.True(body.hurtFlag);
        Assert.False(animations2.instance.shooted);
        // The hit pushes the player back more than 0.1 along −z, plays the hurt sound once and
        // sets the counter text.
        Assert.True(Level.player.transform.position.z < z - 0.1f);
        Assert.Equal(1, GameObject.Find("playerHurtSE").GetComponent<AudioSource>().plays);
        Assert.Equal("Be Hited=1", Game.Find<Text>("Be hited").text);
        Engine.Step(30);
        Input.Release(KeyCode.J);
        Assert.False(body.hurtFlag);
        Assert.True(animations2.instance.shooted);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CameraFollowsVisitsTengComesBackAndShakes()
    {
        Game.Load(0);
        Game.Run(30);
        Game.EndDialog();
        Transform cam = Level.camera.transform, shi = Level.player.transform;
        var follow = cam.GetComponent<camfollow>();
        // Walks right until a talkTip object exists, at most 300 frames; 100 more let the camera
        // settle at 10, 1.4, 0 from the player to within 0.05.
        for (int i = 0; i < 300 && !GameObject.Find("talkTip"); i++) Game.Run(1, KeyCode.D);
        Engine.Step(100);
        Assert.True((cam.position - shi.position - new Vector3(10, 1.4f, 0)).magnitude < 0.05f);

        // once the choice has ended the camera goes to teng, and player input waits while it moves
        Game.Run(1, KeyCode.F);
        Game.Run(1, KeyCode.Return);
        Game.Run(2);
        Game.Run(1, KeyCode.Alpha1);
        Game.EndDialog();
        Engine.Step(2);
        Assert.True(follow.moving);
        float z = shi.position.z;
        // 20 frames of D leave the player's z unchanged while the camera is moving.
        Game.Run(20, KeyCode.D);
        Assert.Equal(z, shi.position.z, 1);
        for (int i = 0; i < 300 && follow.moving; i++) Engine.Step();
        Assert.False(follow.moving);
        Assert.Equal(Level.teng.transform.position.z, cam.position.z, 1);

        // once the entrance's event has ended it goes back to shi
        for (int i = 0; i < 300 && gameManager.instance.getProcess() < 3; i++) Game.Run(1, KeyCode.D);
        for (int i = 0; i < 300 && (eventsDialog.startFlag || !follow.moving); i++) Engine.Step();
        for (int i = 0; i < 300 && follow.moving; i++) Engine.Step();
        Assert.Equal(shi.position.z, cam.position.z, 1);
        Assert.Same(shi, follow.target);

        Quaternion still = cam.rotation;
        // shake turns the camera within 3 frames, and within 60 more it is back at exactly the
        // rotation it had.
        ShakeCamera.instance.shake();
        Engine.Step(3);
        Assert.True(cam.rotation != still);
        Engine.Step(60);
        Assert.True(cam.rotation == still);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TengFollowsRestsInTheDialogStopsOnHAndKeepsItsBox()
    {
        Game.Load(0);
        Transform teng = Level.teng.transform, shi = Level.player.transform;
        var f = teng.GetComponent<follower>();
        // low and high start beyond any height teng reaches, so the first frame replaces both;
        // over 100 frames teng must bob more than 0.1 and stay less than 1 above the player.
        float low = 9, high = -9;
        for (int i = 0; i < 100; i++) { Engine.Step(); low = System.Math.Min(low, teng.position.y); high = System.Math.Max(high, teng.position.y); }
        Assert.True(high - low > 0.1f && high < shi.position.y + 1f);

        // the opening dialog: teng rests (action 2), then follows again (action 3)
        bool rested = false;
        // Each Enter is followed by 10 frames so teng's mode can change between lines; rested
        // records any frame in mode 1 with turning off.
        for (int i = 0; i < 12 && eventsDialog.startFlag; i++)
        {
            Game.Run(1, KeyCode.Return);
            Engine.Step(10);
            rested |= f.mode == 1 && !f.ableToTurn;
        }
        Assert.True(rested);
        Assert.Equal(0, f.mode);

        // Clearing stillToTalk lets the player walk off; teng then ends up within 1.7 of them
        // along z, and each box sits 0.7 to 1.3 to one side of its owner, with shi's 1.5 above.
        gameManager.instance.stillToTalk = false;
        Game.Run(80, KeyCode.D);
        Engine.Step(150);
        Assert.InRange(teng.position.z - shi.position.z, -1.7f, 1.7f);
        Transform shiBox = GameObject.Find("shiBox").transform, tengBox = GameObject.Find("tengBox").transform;
        Assert.Equal(shi.position.y + 1.5f, shiBox.position.y, 3);
        Assert.InRange(Mathf.Abs(shiBox.position.z - shi.position.z), 0.7f, 1.3f);
        Assert.InRange(Mathf.Abs(tengBox.position.z - teng.position.z), 0.7f, 1.3f);

        // The first H holds teng in place while the player walks on; the second lets it catch up
        // within 100 frames.
        Game.Run(1, KeyCode.H);
        float z = teng.position.z;
        Game.Run(80, KeyCode.D);
        Assert.Equal(z, teng.position.z, 1);
        Game.Run(1, KeyCode.H);
        Engine.Step(100);
        Assert.InRange(teng.position.z - shi.position.z, -1.7f, 1.7f);

        // entering at pos1 puts teng beside the player at once
        GlobalControl.instance.p_pos = 1;
        // Loading scene 0 directly, not through Game.Load, keeps p_pos at 1; two frames later teng
        // is within 1.7 of z 30.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Step(2);
        Assert.InRange(Level.teng.transform.position.z - 30f, -1.7f, 1.7f);
        Assert.Empty(Engine.Exceptions);
    }
}
