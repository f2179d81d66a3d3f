/*
 * Drives the vehicle-selection scene, ModeSelection, through SceneTest: each test opens it with
 * fresh prefs, usually a mode number, then sends the same commands a click would run and checks
 * which objects are shown, button states, saved prefs and the active scene. The mode picks the
 * vehicle set and its row of button panels: trucks start at Panel9, jeeps run over Panel0 to
 * Panel8, tractors over Panel17 to Panel22, bikes over Panel23 to Panel26, and mode 0 shows cars.
 * Time passes only through "wait" commands, so delays such as the half-second lock on Forward are
 * checked at exact points.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : SceneTest
{
    [Fact]
    public void OpeningTheGarageSwapsInTheTruckSet()
    {
        // On the first truck only Truck0 and its panel are up, and Reverse is hidden because there
        // is nothing before it.
        Open("ModeSelection", "mode=1");
        Assert.True(Shown("Truck0") && Shown("Panel9"));
        Assert.False(Shown("Truck1") || Shown("Panel10") || Shown("Reverse"));
        Assert.Equal("Truck7", Obj("Truck7").name);
        // Each truck carries its own colour picker, named Picker_ plus the vehicle's name.
        Assert.Equal("Picker_Truck3", Get<ColorPickerTester>("Truck3").picker.name);
        // The orbit camera's distance depends on the set: 0 for trucks, jeeps and tractors, 8 for
        // bikes (see the check further down).
        Assert.Equal(0, Get<OrbitCamera>("Main Camera").distance);
    }

    [Fact]
    public void EachModeHasItsOwnVehiclesAndButtonPanels()
    {
        // Each tuple gives the mode, the first and last vehicle, and the first and last panel. One
        // SelectNext moves the vehicle and the panel together, so it takes lastPanel minus panel
        // steps to reach the end; for tractors 22 - 17 = 5 steps go from Tractor0 to Tractor5.
        foreach (var (mode, first, last, panel, lastPanel) in new[] { (2, "Jeep0", "Jeep8", 0, 8), (3, "Tractor0", "Tractor5", 17, 22), (4, "Bike0", "Bike3", 23, 26) })
        {
            Open("ModeSelection", "mode=" + mode);
            Assert.True(Shown(first) && Shown("Panel" + panel));
            for (var i = panel; i < lastPanel; i++) Do("Garage SelectNext");
            Assert.True(Shown(last) && Shown("Panel" + lastPanel));
            // Only jeeps are expected to have a ColorPickerTester, so for the other modes the ?.
            // gives null instead of a picker name.
            Assert.Equal(mode == 2 ? "Picker_" + last : null, Get<ColorPickerTester>(last)?.picker.name);
            Assert.Equal(mode == 4 ? 8 : 0, Get<OrbitCamera>("Main Camera").distance);
        }
        // Mode 0 has no trucks in the scene at all, and one step forward shows Car1 with Panel1.
        Open("ModeSelection", "mode=0");
        Assert.Null(Obj("Truck0"));
        Do("Garage SelectNext");
        Assert.True(Shown("Car1") && Shown("Panel1"));
    }

    [Fact]
    public void BrowsingMovesOneItemAndBlocksForwardForHalfASecond()
    {
        Open("ModeSelection", "mode=3");
        Do("Garage SelectNext");
        Assert.True(Shown("Tractor1") && Shown("Panel18") && Shown("Reverse"));
        Assert.False(Shown("Tractor0") || Shown("Panel17") || Get<Button>("Forward").interactable);
        // The step also plays the click on the main camera's AudioSource.
        Assert.True(Get<AudioSource>("Main Camera").isPlaying);
        // Forward is back after exactly 0.5 s of simulated time.
        Do("wait 0.5");
        Assert.True(Get<Button>("Forward").interactable);
    }

    [Fact]
    public void BrowsingHidesForwardOnTheLastAndReverseOnTheFirstAndClosesDialogues()
    {
        Open("ModeSelection", "mode=4");
        // The PlayBtn on Bike1 opens its unlock dialogue, and the next two steps close it again
        // while moving on to Bike3, the last bike.
        Do("Garage SelectNext", "Garage PlayBtn", "Garage SelectNext", "Garage SelectNext");
        Assert.True(Shown("Bike3"));
        Assert.False(Shown("Forward") || Shown("UnlockDialogue"));
        // A step past the last bike leaves Bike3 in place.
        Do("Garage SelectNext");
        Assert.True(Shown("Bike3"));
        // Three steps back from Bike3 land on Bike0, where Reverse is hidden and Forward is shown
        // again.
        Do("Garage SelectPrev", "Garage SelectPrev", "Garage SelectPrev");
        Assert.True(Shown("Bike0") && Shown("Forward"));
        Assert.False(Shown("Reverse") || Shown("Bike1"));
    }

    [Fact]
    public void PlayingAnUnlockedItemLoadsTheEnvironmentsAndALockedOneOpensItsUnlock()
    {
        Open("ModeSelection", "mode=2");
        // In fresh prefs Jeep1 is locked, so PlayBtn opens its unlock dialogue with a cost of 1000
        // instead of loading.
        Do("Garage SelectNext", "Garage PlayBtn");
        Assert.True(Shown("UnlockDialogue"));
        Assert.Equal("1000", Text("Cost"));
        // Jeep0 is playable: its index is saved, the loading screen replaces the vehicle, and the
        // scene switches somewhere between 0.3 and 0.4 s later.
        Do("Garage SelectPrev", "Garage PlayBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCArs"));
        Assert.True(Shown("Loading"));
        Assert.False(Shown("Jeep0"));
        Do("wait 0.3");
        Assert.Equal("ModeSelection", Scene);
        Do("wait 0.1");
        Assert.Equal("EnviromentSelection", Scene);
    }

    [Fact]
    public void LeavingLoadsLevelsOrHome()
    {
        // Three of the leaving buttons go to Levels and Back_Btn goes to Home.
        foreach (var (click, scene) in new[] { ("Goes_Free_Mode", "Levels"), ("Goes_Career_Mode", "Levels"), ("Goes_Butten", "Levels"), ("Back_Btn", "Home") })
        {
            Open("ModeSelection", "mode=1");
            Do("Garage " + click);
            Assert.Equal(scene, Scene);
        }
        // These static flags are read after all four openings; Open resets prefs, time scale and
        // volume but not CarSelectionScript's statics.
        Assert.True(CarSelectionScript.UseSteerr && CarSelectionScript.UseAccel);
    }

    [Fact]
    public void TheColourButtonOpensTheCurrentVehiclesPicker()
    {
        Open("ModeSelection", "mode=2");
        // The picker opened is the one on the vehicle now shown, Jeep1, not the first jeep's.
        Do("Garage SelectNext", "Garage colorPickButton");
        Assert.True(Shown("Picker_Jeep1"));
        Assert.False(Shown("Picker_Jeep0"));
    }

    [Fact]
    public void ADialogueIsCentredAndPutBack()
    {
        // Both the garage and the environment scene have the same pair of methods under their own
        // script names, and both are checked here.
        foreach (var (scene, script) in new[] { ("ModeSelection", "Garage"), ("EnviromentSelection", "Enviroment") })
        {
            Open(scene, "mode=1");
            Do(script + " setRectPos IapDialogue");
            // setRectPos centres the dialogue at (0, 0) and ResetRectPos puts it back at (0, 600).
            Assert.Equal(Vector2.zero, ((RectTransform)Obj("IapDialogue").transform).anchoredPosition);
            Do(script + " ResetRectPos IapDialogue");
            Assert.Equal(new Vector2(0, 600), ((RectTransform)Obj("IapDialogue").transform).anchoredPosition);
        }
    }

    /// <summary>
    /// Returns the names of the body's materials in slot order, so a two-slot body painted with
    /// Skin1 gives { "Skin1", "Skin1" }.
    /// </summary>
    static string[] Paint(string body) => Get<Renderer>(body).materials.Select(m => m.name).ToArray();

    [Fact]
    public void ASkinPaintsBikeSteerAndRiderAndIsSaved()
    {
        Open("ModeSelection", "mode=4");
        // Applying Skin1 paints both BikeBody slots, the one SteerBody slot and the rider with
        // RiderSkin1, saves index 1 under all three keys and closes the skin dialogue.
        Do("Skins ChangeSkin_ Skin1");
        Assert.Equal(new[] { "Skin1", "Skin1" }, Paint("BikeBody"));
        Assert.Equal(new[] { "Skin1" }, Paint("SteerBody"));
        Assert.Equal(new[] { "RiderSkin1" }, Paint("Rider"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Bike_Body_index", "SkinColor_index", "Skin_Player_Body" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.False(Shown("SkinDialogue"));
    }

    [Fact]
    public void APreviewIsNotSavedAndAnUnknownNameChangesNothing()
    {
        Open("ModeSelection", "mode=4");
        // A preview paints the same parts but saves nothing and leaves the skin dialogue open.
        Do("Skins TempChangeSkin_ Skin2");
        Assert.Equal(new[] { "Skin2", "Skin2" }, Paint("BikeBody"));
        Assert.Equal(new[] { "RiderSkin2" }, Paint("Rider"));
        Assert.False(PlayerPrefs.HasKey("Bike_Body_index"));
        Assert.True(Shown("SkinDialogue"));
        // Forward names no skin, so the previewed paint stays and nothing is saved, yet the
        // dialogue still closes.
        Do("Skins ChangeSkin_ Forward");
        Assert.Equal(new[] { "Skin2", "Skin2" }, Paint("BikeBody"));
        Assert.False(PlayerPrefs.HasKey("Bike_Body_index") || Shown("SkinDialogue"));
    }
}
