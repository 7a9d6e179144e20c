// Stand-in for the maker's analytics SDK (Flurry wrapper): events are written to the log.
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour
{
    static LANRIDORFlurry instance;
    public static LANRIDORFlurry Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LANRIDORFlurry>();

                if (instance == null)
                {
                    instance = new GameObject("LANRIDORFlurry", typeof(LANRIDORFlurry)).GetComponent<LANRIDORFlurry>();
                }
            }

            return instance;
        }
    }

    public void pSetEventStr(string eventName)
    {
        Debug.Log("Flurry event: " + eventName);
    }

    public void pSetEventKeyVal(string key, string value)
    {
        Debug.Log("Flurry event: " + key + ": " + value);
    }
}
