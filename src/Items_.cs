/*
 * Marks one shop item as locked or unlocked and forwards clicks on locked items to CurrentCash.
 * Start restores the state from PlayerPrefs according to Items_Value: simple items are always
 * open, coins items read the _Item_Cash flag and rewarded items read the _Item_video flag, each
 * keyed by the GameObject name. Item_Status holds the result, and LockingChild_Images are hidden
 * when it is true and shown when it is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Items_ : MonoBehaviour
{

    public enum Item_to_Pick
    {
        simple,
        coins,
        rewarded
    }
    public Item_to_Pick Items_Value;

    public float cost_;
    public CurrentCash Current_Cash_Instance;
    public GameObject[] LockingChild_Images;
    public bool Item_Status;
    public bool Is_Get_Free_Coins_By_video;
    public float Free_Coins_Amount;

    /// <summary>
    /// Holds the Items_ component found on this GameObject, which is passed to CurrentCash as the
    /// item being bought.
    /// </summary>
    private Items_ item;
    // Use this for initialization
    void Start()
    {
        if (GetComponent<Items_>())
        {
            item = GetComponent<Items_>();
        }

        switch (Items_Value)
        {
            case Item_to_Pick.simple:
                foreach (GameObject obj in LockingChild_Images)
                {
                    if (obj != null) { obj.SetActive(false); }
                }
                Item_Status = true;
                break;
            case Item_to_Pick.coins:
                if (PlayerPrefs.GetInt(gameObject.name + "_Item_Cash") == 1)
                {
                    foreach (GameObject obj in LockingChild_Images)
                    {
                        if (obj != null) { obj.SetActive(false); }
                    }
                    Item_Status = true;
                }
                else
                {
                    foreach (GameObject obj in LockingChild_Images)
                    {
                        if (obj != null) { obj.SetActive(true); }
                    }
                    Item_Status = false;
                }
                break;
            case Item_to_Pick.rewarded:
                if (PlayerPrefs.GetInt(gameObject.name + "_Item_video") == 1)
                {
                    foreach (GameObject obj in LockingChild_Images)
                    {
                        if (obj != null) { obj.SetActive(false); }
                    }
                    Item_Status = true;
                }
                else
                {
                    foreach (GameObject obj in LockingChild_Images)
                    {
                        if (obj != null) { obj.SetActive(true); }
                    }
                    Item_Status = false;
                }
                break;
        }
        Debug.Log(PlayerPrefs.GetInt(gameObject.name + "_Item_Cash") + "---" + gameObject.name);
    }

    public void Button_Click()
    {
        // Unlocked items and simple ones get only the click sound. A coins item opens the purchase
        // panel at cost_, and a rewarded item opens the video panel.
        if (!Item_Status)
        {

            switch (Items_Value)
            {
                case Item_to_Pick.coins:

                    // The item must be registered first, because UnlockItem reads it and would
                    // fail without it.
                    Current_Cash_Instance.HidingObject_Name(item);
                    if (Current_Cash_Instance)
                    {
                        Current_Cash_Instance.UnlockItem(cost_);
                    }
                    break;
                case Item_to_Pick.rewarded:
                    Current_Cash_Instance.HidingObject_Name(item);
                    if (Current_Cash_Instance)
                    {
                        Current_Cash_Instance.Show_Rewarded_VideoAd();
                    }
                    break;
            }
        }
        Current_Cash_Instance.ClickSound();

    }

    /// <summary>
    /// Sets the same _Item_Cash flag a coin purchase sets, so a coins item opened here stays open
    /// after a restart. A rewarded item reads _Item_video at start instead, so this flag does not
    /// keep it open.
    /// </summary>
    public void Auto_Unlock_()
    {
        foreach (GameObject obj in LockingChild_Images)
        {
            if (obj != null) { obj.SetActive(false); }
        }
        PlayerPrefs.SetInt(gameObject.name + "_Item_Cash", 1);
        PlayerPrefs.Save();
        Item_Status = true;
    }

    public void GetFree_Coins_Video_()
    {
        Current_Cash_Instance.HidingObject_Name(item);
        if (Current_Cash_Instance)
        {
            Current_Cash_Instance.Show_Rewarded_VideoAd();
        }
    }
    /// <summary>
    /// GetFree_Coins_Video_ only opens the video panel, while this method starts the rewarded video
    /// right away.
    /// </summary>
    public void GetFree_Coins_Video_simple()
    {
        Current_Cash_Instance.HidingObject_Name(item);
        if (Current_Cash_Instance)
        {
            Current_Cash_Instance.WatchRewardedVideo_Ad();
        }
    }
}
