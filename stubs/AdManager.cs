// Stand-in for the game's ad service, which reaches an ad network that is not here: it wakes as
// the one instance and logs each request for a rewarded video; no ad is ever loaded or shown.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager adInstance;

    void Awake()
    {
        adInstance = this;
    }

    public void RequestRewardBasedVideo()
    {
        Debug.Log("AdManager: rewarded video requested; there is no ad network here.");
    }
}
