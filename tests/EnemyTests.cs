using UnityEngine;
using Xunit;

public class EnemyTests
{
    static GameObject Fire(string key, GameObject prefab, Vector3 at, Vector3 velocity)
    {
        GameObject b = objectPools.instance.create(key, prefab, at, Quaternion.LookRotation(velocity));
        b.GetComponent<delbullet>()?.Reset();
        b.GetComponent<delBullet_eye>()?.Reset();
        b.GetComponent<Rigidbody>().velocity = velocity;
        return b;
    }

    static GameObject PlayerShot(Vector3 at, Vector3 velocity) =>
        Fire("bullet_player", Level.player.GetComponentInChildren<gun>().bullet, at, velocity);

    static GameObject EyeShot(Vector3 at, Vector3 velocity) =>
        Fire("bullet_eye", GameObject.Find("enemy_eye").GetComponentInChildren<enemy_EyeShoot>().bullet, at, velocity);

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
        Level.player.transform.position = new Vector3(0, 0.6f, 25.5f);
        Level.player.transform.Find("noise").gameObject.SetActive(true);
        Game.Run(20);
        float z = enemy.transform.position.z;
        Game.Run(20);
        Assert.Equal(2, move.mode);
        Assert.Equal(z, enemy.transform.position.z, 1);
        Assert.Equal(Color.yellow, eye.GetComponent<Light>().color);
        Assert.True(model.GetBool("open"));

        Game.Run(50);
        Assert.InRange(enemy.transform.eulerAngles.y, 269f, 271f);
        Assert.Equal(3, move.mode);
        Assert.Equal(Color.red, eye.GetComponent<Light>().color);
        Game.Run(160);
        Assert.True(eye.GetComponent<AudioSource>().plays >= 2);
        Assert.True(GameObject.Find("Be hited").GetComponent<showUI>().num >= 1);

        Level.player.transform.position = new Vector3(0, 0.6f, 0);
        Level.player.transform.Find("noise").gameObject.SetActive(false);
        Game.Run(175);
        Assert.Equal(2, move.mode);
        Game.Run(100);
        Assert.Equal(1, move.mode);
        Assert.Equal(Color.blue, eye.GetComponent<Light>().color);
        Assert.False(model.GetBool("open"));
        Game.Run(250);
        Assert.InRange(enemy.transform.eulerAngles.y, 89f, 91f);
        Assert.InRange(enemy.transform.position.z, 22.5f, 23.1f);
        Assert.True(model.GetBool("blink"));
        Assert.Empty(Engine.Exceptions);
    }
}
