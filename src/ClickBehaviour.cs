using UnityEngine;

public class ClickBehaviour : MonoBehaviour
{
    public GameObject clickObject;
    public string clickFunction = "Click";
    
    // Use this for initialization
    void Start()
    {

    }

    public void PerformClick()
    {
        // Calls the named method on clickObject and all its children; it throws when clickObject
        // is unset.
        clickObject.BroadcastMessage(clickFunction);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
