/*
 * Runs a shop where abilities are upgraded level by level at prices read from a sheet, and where
 * some abilities are bought outright. Initialize reads rows from the sheet named by sheetName,
 * matches row i to the i-th UpgradableAbility child, and hooks each child's UpgradeEvent to
 * Upgrade. Levels and bought flags are kept in PlayerPrefs under keys built from each ability's
 * type name. OnEnable loads these values, Upgrade charges through GameManager and saves, and
 * UpdateScreen redraws bars and prices every frame.
 */
using UnityEngine;
using SBHWtaHENM;

public class AbilitiesShop : MonoBehaviour
{
    /// <summary>
    /// Filled by the Instance getter on first use; while no AbilitiesShop exists in the scene, each
    /// access searches again.
    /// </summary>
    private static AbilitiesShop instance;
    public string sheetName = string.Empty;
	public bool baseUpgrade;

    private BuyableAbility[] buyableAbilities;
    private UpgradableAbility[] upgradableAbilities;

    public static AbilitiesShop Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AbilitiesShop>();
            }
            return instance;
        }
    }

    void OnEnable()
    {

        LoadPlayerPrefs();
		
        UpdateScreen();
    }

    /// <summary>
    /// Makes Initialize run only once; later calls do nothing.
    /// </summary>
    private bool initialized = false;
    public void Initialize()
    {
        if (!initialized)
        {
            initialized = true;

            BalanceLoader.AbilityItem[] items = LANRIDORCloud.ReadSheet<BalanceLoader.AbilityItem>(BalanceLoader.bookId, sheetName);
            upgradableAbilities = GetComponentsInChildren<UpgradableAbility>(true);

			for (int i = 0; i < upgradableAbilities.Length; ++i)
			{
				// Rows are matched to children by order, so a child past the sheet's row count
				// keeps the name and prices it already had but is still wired up and indexed.
				if (items.Length > i)
				{
				upgradableAbilities[i].nameText.text = items[i].name;
				upgradableAbilities[i].levelsPrices = items[i].Prices();
				}
				
				upgradableAbilities[i].UpgradeEvent += Upgrade;
				upgradableAbilities[i].index = i;
				upgradableAbilities[i].Awake();
			} 

            buyableAbilities = GetComponentsInChildren<BuyableAbility>(true);

            // Loads saved state and redraws now that both arrays exist.
            OnEnable();
        }
    }

    string AbilityName(Ability ability)
    {
        // An ability of type N.Foo gets the base key "Ability_N.Foo", and the suffixes are
        // "_level" or "_bought"; two abilities of the same type share one saved value.
        return "Ability_" + ability.GetType().FullName;
    }

    void LoadPlayerPrefs()
    {
        foreach (UpgradableAbility item in upgradableAbilities)
        {
            if (item.ability == null)
                item.Awake();
            // GetInt returns 0 for a missing key, so an ability that was never saved starts at
            // level 0.
            int level = PlayerPrefs.GetInt(AbilityName(item.ability) + "_level");

            item.ability.level = level;
            item.ability.UpdateLevel();
        }

        foreach (BuyableAbility item in buyableAbilities)
        {
            // A missing key reads as 0, so the ability counts as not bought, and this shop is
            // added as its deactivator.
            item.bought = PlayerPrefs.GetInt(AbilityName(item.ability) + "_bought") != 0;
            if (!item.bought)
            {
                item.ability.AddDeactivator(this);
            }
        }
    }

    void SavePlayerPrefs()
    {
        foreach (UpgradableAbility item in upgradableAbilities)
        {
            PlayerPrefs.SetInt(AbilityName(item.ability) + "_level", item.ability.level);
        }
        foreach (BuyableAbility item in buyableAbilities)
        {
            PlayerPrefs.SetInt(AbilityName(item.ability) + "_bought", item.bought ? 1 : 0);
        }
    }
    public void Upgrade(int index)
    {
        UpgradableAbility item = upgradableAbilities[index];
        Ability ability = item.ability;

        // The length of levelsPrices is the maximum level, and the current level is the index of
        // the next price. With prices {100,250,500} and level 1, the upgrade costs 250 and the
        // level becomes 2; at level 3 no purchase happens.
        if (ability.level < item.levelsPrices.Length)
        {
            int nextLevel = ability.level;
            // The level rises and is saved only when Buy returns true.
            if (LANRIDOR.GameManager.Instance.Buy(item.levelsPrices[nextLevel]))
            {
                //Flurry..
                LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade ", item.abilityTypeName);

                ability.level++;

                ability.UpdateLevel();

                StatAbility statAbility = ability as StatAbility;
                if (statAbility != null)
                {
                    statAbility.UpdateToMaxValue();
                }

                // Writes every ability's level and bought flag, not only the one that was
                // upgraded.
                SavePlayerPrefs();
            }
        }

        // Redraws even when the purchase did not go through or the ability was already at its
        // maximum level.
        UpdateScreen();

    }

    void Update()
    {
        UpdateScreen();
    }


    void UpdateScreen()
    {
        foreach (UpgradableAbility item in upgradableAbilities)
        {
            Ability ability = item.ability;

            item.bar.Fill = ability.level;
            {
                ItemBar itemBar = item.bar as ItemBar;
                if (itemBar != null)
                {
                    // Shows the value one above the current level; for example, level 2 displays
                    // "+3".
                    int add = ability.level + 1;
                    itemBar.bonusText.text = "+" + add;
                }
            }
            item.bar.MaxValue = item.levelsPrices.Length;

            // At the maximum level, the buy button and price are hidden. Otherwise they are shown
            // with the next level's price.
            if (ability.level >= item.levelsPrices.Length)
            {
                item.buyButton.SetActive(false);
                item.priceText.gameObject.SetActive(false);
            }
            else
            {
                item.buyButton.SetActive(true);
                item.priceText.gameObject.SetActive(true);

                item.priceText.text = item.levelsPrices[ability.level].ToString();
            }

        }
    }
}
