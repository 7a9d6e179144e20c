/*
 * Offers three public actions that change game state directly: granting a money reward, wiping
 * saved data and reloading the current scene, and adding 100 subscribers to the last video.
 */
using UnityEngine;

public class NotFinalVersionAddMoney : MonoBehaviour {

	void Start () {
	
	}
	
	public void AddMoney(int count)
	{
		GBN.GameManager.Instance.Reward (count);
	}
	
	public void ClearPlayerPrefs()
	{
		BalanceLoader.Instance.ClearDictionary();
		PlayerPrefs.DeleteAll();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Application.loadedLevel);
	}

	public void AddSubs()
	{
		VideoController.Instance.videos.LastItem().subscribers += 100;
		VideoController.Instance.SaveVideos();

		UIController.Instance.UpdateMoney();
    }
}
