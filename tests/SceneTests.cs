/*
 * xUnit tests that each build a new Scene and drive it through its Click, Drag and tips calls.
 * Engine keeps its behaviours in a static list, so behaviours from Scenes built earlier in the
 * same run still receive frames.
 */
using System;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void ControlPanelWalksTheStepsAndStopsAtStepZero()
    {
        var scene = new Scene();
        Assert.Equal(Global.GameTip[0], scene.ScreenText.text);
        Assert.Equal(new[] { "start" }, scene.Clickable());
        Assert.False(scene.Click("heat"));
        Assert.Equal(new[] { "start" }, scene.Clickable());

        string clip = null;
        for (int step = 1; step < Global.StepArray.Length; step++)
        {
            Assert.True(scene.Click(Global.StepArray[step - 1].ToString()));
            // An empty animation name leaves the last clip playing, so the expected clip carries
            // over from the previous step.
            if (Global.AnimationName[step] != "") clip = Global.AnimationName[step];
            Assert.Equal(clip, scene.MachineAnimation.clip);
            // Math.Min repeats the last tip for steps past the end of GameTip.
            Assert.Equal(Global.GameTip[Math.Min(step, Global.GameTip.Length - 1)], scene.ScreenText.text);
            Assert.Equal(new[] { Global.StepArray[step].ToString() }, scene.Clickable());
        }
        Assert.True(scene.Click("stop"));
        Assert.Equal(Global.GameTip[0], scene.ScreenText.text);
        Assert.Equal(new[] { "start" }, scene.Clickable());
    }

    [Fact]
    public void DragTurnsTheMachineWhichSlidesOnToRest()
    {
        var scene = new Scene();
        scene.Drag(new[] { 5f });
        Assert.Equal(System.Numerics.Quaternion.Identity, scene.Machine.transform.rotation);

        // 拖动转 100 度，抬起后滑动 (100 + 95 + … + 5) * 2 / 60 = 35 度
        scene.Drag(new[] { 0f, 50f, 100f });
        var rotation = scene.Machine.transform.rotation;
        // 2·acos(W) is the turn angle of a unit quaternion in radians; converted to degrees, it
        // should be 100 + 35 = 135, checked to 2 decimals.
        Assert.Equal(135, 2 * Math.Acos(rotation.W) * 180 / Math.PI, 2);
        Engine.Frame();
        // One more frame must not move the machine, which shows that Drag returned only once it
        // was at rest.
        Assert.Equal(rotation, scene.Machine.transform.rotation);
    }

    [Fact]
    public void TipsHideAndShow()
    {
        var scene = new Scene();
        scene.Tips.Hide();
        Assert.False(scene.Tips.gameObject.activeSelf);
        scene.Tips.Show();
        Assert.True(scene.Tips.gameObject.activeSelf);
    }
}
