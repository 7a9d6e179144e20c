/*
 * Defines the balance row types used by the shops and starts shop loading once GBNHZinit reports
 * that it has finished. Start registers OnLoadEnded as a listener. When it fires,
 * ShopController.Instance.LoadShops runs and the static shopLoad flag becomes true; OnDisable
 * removes the listener. AbilityItem and StatsSh are serializable rows that each hold a name and up
 * to ten prices, and their Prices methods turn those prices into an array. AbilitiesShop reads
 * AbilityItem rows from the sheet under bookId.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SBHWtaHENM;
public class BalanceLoader : MonoBehaviour
{
#region instance
	private static BalanceLoader _instance;    
    public static BalanceLoader Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BalanceLoader>();
            }
            return _instance;
        }
    }
#endregion

	public static string bookId = "YOUR_BALANCE_SHEET_ID";
	
	/// <summary>
	/// Static, so it outlives any single BalanceLoader; ClearDictionary empties it together with
	/// statsShop.
	/// </summary>
	public static Dictionary<string,AbilityItem> abilitiesShop = new Dictionary<string, AbilityItem>();
	
		[Serializable] 
	public class AbilityItem
	{
		public string name;
		public int price1;
		public int price2;
		public int price3;
		public int price4;
		public int price5;
		public int price6;
		public int price7;
		public int price8;
		public int price9;
		public int price10;
		
		/// <summary>
		/// Collects prices in order and stops at the first value that is not positive. For example,
		/// price1=100, price2=200, price3=0, price4=500 gives {100,200}. If price1 is 0, the array
		/// is empty, and AbilitiesShop then treats the ability as already at its maximum level.
		/// </summary>
		public int[] Prices ()
		{
			List<int> items = new List<int>();
			
			if (price1 > 0) items.Add(price1); else goto End;
			if (price2 > 0) items.Add(price2); else goto End;
			if (price3 > 0) items.Add(price3); else goto End;
			if (price4 > 0) items.Add(price4); else goto End;
			if (price5 > 0) items.Add(price5); else goto End;
			if (price6 > 0) items.Add(price6); else goto End;
			if (price7 > 0) items.Add(price7); else goto End;
			if (price8 > 0) items.Add(price8); else goto End;
			if (price9 > 0) items.Add(price9); else goto End;
			if (price10 > 0) items.Add(price10); else goto End;
			
			End:
			return items.ToArray();
		}
	}
	
		public static Dictionary<string,StatsSh> statsShop = new Dictionary<string, StatsSh>();
	
		[Serializable] 
	public class StatsSh
	{
		public string name;
		public int price1;
		public int price2;
		public int price3;
		public int price4;
		public int price5;
		public int price6;
		public int price7;
		public int price8;
		public int price9;
		public int price10;
		
		/// <summary>
		/// Follows the same rule as AbilityItem.Prices: it stops at the first price that is not
		/// positive.
		/// </summary>
		public int[] Prices ()
		{
			List<int> items = new List<int>();
			
			if (price1 > 0) items.Add(price1); else goto End;
			if (price2 > 0) items.Add(price2); else goto End;
			if (price3 > 0) items.Add(price3); else goto End;
			if (price4 > 0) items.Add(price4); else goto End;
			if (price5 > 0) items.Add(price5); else goto End;
			if (price6 > 0) items.Add(price6); else goto End;
			if (price7 > 0) items.Add(price7); else goto End;
			if (price8 > 0) items.Add(price8); else goto End;
			if (price9 > 0) items.Add(price9); else goto End;
			if (price10 > 0) items.Add(price10); else goto End;
			
			End:
			return items.ToArray();
		}
	}
	
	/// <summary>
	/// Set only after LoadShops has returned, so a true value means the shops were loaded at least
	/// once.
	/// </summary>
	public static bool shopLoad = false;

	void Start()
	{
		LoadBalance();
	}

	public void LoadBalance()
	{
		GBNHZinit.AddOnLoadListener(OnLoadEnded);
		Debug.LogError("LoadBalance");
	}


	/// <summary>
	/// The loaded argument is not read: OnBookLoaded always receives true and the shops load either
	/// way.
	/// </summary>
	public void OnLoadEnded(bool loaded)
	{
			Debug.LogError("OnLoadEnded");
		OnBookLoaded (bookId, true);
		ShopController.Instance.LoadShops();
		shopLoad = true;
		
	}
	
	private void OnBookLoaded(string id, bool loaded)
	{
	
	}
	
	public void ClearDictionary()
	{
		
		abilitiesShop.Clear();
		statsShop.Clear();
				
	}
	
    void OnDisable()
    {
		// Removes the callback so that OnLoadEnded is not called on this component while it is
		// disabled.
		GBNHZinit.RemoveOnLoadListener(OnLoadEnded);
    }
}
