/*
 * Shop entry bound to one of the player's abilities by full type name, with a price, a buy button,
 * a price label and a bought flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyableAbility : MonoBehaviour
{
    public string abilityTypeName;

    public Ability ability;

    public GameObject buyButton;
    public Text priceText;

    public int price;

    public bool bought;

    private void OnValidate()
    {
        if (ability != null)
        {
            abilityTypeName = ability.GetType().FullName;
        }
    }

    /// <summary>
    /// Expects the player's abilities list to be filled already. With no name match, the serialized
    /// ability stays.
    /// </summary>
    public void Awake()
    {
        foreach (var item in Player.Instance.abilities)
        {
            string name = item.GetType().FullName;
            if (string.Equals(name, abilityTypeName))
            {
                ability = item;
                break;
            }
        }
    }
}
