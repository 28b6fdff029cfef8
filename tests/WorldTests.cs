/*
 * Checks world mechanics through Game helpers and Game.Run. Shots charge a tagged cube until it
 * lifts once, and Space recalls the bullets. A floating platform tilts under the player and levels
 * back. The caption canvas fades in with the line for each process number and fades out, and the C
 * key pushes bodies near the point under the mouse. Asserts depend on the counts of runs between
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void ShotsChargeAPowerCubeThatLiftsOnceAndSpaceRecallsIt()
    {
        Game.ToTheCubes();
        System.Console.WriteLine(Program.Status());
        GameObject cube = GameObject.FindGameObjectsWithTag("cube")[0];
        var e = cube.GetComponent<enermy>();
        var up = cube.GetComponent<goUp>();
        var sound = cube.GetComponent<AudioSource>();
        // After 55 runs with J the cube's mass is 2 and both magic and lift are on, yet no lift
        // sound has played.
        Game.Run(55, KeyCode.J);
        Assert.Equal(2, e.mass);
        Assert.True(e.magicOn && up.goUpOn);
        Assert.Equal(0, sound.plays); // the lift waits putOff
        Game.Run(40, KeyCode.J);
        // Forty more runs bring mass to 1 or less and upPower to at least 80000, and the lift
        // fires once.
        Assert.True(e.mass <= 1 && up.upPower >= 80000);
        Assert.Equal(1, sound.plays); // one lift per ground contact
        Game.Run(100);
        Assert.Equal(1, sound.plays);
        Assert.InRange(cube.transform.position.y, 1.5f, 7f);
        // z staying at 13 to four places shows the lift pushes only upward.
        Assert.Equal(13f, cube.transform.position.z, 4); // straight up
        Assert.True(cube.GetComponent<Renderer>().material.GetFloat("_EmissionGain") > 0.2f);

        var g = Level.player.GetComponentInChildren<gun>();
        Assert.True(g.numBullet < 5);
        // Space refills the gun to 5, sets the cube's mass to 3 and stops its lift.
        Game.Run(1, KeyCode.Space);
        Assert.Equal(5, g.numBullet);
        Assert.Equal(3, e.mass);
        Assert.False(up.goUpOn);
        Game.Run(100);
        Assert.False(e.magicOn);
        // With the lift off, the cube settles back to a height of 0.5.
        Assert.Equal(0.5f, cube.transform.position.y, 1);
        Game.Run(1, KeyCode.Space); // nothing to recall
        Assert.Equal(5, g.numBullet);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlatformTiltsWithinTurnRangeUnderThePlayerAndSpringsBack()
    {
        Game.ToThePlatform();
        var platform = GameObject.Find("airGround");
        var a = platform.GetComponent<airGround>();
        Game.Run(10);
        Assert.False(a.backFlag);
        // Euler angles wrap into 0 to 360, so 355 to 358 is a small tilt below zero.
        Assert.InRange(platform.transform.localEulerAngles.x, 355f, 358f); // shi on the near end

        Game.Run(80); // shi slides to the far end and stops there
        // Once shi rests at the far end, the tilt reaches about +5 degrees.
        Assert.Equal(5f, platform.transform.localEulerAngles.x, 0.5f);
        Assert.InRange(Level.player.transform.position.z, 31f, 31.5f);

        Game.Run(30, KeyCode.D);
        Game.Run(60);
        // With the player walked off, backFlag sets and the platform returns near level at height
        // 1.5.
        Assert.True(a.backFlag);
        Assert.True(platform.transform.localEulerAngles.x < 1f);
        Assert.Equal(1.5f, platform.transform.position.y, 0.1f);
    }

    [Fact]
    public void CaptionsFadeInPrintTheLineOfTheProcessAndFadeOut()
    {
        Game.Load(0);
        var c = Game.Find<chat>("Canvas");
        // Only alpha is expected to change later, so green and blue here must survive the fades.
        c.imgApl.color = new Color(0.1f, 0.2f, 0.3f, 0.8f);
        Game.Run(1);
        Image image = c.transform.Find("Image").GetComponent<Image>();
        Text text = c.transform.Find("Text").GetComponent<Text>();
        // Turning output on starts the fill, and the image shows within 5 runs.
        c.output = true;
        Game.Run(5);
        float fill = image.fillAmount;
        Assert.True(image.gameObject.activeSelf && fill > 0);
        // Each process number from 1 to 3 must print its own line within 10 runs.
        foreach (var (p, line) in new[] { (1, "藤：你在干嘛？"), (2, "藤：好吧，当我没说"), (3, "藤：小心，下面可能有危险") })
        {
            c.process = p;
            Game.Run(10);
            Assert.True(text.gameObject.activeSelf);
            Assert.Equal(line, text.text);
        }
        Assert.True(image.fillAmount > fill);
        Assert.True(c.imgApl.color.a > 0.4f);
        Assert.True(c.imgApl.color.g == 0.2f && c.imgApl.color.b == 0.3f); // the panel keeps its own colour
        // With process 0 and output off, the text hides and empties, and the fill and alpha fall
        // near zero within 30 runs.
        c.process = 0;
        c.output = false;
        Game.Run(30);
        Assert.False(text.gameObject.activeSelf);
        Assert.Equal("", text.text);
        Assert.True(image.fillAmount < 0.1f && c.imgApl.color.a < 0.1f);
    }

    [Fact]
    public void ExplosionKeyPushesTheBodiesAroundThePointUnderTheMouse()
    {
        Game.ToTheCubes();
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("cube");
        // Aims the mouse at the first cube's screen point so C sets the explosion there.
        Input.mousePosition = Camera.main.WorldToScreenPoint(cubes[0].transform.position);
        Game.Run(1, KeyCode.C);
        Game.Run(1); // the push moves them in the next physics step
        // Every cube is pushed upward, and the second one also along z.
        foreach (GameObject cube in cubes) Assert.True(cube.GetComponent<Rigidbody>().velocity.y > 0.5f);
        Assert.True(cubes[1].GetComponent<Rigidbody>().velocity.z > 1);
    }
}
