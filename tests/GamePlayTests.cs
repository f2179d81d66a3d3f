/*
 * Drives the GamePlay scene through the helpers of SceneTest and pins its timer, pause, objective,
 * finish, failure, control, vehicle-shift and IK behaviour. Each test opens the scene with
 * key=value arguments that preset PlayerPrefs, issues commands or waits through Do, then checks
 * visibility, texts, PlayerPrefs and the loaded scene name. Waits advance game time, so timings
 * are checked just before and just after each deadline.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : SceneTest
{
    /// <summary>
    /// Expression-bodied, so the lookup runs on every access and always finds the Vehicle of the
    /// scene opened last.
    /// </summary>
    static Rigidbody Vehicle => Get<Rigidbody>("Vehicle");

    [Fact]
    public void TheTimerCountsDownAndCallsTimeUpAtZero()
    {
        // Level 1 starts at 4 : 59. One second later it shows 4 : 58, and 298.9 s in it shows 0 :
        // 1. The time-up actions fire only at 299 s.
        Open("GamePlay", "Level=1", "mode=1");
        Assert.Equal("4 : 59", Text("Timer"));
        Do("wait 1");
        Assert.Equal("4 : 58", Text("Timer"));
        Do("wait 297.9");
        Assert.Equal("0 : 1", Text("Timer"));
        Assert.False(Shown("FailDialogue"));
        Do("wait 0.1");
        Assert.Equal("0 : 0", Text("Timer"));
        // Running out of time stores reason code 1 in timeUp. A direct TimesUp call stores 0 (see
        // EachFailureShowsItsReasonAndEndsTheGame).
        Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
        Assert.Equal(1, PlayerPrefs.GetInt("timeUp"));
        Assert.Equal("Time's Up!!!", Text("FailText"));
        // The fail text stays on screen for 2 s before LevelComplet loads.
        Do("wait 2");
        Assert.Equal("LevelComplet", Scene);
    }

    [Fact]
    public void TheLevelPicksTheTimeLimit()
    {
        // Maps each level to its starting display. Stale LevelEnd and timeUp values are preset to
        // show that opening the scene clears them.
        foreach (var (level, shown) in new[] { (2, "4 : 59"), (3, "5 : 59"), (4, "4 : 59"), (5, "7 : 59"), (40, "7 : 59"), (41, "-1 : 59") })
        {
            Open("GamePlay", "Level=" + level, "LevelEnd=complete", "timeUp=3");
            Assert.Equal(shown, Text("Timer"));
            Assert.Equal("", PlayerPrefs.GetString("LevelEnd"));
            Assert.Equal(0, PlayerPrefs.GetInt("timeUp"));
        }
    }

    [Fact]
    public void PauseFreezesAndResumeFrees()
    {
        Open("GamePlay", "Level=1");
        // Pausing freezes the vehicle by making it kinematic and mutes audio through
        // AudioListener.volume.
        Do("GameController PauseAction");
        Assert.True(Vehicle.isKinematic && Shown("PauseDialogue"));
        Assert.Equal(0f, AudioListener.volume);
        Do("GameController Resume");
        Assert.False(Vehicle.isKinematic || Shown("PauseDialogue"));
        Assert.Equal(1f, AudioListener.volume);
        // setting_Button takes a bool. True freezes the vehicle like a pause, and false releases
        // it.
        Do("GameController setting_Button true");
        Assert.True(Vehicle.isKinematic);
        Do("GameController setting_Button false");
        Assert.False(Vehicle.isKinematic);
        foreach (var (click, scene) in new[] { ("LoadHome", "Home"), ("Refresh", "GamePlay") })
        {
            Open("GamePlay", "Level=1");
            // timeScale is forced to 0 first, so the assertion below proves that leaving through
            // Home or Refresh restores both timeScale and volume to 1.
            Time.timeScale = 0;
            Do("GameController PauseAction", "GameController " + click);
            Assert.Equal(scene, Scene);
            Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        }
    }

    [Fact]
    public void ObjectiveDialoguesShowAndHide()
    {
        Open("GamePlay", "Level=1");
        Assert.True(Get<Button>("ObjectiveOk").interactable);
        // Successive calls alternate the dialogue: hidden after the first call, shown after the
        // second.
        Do("GameController Tutorial_Or_Objective_Dialogue");
        Assert.False(Shown("ObjectiveDialogue"));
        Do("GameController Tutorial_Or_Objective_Dialogue");
        Assert.True(Shown("ObjectiveDialogue"));
        // Confirming the objective reveals the minimap and speedometer and starts the FadeBg
        // animation.
        Do("GameController ObjectiveDialogueOk_Button_Click");
        Assert.False(Shown("ObjectiveDialogue"));
        Assert.True(Shown("MiniMap") && Shown("Speedometer") && Get<Animation>("FadeBg").isPlaying);
        Do("GameController Toturial_Ok_Butten");
        Assert.True(Shown("ObjectiveDialogue"));
        // With the Ok button disabled, the dialogue closes itself: still shown at 2.9 s, gone at
        // 3.0 s.
        Do("GameController NextObjective_Message_Display", "GameController EnableObjectiveOk_Btn false");
        Assert.Equal("-> Drive Ambulance To Hospital!!!", Text("ObjectiveText"));
        Assert.False(Shown("ObjectiveOk") || Get<Button>("ObjectiveOk").interactable);
        Do("wait 2.9");
        Assert.True(Shown("ObjectiveDialogue"));
        Do("wait 0.1");
        Assert.False(Shown("ObjectiveDialogue"));
    }

    [Fact]
    public void ReachingTheFinishCompletesTheLevel()
    {
        // The marker and path names carry the level number, here 3.
        Open("GamePlay", "Level=3");
        Do("Finish OnTriggerEnter Vehicle");
        // Finishing writes the end-of-level stats to PlayerPrefs before any delay.
        Assert.Equal((80f, 60f, 5f, 10f), (PlayerPrefs.GetFloat("health"), PlayerPrefs.GetFloat("fuel"), PlayerPrefs.GetFloat("time"), PlayerPrefs.GetFloat("distance")));
        Assert.False(Shown("Marker3") || Shown("MainCanvas") || Shown("GeneralCanvas"));
        Assert.True(Shown("Path3"));
        // Timeline after the finish: the vehicle freezes by 1.2 s, the result text and
        // LevelEnd=complete appear by 3.2 s, and LevelComplet loads between 6.1 s and 6.2 s.
        Do("wait 1.2");
        Assert.True(Vehicle.isKinematic);
        Do("wait 2");
        Assert.Equal("Mission Completed!!!", Text("FailText"));
        Assert.Equal("complete", PlayerPrefs.GetString("LevelEnd"));
        Do("wait 2.9");
        Assert.Equal("GamePlay", Scene);
        Do("wait 0.1");
        Assert.Equal("LevelComplet", Scene);
    }

    [Fact]
    public void OnlyAVehicleCompletesAnObjectiveAndThePlayerNeverTheFinish()
    {
        Open("GamePlay", "Level=2");
        // Triggers entered by the Player body change nothing, even after 7 s.
        Do("Finish OnTriggerEnter Player", "Objective OnTriggerEnter Player", "wait 7");
        Assert.Equal("GamePlay", Scene);
        Assert.True(Shown("Marker2") && Shown("MainCanvas"));
        // On level 2 the Objective trigger, not Finish, ends the level once the Vehicle enters it:
        // LevelComplet is loaded within 6.2 s.
        Do("Objective OnTriggerEnter Vehicle");
        Assert.False(Shown("Marker2"));
        Do("wait 6.2");
        Assert.Equal("LevelComplet", Scene);
    }

    [Fact]
    public void EachFailureShowsItsReasonAndEndsTheGame()
    {
        // Each failure call hides both canvases, sets its own text and timeUp code, and loads
        // LevelComplet 2 s later with LevelEnd=GameOver. Fuel is 2, health 3 and a fall 4.
        // LevelFailed and TimesUp both store 0.
        foreach (var (click, code, reason) in new[] { ("outOfFuel", 2, "Out Of Fuel!!!"), ("outOfHealth", 3, "Health Lost!!!"), ("fallDown", 4, "You Failed the Mission!!!"),
            ("LevelFailed", 0, "You Failed the Mission!!!"), ("TimesUp", 0, "Time's Up!!!") })
        {
            Open("GamePlay", "Level=1");
            Do("GameController " + click);
            Assert.False(Shown("MainCanvas") || Shown("GeneralCanvas"));
            Assert.Equal(reason, Text("FailText"));
            Assert.Equal(code, PlayerPrefs.GetInt("timeUp"));
            Do("wait 2");
            Assert.Equal("LevelComplet", Scene);
            Assert.Equal("GameOver", PlayerPrefs.GetString("LevelEnd"));
        }
    }

    [Fact]
    public void ControlsHideAndToggle()
    {
        Open("GamePlay", "Level=1");
        // The first call shows MainCanvas, and later calls alternate. HideAllControls below hides
        // MainCanvas and GeneralCanvas together.
        Do("GameController Hide_Or_Display_Controlls");
        Assert.True(Shown("MainCanvas"));
        Do("GameController Hide_Or_Display_Controlls");
        Assert.False(Shown("MainCanvas"));
        Do("GameController Hide_Or_Display_Controlls");
        Assert.True(Shown("MainCanvas"));
        Do("GameController playhealthAnimation");
        Assert.True(Get<Animation>("HealthAnimation").isPlaying);
        Do("GameController HideAllControls");
        Assert.False(Shown("MainCanvas") || Shown("GeneralCanvas"));
    }

    [Fact]
    public void TheModePicksTheVehicleAndTheSecondShiftHidesIt()
    {
        // VehicleNo is always mode minus one across the three modes.
        foreach (var (mode, vehicle) in new[] { (1, 0), (2, 1), (3, 2) })
        {
            Open("GamePlay", "Level=1", "mode=" + mode);
            Assert.Equal(vehicle, Vehicle_Shift.VehicleNo);
            Assert.True(Shown("VehicleControls"));
        }
        // Runs in the scene opened last (mode 3). One Control_Shift hides the vehicle controls.
        Do("VehicleShift Control_Shift");
        Assert.False(Shown("VehicleControls"));
    }

    [Fact]
    public void TouchingAVehicleShowsTheSwitchAndAnythingElseHidesIt()
    {
        Open("GamePlay", "Level=1");
        // Only contact with the Vehicle shows the switch. Any other body in contact, such as
        // Ground, hides it again.
        Do("Player OnCollisionStay Vehicle");
        Assert.True(Shown("ControlSwitch"));
        Do("Player OnCollisionStay Ground");
        Assert.False(Shown("ControlSwitch"));
    }

    [Fact]
    public void IKAimsAtTheLevelsToolWhileOn()
    {
        // Level 2 uses Tool2, whose IK target the assertions place at (1, 0, 10).
        Open("GamePlay", "Level=2");
        var animator = Get<Animator>("Player");
        Do("IKZone OnCollisionEnter Player");
        Assert.True(Shown("IKButton"));
        Assert.False(Shown("IKSign"));
        // Turning IK on hides the button. It aims the head and left hand at the target with full
        // weights.
        Do("Player setIk true");
        Assert.False(Shown("IKButton"));
        Assert.Equal(new Vector3(1, 0, 10), animator.lookAtPosition);
        Assert.Equal(new Vector3(1, 0, 10), animator.GetIKPosition(AvatarIKGoal.LeftHand));
        Assert.Equal((1f, 1f, 1f), (animator.lookAtWeight, animator.GetIKPositionWeight(AvatarIKGoal.RightHand), animator.GetIKRotationWeight(AvatarIKGoal.LeftHand)));
        // Leaving the zone while IK is on shows IKSign and zeroes every look and hand weight.
        Do("IKZone OnCollisionExit Player");
        Assert.True(Shown("IKSign"));
        Assert.Equal((0f, 0f, 0f, 0f, 0f), (animator.lookAtWeight, animator.GetIKPositionWeight(AvatarIKGoal.RightHand), animator.GetIKRotationWeight(AvatarIKGoal.RightHand),
            animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), animator.GetIKRotationWeight(AvatarIKGoal.LeftHand)));
        // The tool is snapped to (1, 1, 10), one unit above the IK target, and parented to the
        // Player.
        Do("Player setToolPosition");
        Assert.Equal(new Vector3(1, 1, 10), Obj("Tool2").transform.position);
        Assert.Equal("Player", Obj("Tool2").transform.parent.name);
    }

    [Fact]
    public void IKActivationIgnoresOthersButAnyExitHidesTheButton()
    {
        Open("GamePlay", "Level=1");
        Do("IKZone OnCollisionEnter Vehicle");
        Assert.False(Shown("IKButton"));
        // The Player's entry shows the button, but the Vehicle's exit hides it anyway. Because IK
        // was never on, IKSign stays hidden.
        Do("IKZone OnCollisionEnter Player", "IKZone OnCollisionExit Vehicle");
        Assert.False(Shown("IKButton") || Shown("IKSign"));
    }

    [Fact]
    public void TargetsFollowTheCentreOfMassIsSetAndFuelIsDrawn()
    {
        Open("GamePlay", "Level=1");
        // The vehicle's centre of mass is lowered to y = -0.5 when the scene starts.
        Assert.Equal(new Vector3(0, -0.5f, 0), Vehicle.centerOfMass);
        // The fuel amount is drawn at random, and the test only bounds it to 10–49.
        Assert.InRange(Get<FuelPickUp>("FuelCan").fuel, 10, 49);
        Obj("Vehicle").transform.position = new Vector3(3, 4, 5);
        // After a 0.02 s wait, the hand target has moved to the vehicle's new position.
        Do("wait 0.02");
        Assert.Equal(new Vector3(3, 4, 5), Obj("HandTarget").transform.position);
    }
}
