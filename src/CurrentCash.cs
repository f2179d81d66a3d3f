/*
 * Runs the coin wallet and the unlock dialogues for shop items, keeping the balance under the
 * TotalCoins PlayerPrefs key and copying it into Cash_Text after each change. An Items_ button
 * first calls HidingObject_Name to set the item being bought, then calls either UnlockItem to open
 * the coin purchase panel or Show_Rewarded_VideoAd to open the video panel. Unlock_Button spends
 * RequiredAmount, while Rewarding_Player receives the outcome of a rewarded video and either
 * grants coins or unlocks the item. Each method switches on the panels it needs and switches off
 * the rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrentCash : MonoBehaviour
{

    public Text Cash_Text;
    public AnimateText Coins_dnor_Text;
    public float Current_Cash;

    public GameObject UnlockDialogue;
    public Text Coin_Text_Dialogue;
    public GameObject Unlocked_, NotEnoughCash_, Success_, WatchVideoDialogue, NoVideoDialogue;

    /// <summary>
    /// Set only by HidingObject_Name and read by UnlockItem, Unlock_Button, Rewarding_Player and
    /// the coin coroutine. UnlockItem and Unlock_Button use it without a null check, so
    /// HidingObject_Name must run before them.
    /// </summary>
    private Items_ Current_Purchasing_Obj;

    private float RequiredAmount;

    public All_Ads_Manager All_ads;

    public CarSelectionScript carSelectionScript_;
    public Enviroment environment_;

    void Start()
    {

        // On the very first run, the inspector value of Current_Cash seeds the saved balance.
        // After that, the First__Time_Cash flag keeps later launches from resetting it.
        if (PlayerPrefs.GetInt("First__Time_Cash") != 1)
        {
            PlayerPrefs.SetFloat("TotalCoins", Current_Cash);
            PlayerPrefs.SetInt("First__Time_Cash", 1);
            PlayerPrefs.Save();
        }
        Cash_Text.text = PlayerPrefs.GetFloat("TotalCoins").ToString();
    }
    public void UnlockItem(float cost)
    {

        // Nothing opens while the item being bought is inactive in the hierarchy, and
        // RequiredAmount then keeps its previous value.
        if (Current_Purchasing_Obj.gameObject.activeInHierarchy)
        {

            if (UnlockDialogue != null)
            {
                UnlockDialogue.SetActive(true);
            }

            Unlocked_.SetActive(true);
            NotEnoughCash_.SetActive(false);
            WatchVideoDialogue.SetActive(false);
            Success_.SetActive(false);
            NoVideoDialogue.SetActive(false);

            RequiredAmount = cost;
            Coin_Text_Dialogue.text = RequiredAmount.ToString();
        }
    }

    /// <summary>
    /// A null argument is ignored, leaving the previously selected item in place.
    /// </summary>
    public void HidingObject_Name(Items_ Current_Item_Obj)
    {
        if (Current_Item_Obj != null)
        {
            Current_Purchasing_Obj = Current_Item_Obj;
        }
    }

    public void Unlock_Button()
    {
        // A balance exactly equal to the cost is enough. For example, 500 coins and a cost of 300
        // leave 200.
        if (RequiredAmount <= PlayerPrefs.GetFloat("TotalCoins"))
        {
            // deduction of coins and setup unlocking
            PlayerPrefs.SetFloat("TotalCoins", PlayerPrefs.GetFloat("TotalCoins") - RequiredAmount);
            PlayerPrefs.Save();
            Cash_Text.text = PlayerPrefs.GetFloat("TotalCoins").ToString();
            if (Current_Purchasing_Obj.gameObject != null)
            {
                foreach (GameObject obj in Current_Purchasing_Obj.LockingChild_Images)
                {
                    if (obj != null) { obj.SetActive(false); }
                }
                // Both flags are keyed by the item's GameObject name. Items_ reads the _Item_Cash
                // flag at start, so the purchase survives a restart, and items sharing a name
                // share the flag.
                PlayerPrefs.SetInt(Current_Purchasing_Obj.gameObject.name + "_Item_Cash", 1);
                PlayerPrefs.SetInt(Current_Purchasing_Obj.gameObject.name + "_Item_Status", 1);
                PlayerPrefs.Save();
                Current_Purchasing_Obj.Item_Status = true;
            }
            //close outofCoins_ & open ok dialogue

            UnlockDialogue.SetActive(true);
            Unlocked_.SetActive(false);
            NotEnoughCash_.SetActive(false);
            WatchVideoDialogue.SetActive(false);
            NoVideoDialogue.SetActive(false);
            Success_.SetActive(true);
        }
        else
        {
            // close unlock dilogue & openoutofCoins
            Unlocked_.SetActive(false);
            WatchVideoDialogue.SetActive(false);
            NoVideoDialogue.SetActive(false);
            // No coins are taken on this path, and Success_ is left as it was.
            NotEnoughCash_.SetActive(true);
        }
        ClickSound();

    }
    public void Cancel()
    {
        if (UnlockDialogue != null)
        {
            UnlockDialogue.SetActive(false);
        }
        Unlocked_.SetActive(true);
        NotEnoughCash_.SetActive(false);
        Success_.SetActive(false);
        WatchVideoDialogue.SetActive(false);
        NoVideoDialogue.SetActive(false);
        ClickSound();
    }

    public void Show_Rewarded_VideoAd()
    {
        Unlocked_.SetActive(false);
        NotEnoughCash_.SetActive(false);
        Success_.SetActive(false);
        NoVideoDialogue.SetActive(false);
        WatchVideoDialogue.SetActive(true);
    }

    public void WatchRewardedVideo_Ad()
    {
        ClickSound();
        if (All_ads)
        {
            All_ads.Play_Rewarded_Videos();
        }

    }
    /// <summary>
    /// val is the rewarded video's outcome: true grants the reward, and false shows
    /// NoVideoDialogue.
    /// </summary>
    public void Rewarding_Player(bool val)
    {
        if (val)
        {
            // Items flagged Is_Get_Free_Coins_By_video add Free_Coins_Amount to the balance
            // instead of unlocking. For example, 1000 coins plus 50 become 1050, and the coroutine
            // then shows 50+.
            if (Current_Purchasing_Obj != null && Current_Purchasing_Obj.Is_Get_Free_Coins_By_video)
            {
                PlayerPrefs.SetFloat("TotalCoins", PlayerPrefs.GetFloat("TotalCoins") + Current_Purchasing_Obj.Free_Coins_Amount);
                PlayerPrefs.Save();
                Cash_Text.text = PlayerPrefs.GetFloat("TotalCoins").ToString();
                Unlocked_.SetActive(false);
                NotEnoughCash_.SetActive(false);
                Success_.SetActive(false);
                WatchVideoDialogue.SetActive(false);
                NoVideoDialogue.SetActive(false);
                UnlockDialogue.SetActive(false);
                StartCoroutine(Manage_Coins_Donor_Anim());
                Debug.Log("vall" + val);
            }
            else
            {
                // With no item selected yet there is nothing to unlock; the dialogues still close.
                if (Current_Purchasing_Obj != null)
                {
                    foreach (GameObject obj in Current_Purchasing_Obj.LockingChild_Images)
                    {
                        if (obj != null) { obj.SetActive(false); }
                    }
                    // Stored under _Item_video, the key Items_ checks for rewarded items at start,
                    // so the unlock persists across launches.
                    PlayerPrefs.SetInt(Current_Purchasing_Obj.gameObject.name + "_Item_video", 1);
                    PlayerPrefs.Save();
                    Current_Purchasing_Obj.Item_Status = true;
                }
                Unlocked_.SetActive(false);
                NotEnoughCash_.SetActive(false);
                Success_.SetActive(false);
                WatchVideoDialogue.SetActive(false);
                NoVideoDialogue.SetActive(false);
                UnlockDialogue.SetActive(false);
                Debug.Log("vall" + val);
            }
        }
        else
        {
            Unlocked_.SetActive(false);
            NotEnoughCash_.SetActive(false);
            Success_.SetActive(false);
            WatchVideoDialogue.SetActive(false);
            UnlockDialogue.SetActive(false);
            NoVideoDialogue.SetActive(true);
            Debug.Log("no video");
            Debug.Log("vall" + "-----" + val);
        }
    }
    public void ClickSound()
    {
        // Plays the AudioSource on this same GameObject if there is one; otherwise it does
        // nothing.
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator Manage_Coins_Donor_Anim()
    {
        // The reward text appears 0.3 seconds after the dialogues close, showing the item's
        // Free_Coins_Amount when an item is selected.
        yield return new WaitForSeconds(0.3f);
        Coins_dnor_Text.gameObject.SetActive(true);
        if (Current_Purchasing_Obj)
        {
            Coins_dnor_Text.GetComponent<Text>().text = Current_Purchasing_Obj.Free_Coins_Amount.ToString() + "+";
        }
    }

    IEnumerator Manage_Coins_Donor_Anim2()
    {
        yield return new WaitForSeconds(0.3f);
        Coins_dnor_Text.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the rect's Animation before moving it, so the animation cannot pull it back, then
    /// parks it 500 units below its anchor.
    /// </summary>
    public void Move_Down_Anim(RectTransform rect)
    {
        rect.gameObject.GetComponent<Animation>().Stop();
        rect.anchoredPosition3D = new Vector3(0, -500f, 0);
    }

    /// <summary>
    /// Adds update_amount straight to the saved balance without any dialogue and closes all panels.
    /// It then hands rect_ to whichever of carSelectionScript_ and environment_ are assigned, and
    /// shows update_amount with a plus sign after the short delay.
    /// </summary>
    public void Manage_Coins_Donor(float update_amount, RectTransform rect_)
    {
        PlayerPrefs.SetFloat("TotalCoins", PlayerPrefs.GetFloat("TotalCoins") + update_amount);
        PlayerPrefs.Save();
        Cash_Text.text = PlayerPrefs.GetFloat("TotalCoins").ToString();
        Unlocked_.SetActive(false);
        NotEnoughCash_.SetActive(false);
        Success_.SetActive(false);
        WatchVideoDialogue.SetActive(false);
        NoVideoDialogue.SetActive(false);
        UnlockDialogue.SetActive(false);
        if (carSelectionScript_)
        {
            carSelectionScript_.ResetRectPos(rect_);
        }
        if (environment_)
        {
            environment_.ResetRectPos(rect_);
        }
        Coins_dnor_Text.GetComponent<Text>().text = update_amount.ToString() + "+";
        StartCoroutine(Manage_Coins_Donor_Anim2());
    }
}
