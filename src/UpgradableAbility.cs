/*
 * Upgrade entry bound to one of the player's abilities by full type name. Its bar has one step per
 * level price, and pressing upgrade raises UpgradeEvent with this entry's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UpgradableAbility : MonoBehaviour
{
    public string abilityTypeName;

    public Ability ability;

    public GameObject buyButton;

    public int[] levelsPrices;

    public Bar bar;
    public Text priceText;
    public Text nameText;

    [HideInInspector]
    public int index;

    public Action<int> UpgradeEvent;

    private void OnValidate()
    {
        if (ability != null)
        {
            abilityTypeName = ability.GetType().FullName;
        }
    }

    public void Awake()
    {
        // Null ability slots are skipped, and with no name match the serialized reference is kept.
        foreach (var item in Player.Instance.abilities)
        {
            if (item == null)
            {
                continue;
            }
            string name = item.GetType().FullName;
            if (string.Equals(name, abilityTypeName))
            {
                ability = item;
                break;
            }
        }
        bar.total = levelsPrices.Length;
        bar.Initialize();
    }

    public void Upgrade()
    {
        // With no subscriber, the press does nothing.
        if (UpgradeEvent != null)
        {
            UpgradeEvent(index);
        }
    }
}
