using UnityEngine;
using Xunit;

public class SceneChangeTests
{
    [Fact]
    public void WalkingIntoTheExitFadesOutLoadsTheBossSceneAtPos0AndFadesIn()
    {
        Game.Load(0);
        Game.Run(30);
        Game.EndDialog();
        gameManager.instance.p_runFlag = false;

        for (int i = 0; i < 400 && Level.scene == 0; i++) Game.Run(1, KeyCode.A);

        Assert.Equal(1, Level.scene);
        Assert.Equal(1f, GlobalControl.instance.process);
        Assert.Equal(0, GlobalControl.instance.p_pos);
        Game.Run(1);
        var fade = sceneCut.instance.image.GetComponent<CanvasGroup>();
        Assert.True(fade.alpha > 0.5f);
        Assert.False(gameManager.instance.p_runFlag);
        Game.Run(60);
        Assert.Equal(1f, gameManager.instance.getProcess());
        Assert.Equal(GameObject.Find("pos0").transform.position.z, Level.player.transform.position.z, 1);
        Assert.Equal(0f, fade.alpha);
        Assert.False(fade.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ProgressReachingAfterProcessLoadsTheNextSceneOnceItsDialogEnds()
    {
        Game.Load(0);
        Game.Run(2);
        gameManager.instance.setProcess("=", 5);
        Game.Run(10);
        Assert.Equal(0, Level.scene);

        for (int i = 0; i < 20 && Level.scene == 0; i++) { Game.Run(1, KeyCode.Return); Game.Run(10); }

        Assert.Equal(1, Level.scene);
        Assert.Equal(5f, GlobalControl.instance.process);
    }
}
