/*
 * One skin card in the shop. It shows a skin's price, name, picture and description, and passes
 * selection to its shop by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinShopItem : MonoBehaviour
{
    public Text priceText;
    public Text stateText;
    public Text skinName;
    public Text descriptionText;
    public Image skinImage;
    public Outline selectedOutline;

    /// <summary>
    /// Write-only. Bought cards hide the price and show the state label; unbought cards do the
    /// reverse.
    /// </summary>
    public bool Bought
    {
        set
        {
            priceText.gameObject.SetActive(!value);
            stateText.gameObject.SetActive(value);
        }
    }

    public int price;

    public int index;

    public SkinsShop.Skin skin;

    public SkinsShop shop;

    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        priceText.text = skin.price.ToString();
        // Entry 0 always counts as bought.
        Bought = index == 0 || skin.bought;
        skinImage.sprite = skin.sprite;
        skinName.text = skin.name;
        descriptionText.text = skin.description;
    }

    public void Select()
    {
        shop.SelectSkin(index);
    }
}
