// Stands in for the rewarded-video ad manager: no ad network can be reached here, so no video
// plays, and the result is reported as not watched unless Video_Watched says otherwise.
using UnityEngine;

public class All_Ads_Manager : MonoBehaviour
{
    /// <summary>Whether the video counts as watched: set only by a test or the host.</summary>
    public bool Video_Watched;

    /// <summary>Reports the result to the scene's CurrentCash.</summary>
    public void Play_Rewarded_Videos()
    {
        Debug.Log("Rewarded video asked for");
        FindObjectOfType<CurrentCash>().Rewarding_Player(Video_Watched);
    }
}
