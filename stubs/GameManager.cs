// Replacement for the maker's money manager: the balance lives only in PlayerPrefs ("Money").
using UnityEngine;

namespace LANRIDOR
{
    public class GameManager : MonoBehaviour
    {
        const string MoneyKey = "Money";

        static GameManager instance;
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<GameManager>();

                    if (instance == null)
                    {
                        instance = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Read from PlayerPrefs each time, so clearing the saves clears the balance.
        /// </summary>
        public int Money
        {
            get { return PlayerPrefs.GetInt(MoneyKey); }
        }

        /// <summary>
        /// Takes the price and returns true only when the balance covers it; otherwise changes
        /// nothing and returns false.
        /// </summary>
        public bool Buy(int price)
        {
            int money = Money;
            if (money >= price)
            {
                PlayerPrefs.SetInt(MoneyKey, money - price);
                return true;
            }
            return false;
        }

        public void Reward(int count)
        {
            PlayerPrefs.SetInt(MoneyKey, Money + count);
        }
    }
}

namespace GBN
{
    // The same manager under its other name: the inherited Instance returns the one scene object,
    // so both callers reach one balance.
    public class GameManager : LANRIDOR.GameManager
    {
    }
}
