/*
 * Drives the eye enemy and the follower boss through loaded scenes frame by frame, and checks what
 * they do. For the eye it checks its mode, light colour and animator flags as it hears, sees and
 * then loses the player, and how much life bullets on its eye and body take. It also checks how
 * enemy bullets fade, stop short and meet player bullets, and how the boss aims, fires volleys,
 * follows and is hurt. Bullets come through Game.Shoot, which draws them from the pool under the
 * key passed and uses the prefab read from a live gun component. Each test starts with Game.Load
 * and ends by requiring that the engine recorded no exceptions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Needs a loaded level: the prefab is read from the gun under Level.player, and
    /// "bullet_player" is the pool key the object is drawn under.
    /// </summary>
    static GameObject PlayerShot(Vector3 at, Vector3 velocity) =>
        Game.Shoot("bullet_player", Level.player.GetComponentInChildren<gun>().bullet, at, velocity);

    /// <summary>
    /// Finds the eye enemy by name on every call, so it would throw once that object is destroyed;
    /// the test that kills the enemy calls it only before the kill.
    /// </summary>
    static GameObject EyeShot(Vector3 at, Vector3 velocity) =>
        Game.Shoot("bullet_eye", GameObject.Find("enemy_eye").GetComponentInChildren<enemy_EyeShoot>().bullet, at, velocity);

    /// <summary>
    /// Reads the plays counter of the named object's AudioSource; assertions compare it with exact
    /// running totals, for example 1 after the first hit and 2 after the second.
    /// </summary>
    static int Plays(string name) => GameObject.Find(name).GetComponent<AudioSource>().plays;

    [Fact]
    public void EyeEnemyPatrolsHearsSeesShootsAndCalmsDown()
    {
        Game.Load(0);
        var enemy = GameObject.Find("enemy_eye");
        var move = enemy.GetComponent<enemy_EyeMove>();
        var eye = enemy.transform.Find("eye");
        var model = enemy.transform.Find("model").GetComponent<Animator>();
        Game.Run(1);
        // Puts the player near the enemy with its noise object on, so the enemy can hear it
        // without the player moving.
        Level.player.transform.position = new Vector3(0, 0.6f, 23.5f);
        Level.player.transform.Find("noise").gameObject.SetActive(true);
        Game.Run(20);
        // z is sampled after the first 20 frames so the next 20 can show the enemy has stopped: in
        // mode 2 it must hold z to one decimal place.
        float z = enemy.transform.position.z;
        Game.Run(20);
        Assert.Equal(2, move.mode);
        Assert.Equal(z, enemy.transform.position.z, 1);
        Assert.Equal(Color.yellow, eye.GetComponent<Light>().color);
        Assert.True(model.GetBool("open"));

        Game.Run(50);
        // The one-degree margin allows for float error, and eulerAngles reports yaw in 0 to 360,
        // so a turn to −90 reads as 270.
        Assert.InRange(enemy.transform.eulerAngles.y, 269f, 271f);
        Assert.Equal(3, move.mode);
        Assert.Equal(Color.red, eye.GetComponent<Light>().color);
        // 160 frames leave room for several shots; the checks use lower bounds, so they hold for
        // any count from two shots and one hit upward.
        Game.Run(160);
        Assert.True(eye.GetComponent<AudioSource>().plays >= 2);
        Assert.True(GameObject.Find("Be hited").GetComponent<showUI>().num >= 1);

        // Moving the player back to the origin and switching the noise off removes both sight and
        // sound, so the enemy steps down: mode 2 after 175 frames, then mode 1 with a blue light
        // and the lid shut after 100 more.
        Level.player.transform.position = new Vector3(0, 0.6f, 0);
        Level.player.transform.Find("noise").gameObject.SetActive(false);
        Game.Run(175);
        Assert.Equal(2, move.mode);
        Game.Run(100);
        Assert.Equal(1, move.mode);
        Assert.Equal(Color.blue, eye.GetComponent<Light>().color);
        Assert.False(model.GetBool("open"));
        // After 250 more frames it faces yaw 90 again, is back within z 22.5 to 23.1 and blinks,
        // so the patrol has resumed near its starting place.
        Game.Run(250);
        Assert.InRange(enemy.transform.eulerAngles.y, 89f, 91f);
        Assert.InRange(enemy.transform.position.z, 22.5f, 23.1f);
        Assert.True(model.GetBool("blink"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BulletsOnEyeAndBodyTakeLifeUntilTheEnemyDies()
    {
        Game.Load(0);
        Game.Run(1);
        var enemy = GameObject.Find("enemy_eye");
        var life = enemy.GetComponentInChildren<enemy_hurt>();
        // eye is the transform carrying enemy_hurt, and body is a mesh deep in the model, so the
        // shots below land on two different parts.
        Transform eye = life.transform, body = enemy.transform.Find("model/Bone001/ChamferCyl001");
        Quaternion view = Level.camera.transform.rotation;

        // Each shot starts 2 units short of its target along z and flies +z at 15, so it crosses
        // the target on its way.
        PlayerShot(eye.position - new Vector3(0, 0, 2), new Vector3(0, 0, 15));
        Game.Run(10);
        // Worked trace of life: 2 after the eye hit; 1.5 after the body hit, so a body hit takes
        // 0.5; 0.5 after the reflected eye bullet, which takes 1; the last body shot then kills.
        Assert.Equal(2f, life.life);
        Assert.Equal(1, Plays("bodyHurtSE"));
        // A hit must move the camera's rotation away from the one captured before the shot.
        Assert.NotEqual(view, Level.camera.transform.rotation);
        PlayerShot(body.position - new Vector3(0, 0, 2), new Vector3(0, 0, 15));
        Game.Run(30);
        Assert.Equal(1.5f, life.life);
        Assert.Equal(2, Plays("bodyHurtSE"));

        // reflectFlag is set after Game.Shoot, so the Reset that Shoot calls runs before it; with
        // the flag set, the eye bullet hurts its own enemy.
        GameObject reflected = EyeShot(eye.position - new Vector3(0, 0, 2), new Vector3(0, 0, 12));
        reflected.GetComponent<delBullet_eye>().reflectFlag = true;
        Game.Run(10);
        Assert.Equal(0.5f, life.life);
        PlayerShot(body.position - new Vector3(0, 0, 2), new Vector3(0, 0, 15));
        Game.Run(10);
        Assert.Equal(1, Plays("enermyDieSE"));
        Assert.NotNull(GameObject.Find("爆破粒子enemyDie(Clone)"));
        // Assert.False on the destroyed enemy passes because Unity's bool conversion reports a
        // destroyed object as false.
        Assert.False(enemy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EnemyBulletsFadeHitWallsClashAndPassTheirOwnSide()
    {
        Game.Load(0);
        Game.Run(1);
        // The eye's position is read once, and every spawn below is an offset from it.
        Vector3 eye = GameObject.Find("enemy_eye").GetComponentInChildren<enemy_hurt>().transform.position;
        // It starts 1 unit short of the eye and flies −z at 6, so after 20 frames it must sit
        // between eye.z − 3 and eye.z − 4, which is 2 to 3 units travelled.
        GameObject bullet = EyeShot(eye - new Vector3(0, 0, 1), new Vector3(0, 0, -6));
        Game.Run(20);
        Assert.InRange(bullet.transform.position.z, eye.z - 4f, eye.z - 3f);
        // delflag is set by frame 155, and 50 frames later the bullet is inactive, so the fade
        // comes before the object is switched off.
        Game.Run(135);
        Assert.True(bullet.GetComponent<delBullet_eye>().delflag);
        Game.Run(50);
        Assert.False(bullet.activeSelf);
        // Assert.Same shows the pool handed back the switched-off bullet instead of making a new
        // one; after the reuse, the Reset in Game.Shoot leaves delflag false again.
        Assert.Same(bullet, EyeShot(eye + new Vector3(0, 0, 1), new Vector3(0, 0, -12)));
        Game.Run(15);
        Assert.False(bullet.GetComponent<delBullet_eye>().delflag);
        Assert.True(bullet.transform.position.z < eye.z - 1);

        // Fired from z −11 at 12 units a second, the bullet must come to rest inactive between z
        // −13.8 and −13 instead of carrying on.
        GameObject walled = EyeShot(new Vector3(0, 3, -11), new Vector3(0, 0, -12));
        Game.Run(40);
        Assert.InRange(walled.transform.position.z, -13.8f, -13f);
        Assert.False(walled.activeSelf);

        // A slow eye bullet at z 5 meets a player bullet fired from 1 unit behind it: both must go
        // inactive and a red burst clone appear.
        GameObject soft = EyeShot(new Vector3(0, 3, 5), new Vector3(0, 0, -1));
        GameObject shot = PlayerShot(new Vector3(0, 3, 4), new Vector3(0, 0, 15));
        Game.Run(10);
        Assert.False(soft.activeSelf);
        Assert.NotNull(GameObject.Find("爆破粒子bulletDesRed(Clone)"));
        Assert.False(shot.activeSelf);

        // Scene 1 supplies the boss's follower bullet as the other case: after the same meeting it
        // stays active and undeleted, while the player's shot is gone.
        Game.Load(1);
        Game.Run(1);
        GameObject hard = Game.Shoot("bullet_Follower", Level.boss.GetComponentInChildren<enemy_FollowerShoot>().bullet, new Vector3(0, 3, 5), new Vector3(0, 0, -1));
        shot = PlayerShot(new Vector3(0, 3, 4), new Vector3(0, 0, 15));
        Game.Run(10);
        Assert.True(hard.activeSelf && !hard.GetComponent<delBullet_eye>().delflag);
        Assert.NotNull(GameObject.Find("爆破粒子bulletDes(Clone)"));
        Assert.False(shot.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FollowerBossAimsFiresHomingVolleysAndIsHurtOnItsBackAndEye()
    {
        Game.Load(1);
        new GameObject("bossGate2").AddComponent<showBloodCount>(); // a second trigger finds the bar the first has hidden
        Game.Run(1);
        var gun = Level.boss.GetComponentInChildren<enemy_FollowerShoot>();
        var life = Level.boss.GetComponentInChildren<enemy_FollowerHurt>();
        Transform aim = GameObject.Find("enemyCanvas").transform.Find("aim");
        GameObject hp = GameObject.Find("_UI_/_ui").transform.Find("_BossHp").gameObject;
        Assert.False(hp.activeSelf);
        // Holding D for 50 frames moves the player so that the boss's aim value lands in 3 to 9
        // and the aim marker shows; 60 more bring up the health bar and firing.
        Game.Run(50, KeyCode.D);
        Assert.InRange(Level.boss.GetComponent<enemy_FollowerMode>().aim, 3f, 9f);
        Assert.True(aim.gameObject.activeSelf);
        Game.Run(60, KeyCode.D);
        Assert.True(hp.activeSelf);
        Assert.True(gun.fireFlag);
        Game.Run(20);
        // 20 frames into the volley the first bullet is above y 2.6, so the volley rises before it
        // follows.
        Assert.True(gun.bullets[0].position.y > 2.6f);
        Game.Run(180);
        // 180 frames later four bullets exist, and both the gun and the last bullet are in follow
        // mode.
        Assert.Equal(4, gun.bullets.Count);
        Assert.True(gun.followFlag && gun.bullets[3].GetComponent<followBullet>().followFlag);
        Transform weakness = Level.boss.transform.Find("weakness");
        Assert.True(weakness.gameObject.activeSelf);
        // The shot starts 2 above and 0.5 behind the exposed part and falls at 15, so it strikes
        // it from above.
        PlayerShot(weakness.position + new Vector3(0, 2, -0.5f), new Vector3(0, -15, 0));
        Game.Run(10);
        // Life is 13 here and 9 after the eye shot below, so that shot takes 4.
        Assert.Equal(13f, life.life);
        // One hit there ends both following and firing and hides the part again.
        Assert.False(gun.followFlag || gun.fireFlag || weakness.gameObject.activeSelf);

        // Waits frame by frame, for up to 300 frames, for the next volley, so that the eye shot
        // lands while firing and must end it.
        for (int i = 0; i < 300 && !gun.fireFlag; i++) Game.Run(1);
        PlayerShot(life.transform.position - new Vector3(0, 0, 2), new Vector3(0, 0, 15));
        Game.Run(10);
        Assert.Equal(9f, life.life);
        Assert.False(gun.fireFlag);
        Game.Run(50);
        // 50 frames let the bar settle before its fill is compared to two decimal places.
        Assert.Equal(0.45f, hp.GetComponentInChildren<Image>().fillAmount, 2);
        Assert.Empty(Engine.Exceptions);
    }
}
