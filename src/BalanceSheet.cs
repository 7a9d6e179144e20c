/*
 * Keeps balance values on a scene component found lazily through Instance; Load reads the current
 * book's "balance" sheet and LoadData copies it into one record.
 */
using UnityEngine;

public class BalanceSheet : MonoBehaviour {

	private static BalanceSheet _instance;
	public static BalanceSheet Instance {
		get {
		if (_instance == null) {
				_instance = GameObject.FindObjectOfType<BalanceSheet> ();
		}
		return _instance;
		}
	}
	[System.Serializable]
	public class BaseCloudData {
		public int basereward = 15;
		public int rewardrespectindex = 3;
		public int amazon = 5000;
	}

	public BaseCloudData baseCloudData;

	public void LoadData(BaseCloudData[] source)
	{
		// Every row overwrites the same fields, so the last row wins, and an empty array keeps the
		// current values.
		for (int i = 0; i < source.Length; i++)
		{
			baseCloudData.basereward = source [i].basereward;
			baseCloudData.rewardrespectindex = source [i].rewardrespectindex;
			baseCloudData.amazon = source [i].amazon;
		}

	}

	public void Load()
	{
		LoadData(LANRIDORCloud.ReadSheet<BaseCloudData> (LANRIDORCloud.currentBookId,"balance"));
	}

	
	
	
}
