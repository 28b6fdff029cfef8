using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShieldCameraTests
{
    /// <summary>Takes an eye bullet from the pool as _EnemyShoot does, dz ahead of the player, flying at it.</summary>
    static delBullet_eye Fire(float dz, float dx = 0, float dy = 0)
    {
        GameObject prefab = Game.Find<enemy_EyeShoot>("enemy_eye/eye").bullet;
        Vector3 p = Level.player.transform.position;
        GameObject b = objectPools.instance.create("bullet_eye", prefab, p + new Vector3(dx, 0.1f + dy, dz), Quaternion.Euler(0, 180, 0));
        b.GetComponent<delBullet_eye>().Reset();
        b.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -8);
        return b.GetComponent<delBullet_eye>();
    }

    [Fact]
    public void ShieldReflectsThenBlocksBreaksAndRebuilds()
    {
        Game.Load(0);
        Game.Run(5);
        var shield = Level.player.GetComponentInChildren<player_shield>();
        delBullet_eye first = Fire(3f);          // made while the shield is down
        Input.Hold(KeyCode.L);
        Engine.Step(3);
        Assert.True(shield.shine.activeSelf && shield.shield);
        for (int i = 0; i < 30 && !first.reflectFlag; i++) Engine.Step();
        Assert.True(first.reflectFlag);
        Assert.True(first.bulletBody.velocity.z > 0);
        Assert.Equal(0.2f, Time.timeScale);
        Engine.Step(70);
        Assert.Equal(1f, Time.timeScale);

        // after shieldTime the shine only blocks: a volley of four takes the shield's life and breaks it
        Assert.False(shield.shield);
        var volley = new[] { Fire(1.5f, -0.2f, -0.25f), Fire(1.5f, 0.2f, -0.25f), Fire(1.5f, -0.2f, 0.25f), Fire(1.5f, 0.2f, 0.25f) };
        for (int i = 0; i < 15 && gameManager.instance.p_shieldFlag; i++) Engine.Step();
        Assert.All(volley, b => Assert.True(b.delflag && !b.reflectFlag));
        Assert.False(gameManager.instance.p_shieldFlag);
        Engine.Step();
        Assert.Equal(0f, GameObject.Find("shieldLife(bright)").GetComponent<Image>().fillAmount);
        Assert.Equal(1, GameObject.Find("shieldSE(des)").GetComponent<AudioSource>().plays);
        Assert.NotNull(GameObject.Find("parShieldDes(Clone)"));
        Assert.True(shield.shine.transform.Find("crack").gameObject.activeSelf);
        Assert.False(shield.shine.activeSelf);
        Input.Release(KeyCode.L);
        Engine.Step(150);
        Assert.True(gameManager.instance.p_shieldFlag);
        Assert.Equal(1f, shield.shieldLife);
        Assert.Empty(Engine.Exceptions);
    }
}
