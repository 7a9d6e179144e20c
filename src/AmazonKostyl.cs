/*
 * Shows and hides a reward object and sends shop open and close events through LANRIDORFlurry. The
 * count flag pairs these events, so "Close Shop" is sent only after FlurryShop has run, and at
 * most once for each opening.
 */
using UnityEngine;

public class AmazonKostyl : MonoBehaviour {

    public GameObject reward;
    public GameObject close;
    public bool count;

    public void RewardOn()
    {
        reward.SetActive(true);
    }
    public void RewardOff()
    {
        if(reward != null)
        reward.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {

        // Hides the reward at startup, but only when one is assigned.
        if(reward != null)
        reward.SetActive(false);

    }
    public void FlurryShop()
    {
       
            LANRIDORFlurry.Instance.pSetEventStr("Shop");
            print("shopOpen");
            count = true;
        
    }
    public void CloseShop()
    {
        if (count)
        {
            LANRIDORFlurry.Instance.pSetEventStr("Close Shop");
            print("Close Shop");
            count = false;
        }
    }
    public void RewardFlurry()
    {
        // Only writes to the log and sends no event.
        print("tapreward");
    }
    public void FlurryUnban()
    {
        LANRIDORFlurry.Instance.pSetEventStr("Tap Reward Unban Video GW");
    }

}
