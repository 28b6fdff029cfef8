/*
 * Checks moves between scenes 0 and 1 both ways. Walking into scene 0's exit loads scene 1 at
 * pos0. Reaching progress 5 loads scene 1 once the dialog for it ends. Scene 1's exit leads back
 * to scene 0 at pos1. Progress and position carried across the load are read from GlobalControl,
 * the player flags from gameManager and the fade from sceneCut.
 */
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
        // Both flags are cleared before leaving, so the test can check they stay false after the
        // load.
        gameManager.instance.p_runFlag = false;
        gameManager.instance.p_doubleJumpFlag = false;

        // Holds A one frame at a time, for up to 400 frames, until Level.scene changes.
        for (int i = 0; i < 400 && Level.scene == 0; i++) Game.Run(1, KeyCode.A);

        Assert.Equal(1, Level.scene);
        Assert.Equal(1f, GlobalControl.instance.process);
        Assert.Equal(0, GlobalControl.instance.p_pos);
        // One frame after the load the fade is above half; 60 frames later it is at 0 and its
        // object is switched off.
        Game.Run(1);
        var fade = sceneCut.instance.image.GetComponent<CanvasGroup>();
        Assert.True(fade.alpha > 0.5f);
        Assert.False(gameManager.instance.p_runFlag || gameManager.instance.p_doubleJumpFlag);
        Game.Run(60);
        Assert.Equal(1f, gameManager.instance.getProcess());
        Assert.Equal(GameObject.Find("pos0").transform.position.z, Level.player.transform.position.z, 1);
        Assert.Equal(0f, fade.alpha);
        Assert.False(fade.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ProgressReachingAfterProcessLoadsTheNextSceneOnceItsDialogEndsAndItsExitLeadsBackToPos1()
    {
        Game.ToThePlatform();
        // Runs right with LeftShift for up to 500 frames until progress reaches 5.
        for (int i = 0; i < 500 && gameManager.instance.getProcess() < 5; i++) Game.Run(1, KeyCode.D, KeyCode.LeftShift);
        Game.Run(10);
        // The event is current while scene 0 is still loaded, so the scene change waits for its
        // dialog.
        Assert.Equal("出发", eventsDialog.currentEvent.eventName);
        Assert.Equal(0, Level.scene);
        // near the stopCam marker the camera has held once it would pass `allow` beyond where it saw it
        Transform cam = Level.camera.transform;
        Assert.Equal((int)camfollow.camMode.stop, cam.GetComponent<camfollow>().mode);
        Assert.True(cam.position.z < Level.player.transform.position.z - 4f);

        Game.EndDialog();
        for (int i = 0; i < 100 && Level.scene == 0; i++) Game.Run(1);
        Assert.Equal(1, Level.scene);
        Assert.Equal(5f, GlobalControl.instance.process);

        // scene 1's exit leads back to scene 0 at pos1
        for (int i = 0; i < 400 && Level.scene == 1; i++) Game.Run(1, KeyCode.A);
        Game.Run(60);
        Assert.Equal(0, Level.scene);
        Assert.Equal(1, GlobalControl.instance.p_pos);
        Assert.Equal(GameObject.Find("pos1").transform.position.z, Level.player.transform.position.z, 1);
        Assert.Empty(Engine.Exceptions);
    }
}
