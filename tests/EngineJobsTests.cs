/*
 * Checks jobs that run on their own across the three scenes. The win box shows after the boss is
 * destroyed. Pooled particles are switched off for reuse, while unpooled ones are destroyed.
 * Ground pieces are moved ahead of a moving cube, and the time keys change and restore the time
 * scale. It also covers the prototype cube's moving, jumping and shooting, the orbiting bloom
 * camera with its glowing cube, and objects that remove themselves after a delay. Each test loads
 * its scene with Game.Load and advances it with Game.Run.
 */
using UnityEngine;
using Xunit;

public class EngineJobsTests
{
    [Fact]
    public void WinBoxShowsWhenTheBossIsGone()
    {
        Game.Load(1);
        // The checker is fetched before any frame runs, so the test keeps the same component
        // across the destroy.
        var check = Game.Find<BossDeadCheak>("bossCheck");
        Game.Run(2);
        Assert.False(check.winBox.activeSelf);
        // Destroying the boss directly, without any damage, is enough for the box to show within
        // 11 frames.
        Object.Destroy(Level.boss);
        Game.Run(11);
        Assert.True(check.winBox.activeSelf);
        // disWinBox hides the box at once, without a frame passing.
        check.disWinBox();
        Assert.False(check.winBox.activeSelf);
    }

    [Fact]
    public void PoolsHandBackFadedParticles()
    {
        Game.Load(0);
        GameObject jumpPar = Level.player.GetComponent<Cubemove2>().jumpPar;
        GameObject touchPar = Level.player.GetComponentInChildren<touchMagic>().par;
        // Both come through the pool under different keys; after 70 frames a is only switched off
        // while b is destroyed (== null uses Unity's destroyed check), so only a can be handed
        // back.
        var a = objectPools.instance.create("p_jumpPar", jumpPar, Vector3.zero, Quaternion.identity);
        var b = objectPools.instance.create("touch", touchPar, Vector3.zero, Quaternion.identity);
        Game.Run(70);
        Assert.False(a.activeSelf);
        Assert.True(b == null);
        // The same key returns the same object, moved to the new position with its tint alpha back
        // at 1, so a reused particle starts fully visible.
        Assert.Same(a, objectPools.instance.create("p_jumpPar", jumpPar, Vector3.one, Quaternion.identity));
        Assert.True(a.activeSelf && a.transform.position == Vector3.one);
        Assert.Equal(1f, a.GetComponent<Renderer>().material.GetColor("_TintColor").a);
    }

    [Fact]
    public void EndlessGroundFollowsTheCube()
    {
        Game.Load(2);
        var first = GameObject.Find("infiniteGround");
        // 240 frames of D carry the cube far enough for the first ground piece to be switched off;
        // 200 more bring it back at z 59.97, so pieces are moved ahead instead of created, and the
        // cube stays above y 0.4.
        Game.Run(240, KeyCode.D);
        Assert.False(first.activeSelf);
        Game.Run(200, KeyCode.D);
        Assert.True(first.activeSelf);
        Assert.Equal(59.97f, first.transform.position.z, 2);
        Assert.True(Level.player.transform.position.y > 0.4f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimeKeysSlowAndRestore()
    {
        Game.Load(0);
        // Each key is held for a single frame, and the scale it sets persists after release.
        Game.Run(1, KeyCode.U);
        Assert.Equal(0.1f, Time.timeScale);
        Game.Run(1, KeyCode.O);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PrototypeCubeMovesJumpsAndShoots()
    {
        Game.Load(2);
        var cube = Level.player.transform;
        var animator = cube.GetComponent<Animator>();
        var shadow = GameObject.Find("shadow").transform;
        // 20 frames of D move the cube 2 units along +z at yaw 180, and 10 frames of A bring it
        // back 1 unit at yaw 0, which is 0.1 a frame both ways.
        Game.Run(20, KeyCode.D);
        Assert.Equal(2f, cube.position.z, 1);
        Assert.Equal(180f, cube.eulerAngles.y, 1);
        Assert.True(animator.GetFloat("x") > 0.3f);
        Game.Run(10, KeyCode.A);
        Assert.Equal(1f, cube.position.z, 1);
        Assert.Equal(0f, cube.eulerAngles.y, 1);
        Game.Run(50);
        Assert.True(animator.GetFloat("x") < 0.1f);
        // Exact vector equality: once the cube has stopped, the shadow sits precisely 0.55 below
        // it.
        Assert.True(cube.position - new Vector3(0, 0.55f, 0) == shadow.position);
        // Five frames of K lift it above y 1 with the jump flag on; after 50 frames it rests at y
        // 0.5 with the flag off.
        Game.Run(5, KeyCode.K);
        Assert.True(cube.position.y > 1f && animator.GetBool("jump"));
        Game.Run(50);
        Assert.Equal(0.5f, cube.position.y, 2);
        Assert.False(animator.GetBool("jump"));
        // The shot clone is found right after one frame of Space; 10 frames later it is past z 2,
        // and 45 after that it is destroyed.
        Game.Run(1, KeyCode.Space);
        var shot = GameObject.Find("shot(Clone)");
        Game.Run(10);
        Assert.True(shot.transform.position.z > 2f);
        Game.Run(45);
        Assert.True(shot == null);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BloomCameraOrbitsAndCubeGlowsInverse()
    {
        Game.Load(2);
        var cam = GameObject.Find("bloomCamera").transform;
        var cube = GameObject.Find("orbitingCube");
        Game.Run(50);
        Vector3 p = cam.position;
        Color c = cube.GetComponent<Renderer>().material.GetColor("_EmissionColor");
        // The camera stays 15 to 50 units from the origin and looks straight at it: the dot
        // product of its forward vector with the way back to the origin is 1 to three places.
        Assert.InRange(p.magnitude, 15f, 50f);
        Assert.Equal(1f, Vector3.Dot(cam.forward, -p.normalized), 3);
        Assert.Equal(c, cube.GetComponent<Light>().color);
        // Red and green keep fixed ratios of 0.1 and 0.55 to blue while the level changes, and the
        // cube's light carries the same colour.
        Assert.Equal(0.1f, c.r / c.b, 3);
        Assert.Equal(0.55f, c.g / c.b, 3);
        Game.Run(10);
        Assert.NotEqual(p, cam.position);
        Assert.NotEqual(c, cube.GetComponent<Light>().color);
    }

    [Fact]
    public void TimedRemovalWaitsItsTime()
    {
        Game.Load(0);
        // The instance outlives 20 frames and is gone by 30, so its timed removal falls between
        // them.
        var magic = Object.Instantiate(Level.player.GetComponentInChildren<shieldReflect>().reflectMagic, Vector3.zero, Quaternion.identity);
        Game.Run(20);
        Assert.True(magic != null);
        Game.Run(10);
        Assert.True(magic == null);

        // Scene 2 adds two timed objects, counted from the load: spark goes between frames 20 and
        // 30, and debris between 95 and 105.
        Game.Load(2);
        var debris = GameObject.Find("debris");
        var spark = GameObject.Find("spark");
        Game.Run(20);
        Assert.True(spark != null);
        Game.Run(10);
        Assert.True(spark == null);
        Game.Run(65);
        Assert.True(debris != null);
        Game.Run(10);
        Assert.True(debris == null);
    }
}
