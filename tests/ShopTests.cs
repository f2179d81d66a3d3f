/*
 * Drives the EnviromentSelection and ModeSelection scenes to pin how shop items restore their lock
 * state, how the coin balance is seeded and spent, and how rewarded videos and coin bonuses credit
 * the player. Each test opens a scene with key=value PlayerPrefs presets and drives it through Do.
 * It then reads Items_.Item_Status, lock and dialogue visibility, texts and the stored keys.
 * Environment selection is also checked to route each mode to its level-selection scene.
 */
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    static Items_ Item(string name) => Get<Items_>(name);

    [Fact]
    public void ItemsRestoreTheirLockStateFromTheirKeys()
    {
        Open("EnviromentSelection", "Env1_Item_Cash=1");
        // Env0 is unlocked without any key. Env1 unlocks from Env1_Item_Cash=1, and Env2 with no
        // key stays locked.
        Assert.True(Item("Env0").Item_Status && Item("Env1").Item_Status);
        Assert.False(Shown("Env1Lock"));
        Assert.False(Item("Env2").Item_Status);
        Assert.True(Shown("Env2Lock"));
    }

    [Fact]
    public void EachKindOfItemReadsOnlyItsOwnKey()
    {
        // Env2 reads only its video key and Env1 only its cash key, so Env1_Item_video is ignored.
        // Env0 stays unlocked even with Env0_Item_Cash=0.
        Open("EnviromentSelection", "Env2_Item_video=1", "Env1_Item_video=1", "Env0_Item_Cash=0");
        Assert.True(Item("Env2").Item_Status && Item("Env0").Item_Status);
        Assert.False(Shown("Env2Lock") || Shown("Env0Lock"));
        Assert.False(Item("Env1").Item_Status);
        Assert.True(Shown("Env1Lock"));
        // Env2 stays locked after reopening with only a cash key. This holds only if the earlier
        // video key does not carry over into this Open.
        Open("EnviromentSelection", "Env2_Item_Cash=1");
        Assert.False(Item("Env2").Item_Status);
    }

    [Fact]
    public void CoinsAreSeededOnceAndAnExactBalanceUnlocks()
    {
        Open("EnviromentSelection");
        // With no First__Time_Cash preset, the balance is seeded to 1000.
        Assert.Equal(1000f, PlayerPrefs.GetFloat("TotalCoins"));
        Assert.Equal("1000", Text("CashText"));
        Do("Enviroment selectEnviroment 1");
        Assert.True(Shown("UnlockDialogue") && Shown("Unlock"));
        Assert.Equal("1000", Text("Cost"));
        // A cost of 1000 against a balance of 1000 is enough: the purchase goes through and leaves
        // 0. It stores the cash key and swaps Unlock for Success.
        Do("Cash Unlock_Button");
        Assert.Equal(0f, PlayerPrefs.GetFloat("TotalCoins"));
        Assert.Equal("0", Text("CashText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Env1_Item_Cash"));
        Assert.True(Item("Env1").Item_Status && Shown("Success"));
        Assert.False(Shown("Unlock") || Shown("Env1Lock"));
    }

    [Fact]
    public void TooFewCoinsShowNotEnoughCashAndCancelResetsTheDialogue()
    {
        // Presetting First__Time_Cash blocks the seeding, so the balance stays at 999, one short
        // of the cost.
        Open("EnviromentSelection", "First__Time_Cash=1", "TotalCoins=999.0");
        Do("Enviroment selectEnviroment 1", "Cash Unlock_Button");
        Assert.Equal(999f, PlayerPrefs.GetFloat("TotalCoins"));
        Assert.True(Shown("NotEnoughCash"));
        Assert.False(Shown("Unlock") || Item("Env1").Item_Status || PlayerPrefs.HasKey("Env1_Item_Cash"));
        // Cancel closes the dialogue and puts NotEnoughCash and Unlock back to their initial
        // states for the next attempt.
        Do("Cash Cancel");
        Assert.False(Shown("UnlockDialogue") || Obj("NotEnoughCash").activeSelf);
        Assert.True(Obj("Unlock").activeSelf);
    }

    [Fact]
    public void AnUnwatchedVideoShowsNoVideoAndAWatchedOneUnlocks()
    {
        Open("EnviromentSelection");
        Get<All_Ads_Manager>("Ads").Video_Watched = true;
        // With no environment selected, even a watched video unlocks nothing.
        Do("Cash WatchRewardedVideo_Ad");
        Assert.False(Shown("NoVideo") || Item("Env2").Item_Status);
        Get<All_Ads_Manager>("Ads").Video_Watched = false;
        Do("Enviroment selectEnviroment 2");
        Assert.True(Shown("WatchVideo"));
        // An unwatched video shows NoVideo and closes WatchVideo without unlocking.
        Do("Cash WatchRewardedVideo_Ad");
        Assert.True(Shown("NoVideo"));
        Assert.False(Item("Env2").Item_Status || Shown("WatchVideo"));
        Get<All_Ads_Manager>("Ads").Video_Watched = true;
        Do("Enviroment selectEnviroment 2", "Cash WatchRewardedVideo_Ad");
        Assert.True(Item("Env2").Item_Status);
        Assert.Equal(1, PlayerPrefs.GetInt("Env2_Item_video"));
        Assert.False(Shown("Env2Lock") || Shown("WatchVideo") || Shown("NoVideo"));
    }

    [Fact]
    public void AWatchedVideoGivesFreeCoins()
    {
        // The simple path credits 100 at once: 1000 + 100 = 1100. The video path adds another 100
        // (1200), and the cash text and the "100+" label show it after 0.3 s.
        Open("ModeSelection", "mode=1");
        Get<All_Ads_Manager>("Ads").Video_Watched = true;
        Do("FreeCoins GetFree_Coins_Video_simple");
        Assert.Equal(1100f, PlayerPrefs.GetFloat("TotalCoins"));
        Do("FreeCoins GetFree_Coins_Video_");
        Assert.True(Shown("WatchVideo"));
        Do("Cash WatchRewardedVideo_Ad", "wait 0.3");
        Assert.Equal("1200", Text("CashText"));
        Assert.Equal("100+", Text("CoinsAdded"));
        Assert.False(Shown("WatchVideo"));
    }

    [Fact]
    public void ACoinBonusIsAddedAndTheDialogueGoesBack()
    {
        Open("ModeSelection", "mode=1");
        Do("Garage SelectNext", "Garage setRectPos IapDialogue", "Item10 Button_Click");
        // Credits 250 (1000 → 1250). The dialogue sits at (0, 600) right away, and the "250+"
        // label appears only after 0.3 s.
        Do("Cash Manage_Coins_Donor 250 IapDialogue");
        Assert.Equal(1250f, PlayerPrefs.GetFloat("TotalCoins"));
        Assert.Equal("250+", Text("CoinsAdded"));
        Assert.Equal(new Vector2(0, 600), ((RectTransform)Obj("IapDialogue").transform).anchoredPosition);
        Assert.False(Shown("UnlockDialogue") || Shown("CoinsAdded"));
        Do("wait 0.3");
        Assert.True(Shown("CoinsAdded"));
        // Move_Down_Anim leaves the dialogue stopped at y = -500.
        Do("Cash Move_Down_Anim IapDialogue");
        Assert.False(Get<Animation>("IapDialogue").isPlaying);
        Assert.Equal(new Vector3(0, -500, 0), ((RectTransform)Obj("IapDialogue").transform).anchoredPosition3D);
        // Auto_Unlock_ unlocks Item10 and stores its cash key.
        Do("Item10 Auto_Unlock_");
        Assert.True(Item("Item10").Item_Status);
        Assert.Equal(1, PlayerPrefs.GetInt("Item10_Item_Cash"));
    }

    [Fact]
    public void AnUnlockedEnvironmentIsSavedAndLoadsItsModesLevels()
    {
        Open("EnviromentSelection", "mode=2");
        // Selecting environment 3 in mode 2 stores it in Enviroment and loads LevelSelection4.
        Do("Enviroment selectEnviroment 3");
        Assert.Equal(3, PlayerPrefs.GetInt("Enviroment"));
        Assert.Equal("LevelSelection4", Scene);
        Open("EnviromentSelection", "mode=2");
        Do("Enviroment back");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void EachModeLoadsItsOwnLevelSelection()
    {
        // Selecting environment 0 maps mode 1, 3 and 4 to LevelSelection3, 5 and 6. Mode 5 stays
        // on EnviromentSelection with the Loading view shown.
        foreach (var (mode, scene) in new[] { (1, "LevelSelection3"), (3, "LevelSelection5"), (4, "LevelSelection6"), (5, "EnviromentSelection") })
        {
            Open("EnviromentSelection", "mode=" + mode);
            Do("Enviroment selectEnviroment 0", "wait 0.1");
            Assert.Equal(scene, Scene);
        }
        Assert.True(Shown("Loading"));
    }
}
