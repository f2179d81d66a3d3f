/*
 * Builds in code each scene the scripts load, with the objects, components and field values they
 * read. Register puts 27 blank vehicle prefabs into Resources under Store/ and hands Host one
 * builder per scene name. Open queues a load and runs frames until the new scene's scripts have
 * started. A builder runs while SceneManager is building, so no Awake fires until it returns and
 * the roots are woken together. Shop is shared by the garage and environment scenes, and Obj, Add,
 * Label, Bar and Item do the per-object wiring.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's scene builders: what Unity's scene files would hold, made in code with the objects
/// and inspector values that the scripts use. Scenes without scripts here load empty.
/// </summary>
public static class Scenes
{
    /// <summary>Whether the rewarded-video stand-in reports a watched video (--video-watched).</summary>
    public static bool VideoWatched;

    public static void Register()
    {
        // Four kinds give 8 + 9 + 6 + 4 = 27 prefabs, named by kind and an index from 0 (such as
        // Truck7 or Bike3) and stored as Store/Truck7 and so on; the count matches the 27 garage
        // items.
        foreach (var (kind, count) in new[] { ("Truck", 8), ("Jeep", 9), ("Tractor", 6), ("Bike", 4) })
            for (var i = 0; i < count; i++)
            {
                // Missing art: a blank inactive vehicle; trucks and jeeps can be repainted.
                var prefab = new GameObject(kind + i);
                // Deactivated before any script is added, so AddComponent cannot wake the
                // ColorPickerTester on the prefab; its Awake waits until a copy is activated.
                prefab.SetActive(false);
                if (kind == "Truck" || kind == "Jeep") prefab.AddComponent<ColorPickerTester>();
                // AddResource also drops the prefab from the scene's roots, so neither
                // GameObject.Find nor Frame reaches it.
                Host.AddResource("Store/" + kind + i, prefab);
            }
        // The scene names are the keys SceneManager.Load looks up, so their spelling must match
        // what the scripts load; any other name gives an empty scene.
        Host.AddScene("ModeSelection", Garage);
        Host.AddScene("EnviromentSelection", Environments);
        Host.AddScene("GamePlay", GamePlay);
        Host.AddScene("LevelComplet", Results);
        Host.AddScene("Intro", Intro);
    }

    /// <summary>Loads the scene and runs its first frame, so its scripts have started.</summary>
    public static void Open(string scene)
    {
        // LoadScene only queues the name. The first Frame collects its scripts from the old roots
        // and ends by building the scene and waking it (Awake). The second Frame then runs Start
        // and Update for the new scripts.
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// The parent is set before SetActive, and Transform.parent keeps the world position, which is
    /// the origin for a new object, so objects sit at the origin unless moved. An inactive parent
    /// hides its children from Find even when they are active themselves.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Inactive objects still get the component; its Awake waits until the object and its parents
    /// are active.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent = null) => Add<Text>(name, parent);

    static Slider Bar(string name, GameObject parent, float value, float max)
    {
        var slider = Add<Slider>(name, parent);
        slider.value = value;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>
    /// The cost is kept only when the kind casts to coins; for any other kind it is 0, whatever is
    /// passed. The lock is one active child named after the item, such as Item4Lock.
    /// </summary>
    static Items_ Item(string name, GameObject parent, int kind, float cost, CurrentCash cash)
    {
        var item = Add<Items_>(name, parent);
        item.Items_Value = (Items_.Item_to_Pick)kind;
        item.cost_ = item.Items_Value == Items_.Item_to_Pick.coins ? cost : 0;
        item.Current_Cash_Instance = cash;
        item.LockingChild_Images = new[] { Obj(name + "Lock", item.gameObject) };
        return item;
    }

    /// <summary>CurrentCash with its dialogues, the rewarded-video stand-in and a movable
    /// dialogue (IapDialogue) for the rect buttons.</summary>
    static CurrentCash Shop()
    {
        var cash = Add<CurrentCash>("Cash");
        cash.gameObject.AddComponent<AudioSource>();
        // Every scene built with Shop starts the player at 1000 coins.
        cash.Current_Cash = 1000;
        cash.Cash_Text = Label("CashText");
        // The coins-added object starts inactive and carries both AnimateText and a Text.
        cash.Coins_dnor_Text = Add<AnimateText>("CoinsAdded", null, false);
        cash.Coins_dnor_Text.gameObject.AddComponent<Text>();
        // The unlock dialogue starts hidden, with its Unlock child active and both result children
        // hidden, so activating it shows Unlock and its Cost label but neither result.
        cash.UnlockDialogue = Obj("UnlockDialogue", null, false);
        cash.Unlocked_ = Obj("Unlock", cash.UnlockDialogue);
        cash.Coin_Text_Dialogue = Label("Cost", cash.Unlocked_);
        cash.NotEnoughCash_ = Obj("NotEnoughCash", cash.UnlockDialogue, false);
        cash.Success_ = Obj("Success", cash.UnlockDialogue, false);
        cash.WatchVideoDialogue = Obj("WatchVideo", null, false);
        cash.NoVideoDialogue = Obj("NoVideo", null, false);
        cash.All_ads = Add<All_Ads_Manager>("Ads");
        // The flag is copied when the scene is built, so --video-watched has to be set before
        // Open; changing VideoWatched later affects only scenes built afterwards.
        cash.All_ads.Video_Watched = VideoWatched;
        // Made through the constructor so that it gets a RectTransform. No field here holds it; it
        // is a root placed 600 units up with its Animation already playing.
        var iap = new GameObject("IapDialogue", typeof(RectTransform), typeof(Animation));
        ((RectTransform)iap.transform).anchoredPosition = new Vector2(0, 600);
        iap.GetComponent<Animation>().Play();
        return cash;
    }

    /// <summary>ModeSelection: 27 items, each in its own panel (jeeps 0..8, trucks 9..16, tractors
    /// 17..22, bikes 23..26); in each set the first is simple, then coins, rewarded, repeating.</summary>
    static void Garage()
    {
        // Tagged MainCamera, and it also carries the OrbitCamera the garage is given.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var garage = Add<CarSelectionScript>("Garage");
        garage.gameObject.AddComponent<AudioSource>();
        garage.orbit_camera = camera.AddComponent<OrbitCamera>();
        var cash = Shop();
        cash.carSelectionScript_ = garage;
        garage.UnlockDialogue = cash.UnlockDialogue;
        garage.WatchVideo_Dialogue = cash.WatchVideoDialogue;
        garage.NoVideo_Dialogue = cash.NoVideoDialogue;
        garage.Loading_image = Obj("Loading", null, false);
        garage.ClickSound = new AudioClip { name = "Click" };
        garage.Forward_Btn = Add<Button>("Forward");
        garage.Reverse_Btn = Add<Button>("Reverse");
        garage.Color_Picker_Button = Obj("ColorButton");
        garage.Temp_view = Obj("TempView").transform;
        // One inactive picker per repaintable prefab, in the order Truck0 to Truck7 then Jeep0 to
        // Jeep8, each named Picker_ plus the prefab name.
        garage.picker = Enumerable.Range(0, 8).Select(i => "Truck" + i).Concat(Enumerable.Range(0, 9).Select(i => "Jeep" + i))
            .Select(name => Add<ColorPicker>("Picker_" + name, null, false)).ToArray();
        garage.All_Items = new[] { Obj("Car0", null, false), Obj("Car1", null, false), Obj("Car2", null, false) };
        // The first item index of each set: jeeps, trucks, tractors, bikes.
        var starts = new[] { 0, 9, 17, 23 };
        garage.Item_Buttons = Enumerable.Range(0, 27).Select(i =>
        {
            // The place within the set picks the kind and cost. For i = 11, the last start not
            // above 11 is 9, so place is 2, kind 2 and cost 2000. For i = 26, place is 3, so kind
            // is 0 and Item drops the 3000. Each item gets its own inactive panel as its parent.
            var place = i - starts.Last(s => s <= i);
            return Item("Item" + i, Obj("Panel" + i, null, false), place % 3, 1000 * place, cash);
        }).ToArray();
        // FreeCoins has kind 0 and no panel, and it is marked as the rewarded-video button that
        // pays 100 coins.
        var free = Item("FreeCoins", null, 0, 0, cash);
        free.Is_Get_Free_Coins_By_video = true;
        free.Free_Coins_Amount = 100;

        var skins = Add<ChangeSkin>("Skins");
        // Three body and three rider materials. An active root named after each body material
        // (Skin0 to Skin2) is made as well.
        skins.texts = Enumerable.Range(0, 3).Select(i => new Material { name = "Skin" + i }).ToArray();
        skins.texts2 = Enumerable.Range(0, 3).Select(i => new Material { name = "RiderSkin" + i }).ToArray();
        foreach (var skin in skins.texts) Obj(skin.name);
        skins.bike_Body = Body<MeshRenderer>("BikeBody");
        skins.Steer_Body = Body<MeshRenderer>("SteerBody");
        skins.Player_Body = Body<SkinnedMeshRenderer>("Rider");
        // The material arrays are empty, with sizes 2, 1 and 1.
        skins.mats = new Material[2];
        skins.mats1 = new Material[1];
        skins.mats2 = new Material[1];
        skins.Dialogues_ = new[] { Obj("SkinDialogue") };
    }

    /// <summary>
    /// A renderer on its own root object, starting with one material named Default.
    /// </summary>
    static GameObject Body<T>(string name) where T : Renderer
    {
        var body = Add<T>(name);
        body.materials = new[] { new Material { name = "Default" } };
        return body.gameObject;
    }

    /// <summary>EnviromentSelection: Env0 simple, Env1 coins (1000), Env2 rewarded, Env3 simple.</summary>
    static void Environments()
    {
        var environment = Add<Enviroment>("Enviroment");
        environment.Loading = Obj("Loading", null, false);
        var cash = Shop();
        cash.environment_ = environment;
        // Each Env item uses i % 3 as its kind and 1000 * i as its cost. Env1 is kind 1 at 1000,
        // Env2 is kind 2 and Env3 is kind 0, and Item drops the cost of any non-coin kind.
        environment.items = Enumerable.Range(0, 4).Select(i => Item("Env" + i, null, i % 3, 1000 * i, cash)).ToArray();
    }

    /// <summary>GamePlay: the saved level's entry (LevelN: PathN, MarkerN, ToolN) is the one shown.</summary>
    static void GamePlay()
    {
        var controller = Add<GameController>("GameController");
        var levels = Add<SurvivalLevelsManager>("LevelManager");
        // One manager fills both fields.
        controller.levelManager = controller.slm = levels;
        var vehicle = Obj("Vehicle", tag: "Vehicle");
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<Collider>();
        // The centre of mass is half a unit below the vehicle's origin.
        vehicle.AddComponent<CentreOfMass>().com = new Vector3(0, -0.5f, 0);
        levels.Active_vehicle = vehicle;
        controller.Vehicle_obj = new[] { vehicle };
        var main = controller.MAinCanvas = Obj("MainCanvas");
        var general = controller.GeneralCanvas = Obj("GeneralCanvas");
        // Health starts at 80 of 100, fuel at 60 of 100 and the map at 4000 of 5000.
        levels.healthSlider = Bar("Health", general, 80, 100);
        levels.fuelSlider = Bar("Fuel", general, 60, 100);
        controller.map = Bar("Map", general, 4000, 5000);
        // The timer object carries a Text and points back at the controller.
        controller.timer = Add<Timer>("Timer", general);
        controller.timer.gameObject.AddComponent<Text>();
        controller.timer.game_contr = controller;
        controller.healthAnimation = Add<Animation>("HealthAnimation", general);
        // The minimap and speedometer start hidden under the general canvas.
        controller.GeneralCanvas_Objects = new[] { Obj("MiniMap", general, false), Obj("Speedometer", general, false) };
        controller.fade_Bg = Add<Animation>("FadeBg", null, false);
        controller.PauseDialogue = Obj("PauseDialogue", null, false);
        controller.ObjectiveDialogue = Obj("ObjectiveDialogue", null, false);
        // The objective dialogue holds a panel with a title and a text label, and an OK button
        // directly under the dialogue.
        var panel = Obj("ObjectivePanel", controller.ObjectiveDialogue);
        Obj("ObjectiveTitle", panel);
        Label("ObjectiveText", panel);
        controller.ObjectiveDialogue_Ok_Btn = Add<Button>("ObjectiveOk", controller.ObjectiveDialogue);
        controller.FailDialogue = Obj("FailDialogue", null, false);
        Obj("FailTitle", controller.FailDialogue);
        Obj("FailIcon", controller.FailDialogue);
        Label("FailText", controller.FailDialogue);
        // The level is read from PlayerPrefs when the scene is built, so it comes from Program's
        // Level= argument or from an earlier scene. With Level=3 only Level3 is active; with no
        // saved level (0) all 40 entries stay hidden.
        var level = PlayerPrefs.GetInt("Level");
        levels.AllLevels = Enumerable.Range(1, 40).Select(i => Obj("Level" + i, null, i == level)).ToArray();
        // Each entry gets Path, Marker and Tool children numbered like it. Children of an inactive
        // entry are inactive in the hierarchy, so Find reaches only the active level's children.
        // Tool i+1 sits at (i, 0, 10), so Level1's tool is at (0, 0, 10).
        var tools = levels.AllLevels.Select((entry, i) =>
        {
            Obj("Path" + (i + 1), entry);
            Obj("Marker" + (i + 1), entry);
            var tool = Obj("Tool" + (i + 1), entry).transform;
            tool.position = new Vector3(i, 0, 10);
            return tool;
        }).ToArray();

        var shift = Add<Vehicle_Shift>("VehicleShift");
        shift.level_manger = levels.gameObject;
        shift.Vehicle_Object = new[] { Obj("VehicleControls", main) };
        // The Animator makes Frame call OnAnimatorIK on this object's scripts, IKControl among
        // them.
        var player = Obj("Player", tag: "Player");
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        player.AddComponent<GetIn>().Control_Switch = Obj("ControlSwitch", main, false);
        var ik = player.AddComponent<IKControl>();
        // The IK targets are all 40 tools, including those of hidden levels.
        ik.lookobj = tools;
        ik.activebutton = Obj("IKButton", main, false);
        // The zone shares its button with IKControl and starts with activation on; IKSign is its
        // child.
        var zone = Add<IKActivation>("IKZone");
        zone.ikButton = ik.activebutton;
        zone.player = player;
        zone.activation = true;
        Obj("IKSign", zone.gameObject);
        Add<testIK>("HandTarget").oj = vehicle;
        Add<FuelPickUp>("FuelCan");
        Obj("Ground").AddComponent<Collider>();
        // Finish and Objective have colliders and point at the controller object. A contact
        // command sent to one of them names the touching object, which Program wraps in a
        // Collision.
        var finish = Add<LevelEnd>("Finish");
        finish.gameObject.AddComponent<Collider>();
        finish.Game_Controller_ = controller.gameObject;
        var objective = Add<LevelObjectives>("Objective");
        objective.gameObject.AddComponent<Collider>();
        objective.GameController_ = controller.gameObject;
    }

    /// <summary>LevelComplet: five bars (Distance, Time, Health, Fuel, Cash), each with a value
    /// text and a Counter that starts the next; the last one's Counter ends the chain.</summary>
    static void Results()
    {
        var results = Add<LevelCompleteScript>("Results");
        results.clickSound = new AudioClip { name = "Click" };
        results.homeButton = Obj("HomeButton", null, false);
        results.RefreshButton = Obj("RefreshButton", null, false);
        results.NextButton = Obj("NextButton", null, false);
        results.RateDialog = Obj("RateDialog", null, false);
        results.RateDialogYesButton = Obj("Yes", results.RateDialog);
        results.RateDialogNoButton = Obj("No", results.RateDialog);
        // All result texts and the six star objects start hidden under the hidden result dialogue.
        var dialogue = results.dialogue = Obj("ResultDialogue", null, false);
        results.overText = Obj("GameOverText", dialogue, false);
        results.CompleteText = Obj("CompleteText", dialogue, false);
        results.TimesUptext = Obj("TimesUpText", dialogue, false);
        results.fueltext = Obj("FuelText", dialogue, false);
        results.healthtext = Obj("HealthText", dialogue, false);
        results.fallDowntext = Obj("FallText", dialogue, false);
        results.Stars = new[] { "Star1", "Star2", "Star3", "NoStar1", "NoStar2", "NoStar3" }.Select(n => Obj(n, dialogue, false)).ToArray();
        results.Loading = Obj("Loading", null, false);

        var end = Add<EndAnimation>("EndAnimation");
        var names = new[] { "Distance", "Time", "Health", "Fuel", "Cash" };
        // Each of the five bars gets an Animator, a value label and a Counter child, and the
        // Counter child carries its own Text and AudioSource.
        var bars = names.Select(n => Add<Animator>(n + "Bar", end.gameObject)).ToArray();
        var values = names.Select((n, i) => Label(n + "Value", bars[i].gameObject)).ToArray();
        var counters = names.Select((n, i) => Add<Counter>(n + "Count", bars[i].gameObject)).ToArray();
        foreach (var counter in counters)
        {
            counter.gameObject.AddComponent<Text>();
            counter.gameObject.AddComponent<AudioSource>();
        }
        for (var i = 0; i < counters.Length; i++)
        {
            // Each counter points at the next bar's counter text and animator. Math.Min makes the
            // last one point at itself: for i = 4, next = min(5, 4) = 4.
            var next = System.Math.Min(i + 1, counters.Length - 1);
            counters[i].nextText = counters[next].GetComponent<Text>();
            counters[i].nextAnimator = bars[next];
        }
        (end.distanceAnimatior, end.distanceText, end.distanceCounter) = (bars[0], values[0], counters[0]);
        (end.timeAnimatior, end.timeText, end.timeCounter) = (bars[1], values[1], counters[1]);
        (end.healthAnimatior, end.healthText, end.healthCounter) = (bars[2], values[2], counters[2]);
        (end.fuelAnimatior, end.fuelText, end.fuelCounter) = (bars[3], values[3], counters[3]);
        (end.cashAnimatior, end.cashText, end.cashCounter) = (bars[4], values[4], counters[4]);
        // The Cash counter is also given to the results script as the last one.
        results.lastCounter = counters[4];
        var coins = Add<CoinCounter>("Coins");
        coins.gameObject.AddComponent<Text>();
        coins.gameObject.AddComponent<AudioSource>();
        coins.maxValue = 300;
    }

    /// <summary>The intro, named here as no script names it.</summary>
    static void Intro()
    {
        // The intro's script is timeScale, with an active Skip object and a hidden Loading object.
        var intro = Add<timeScale>("Intro");
        intro.SkipBtn = Obj("Skip");
        intro.Loading = Obj("Loading", null, false);
    }
}
