/*
 * Keeps a shop price table on a scene component found lazily through Instance; Load reads the
 * current book's "shop" sheet into it via LoadData.
 */
using UnityEngine;

public class BalanceSheetShop : MonoBehaviour {

	private static BalanceSheetShop _instance;
	public static BalanceSheetShop Instance {
		get {
		if (_instance == null) {
				_instance = GameObject.FindObjectOfType<BalanceSheetShop> ();
		}
		return _instance;
		}
	}
	[System.Serializable]
	public class BaseCloudDataShop {
		public int[,] levelPrices;
	}

	public BaseCloudDataShop baseCloudData;

	public void LoadData(BaseCloudDataShop[] source)
	{
		// The table is not serialized, so the first rows to arrive size it.
		if (baseCloudData.levelPrices == null && source.Length > 0)
			baseCloudData.levelPrices = new int[source.Length, source[0].levelPrices.GetLength(1)];
		for (int i = 0; i < source.Length; i++)
		{
			for (int j = 0; j < baseCloudData.levelPrices.GetLength(1); j++)
			{
				// Row i reads cell [i,j] of source row i's own array, so each source array needs
				// more than i rows and at least the table's width in columns.
				baseCloudData.levelPrices [i,j] = source [i].levelPrices [i,j];
			}
		}
	}

	public void Load()
	{
		LoadData(LANRIDORCloud.ReadSheet<BaseCloudDataShop> (LANRIDORCloud.currentBookId,"shop"));
	}
	
	
	
}
