using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void PowerCubeMassSetsLiftGlowAndTiltAndGunPressResetsIt()
    {
        Game.Load(0);
        Game.Run(1);
        GameObject cube = GameObject.FindGameObjectsWithTag("cube")[0];
        var e = cube.GetComponent<enermy>();
        var up = cube.GetComponent<goUp>();
        foreach (var (mass, power, glow) in new[] { (0, 120000f, 0.6f), (1, 80000f, 0.4f), (2, 40000f, 0.2f) })
        {
            e.mass = mass;
            Game.Run(60);
            Assert.True(e.magicOn);
            Assert.Equal(power, up.upPower);
            Assert.Equal(glow, cube.GetComponent<Renderer>().material.GetFloat("_EmissionGain"), 2);
        }
        cube.transform.localEulerAngles = new Vector3(40, 0, 0);
        Game.Run(1);
        Assert.Equal(20f, cube.transform.localEulerAngles.x, 2);

        // one lift per ground contact: off and on again in the air gives no second push
        float y = cube.transform.position.y;
        var sound = cube.GetComponent<AudioSource>();
        up.goUpOn = true;
        Game.Run(10);
        Assert.Equal(0, sound.plays); // not before putOff
        Game.Run(20);
        up.goUpOn = false;
        Game.Run(1);
        up.goUpOn = true;
        Game.Run(30);
        Assert.Equal(1, sound.plays);
        Assert.True(cube.transform.position.y > y + 5);

        var g = Level.player.GetComponentInChildren<gun>();
        g.numBullet = 0;
        g.Invoke("press", 0f);
        Game.Run(30);
        Assert.Equal(5, g.numBullet);
        Assert.Equal(3, e.mass);
        Assert.False(up.goUpOn);
        Assert.False(e.magicOn);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PlatformTiltsWithinTurnRangeUnderThePlayerAndSpringsBack()
    {
        Game.Load(0);
        Game.Run(30);
        Game.EndDialog();
        Game.Run(90, KeyCode.D, KeyCode.LeftShift);
        Game.EndDialog();
        Game.Run(25, KeyCode.D, KeyCode.LeftShift);
        Game.EndDialog();
        // onto the first power cube, over the second and the eye, then up onto the platform's near end
        foreach (int n in new[] { 20, 6, 20, 2, 20, 60, 20, 2, 20 })
            Game.Run(n, n == 20 ? new[] { KeyCode.D, KeyCode.LeftShift, KeyCode.K } : new[] { KeyCode.D, KeyCode.LeftShift });
        var platform = GameObject.Find("airGround");
        var a = platform.GetComponent<airGround>();
        Game.Run(8, KeyCode.D);
        Game.Run(20);
        Assert.False(a.backFlag);
        Assert.Equal(355f, platform.transform.localEulerAngles.x, 0.5f);

        Game.Run(80); // shi slides to the far end and stops there
        Assert.Equal(5f, platform.transform.localEulerAngles.x, 0.5f);
        Assert.InRange(Level.player.transform.position.z, 31f, 31.5f);

        Game.Run(30, KeyCode.D);
        Game.Run(60);
        Assert.True(a.backFlag);
        Assert.True(platform.transform.localEulerAngles.x < 1f);
        Assert.Equal(1.5f, platform.transform.position.y, 0.1f);
    }

    [Fact]
    public void CaptionsFadeInPrintTheLineOfTheProcessAndFadeOut()
    {
        Game.Load(0);
        Game.Run(1);
        var c = Game.Find<chat>("Canvas");
        Image image = c.transform.Find("Image").GetComponent<Image>();
        Text text = c.transform.Find("Text").GetComponent<Text>();
        c.output = true;
        Game.Run(5);
        float fill = image.fillAmount;
        Assert.True(image.gameObject.activeSelf && fill > 0);
        foreach (var (p, line) in new[] { (1, "藤：你在干嘛？"), (2, "藤：好吧，当我没说"), (3, "藤：小心，下面可能有危险") })
        {
            c.process = p;
            Game.Run(10);
            Assert.True(text.gameObject.activeSelf);
            Assert.Equal(line, text.text);
        }
        Assert.True(image.fillAmount > fill);
        Assert.True(c.imgApl.color.a > 0.4f);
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
        Game.Load(0);
        Level.player.transform.position = new Vector3(0, 0.6f, 9.5f); // the camera follows, the cubes come into view
        Game.Run(50);
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("cube");
        Input.mousePosition = Camera.main.WorldToScreenPoint(cubes[0].transform.position);
        Game.Run(1, KeyCode.C);
        foreach (GameObject cube in cubes) Assert.True(cube.GetComponent<Rigidbody>().velocity.y > 0.5f);
        Assert.True(cubes[1].GetComponent<Rigidbody>().velocity.z > 1);
    }
}
