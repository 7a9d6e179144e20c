/*
 * Shows a loading panel until the ad-load callback fires. Meanwhile it fetches the book bookId and
 * lists each row of its characters sheet as index, name, age and health, with health in red.
 * UpdateData fetches again, and Restart reloads the first scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private Text statusText;
    [SerializeField]
    private Text charText;
    [SerializeField]
    private string bookId;

    void Start()
    {
        loadingPanel.SetActive(true);
        LANRIDORCloud.FetchBook(bookId, OnLoad);
        // The panel hides whenever the ad callback fires, whether or not ok is true.
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
    }

    void OnDestroy()
    {
        // Removes the listener so that no later ad-load callback reaches this destroyed component.
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
    }

    void OnAdsLoad(bool ok)
    {
        loadingPanel.SetActive(false);
    }
    void OnLoad(string id, bool success)
    {
        // Callbacks for other book ids are ignored, both on success and on failure.
        if(success && id == bookId)
        {
            CharInfo[] characters = LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");
            // Cleared first, because the rows below are appended and a repeated fetch would
            // otherwise add them again.
            charText.text = String.Empty;
            for (int i = 0; i < characters.Length; i++)
            {
                charText.text += i + " - " + characters[i].name + " (" + characters[i].age + ") " + "<color=red>" + characters[i].health + "</color>" + "\n";
            }
        }
        else if (id == bookId)
        {
            charText.text = "Не удалось подключиться к облаку";
        }
    }

    [Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }
    public void UpdateData()
    {
        // OnLoad rebuilds the whole list when this fetch completes.
        LANRIDORCloud.FetchBook(bookId, OnLoad);
    }
    public void Restart()
    {
        SceneManager.LoadScene(0);
    }
}
