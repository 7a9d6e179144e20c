using UnityEngine;

/// <summary>
/// Holds the ability shops and loads them once the balance is ready.
/// </summary>
public class ShopController : MonoBehaviour
{
    private static ShopController instance;
    public static ShopController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ShopController>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Initializes every shop below, inactive ones too.
    /// </summary>
    public void LoadShops()
    {
        foreach (AbilitiesShop shop in GetComponentsInChildren<AbilitiesShop>(true))
        {
            shop.Initialize();
        }
    }
}
