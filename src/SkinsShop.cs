/*
 * Skin shop for one customizable ability. It loads bought flags and the selection from
 * PlayerPrefs, clones a template card for each skin, and on a pick either applies an owned skin or
 * tries to buy it first. Every pick saves the state back and refreshes the preview images and the
 * Select/Selected labels. The target ability is matched on the player by full type name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkinsShop : MonoBehaviour
{
    private static SkinsShop instance;
    public static SkinsShop Instance
    {
        get
        {
            if (instance == null)
            {
                // Searches a Canvas found in the scene, including inactive children, so a hidden
                // shop is still found.
                instance = FindObjectOfType<Canvas>().GetComponentInChildren<SkinsShop>(true);
            }
            return instance;
        }
    }

    public bool mainShop;

    [HideInInspector]
    public string customizeName;
    public CustomizeAbillity customize;

    public SkinShopItem templateSkin;

    public Image[] pushSelectedSkinImages;

    [Serializable]
    public class Skin
    {
        public string name;
        public int price;
        public bool bought;
        public Sprite sprite;
        public string description;
        public int minValue;
        public int maxValue;
    }

    public Skin[] skins;

    [HideInInspector]
    public int selectedSkin;

    private SkinShopItem[] skinsItems;

    private void OnValidate()
    {
        if (customize != null)
        {
            customizeName = customize.GetType().FullName;
        }
    }

    private void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        // This guard makes setup run only once; the card array doubles as the done flag.
        if (skinsItems == null)
        {
            if (mainShop)
            {
                if (instance != this)
                {
                    instance = this;
                }
            }

            FindCustomize();
            LoadPlayerPrefs();

            // The template becomes card 0, and clones 1..n-1 go under the same parent with the
            // same local scale.
            Transform parent = templateSkin.transform.parent;
            templateSkin.skin = skins[0];
            templateSkin.price = skins[0].price;

            skinsItems = new SkinShopItem[skins.Length];
            skinsItems[0] = templateSkin;

            for (int i = 1; i < skins.Length; i++)
            {
                skinsItems[i] = Instantiate(templateSkin);
                skinsItems[i].transform.parent = parent;
                skinsItems[i].transform.localScale = templateSkin.transform.localScale;
                skinsItems[i].skin = skins[i];
                skinsItems[i].index = i;
            }

            // Applies the loaded selection, which also writes the labels and images.
            SelectSkin(customize.selected);
        }
    }

    /// <summary>
    /// An owned skin is applied at once. An unowned one is applied only if BuyCustom succeeds;
    /// otherwise the selection stays. State is saved either way.
    /// </summary>
    public void SelectSkin(int index)
    {
        if (skins[index].bought)
        {
            selectedSkin = index;
            customize.SetCustom(selectedSkin);
        }
        else if (BuyCustom(index))
        {
            skinsItems[index].Bought = true;
            skinsItems[index].priceText.gameObject.SetActive(false);
            selectedSkin = index;
            customize.SetCustom(selectedSkin);
            SelectSkin(index);
        }

        SavePlayerPrefs();

        foreach (Image image in pushSelectedSkinImages)
        {
            if (image != null)
            {
                image.sprite = skins[selectedSkin].sprite;
            }
        }

        foreach (SkinShopItem skinItem in skinsItems)
        {
            skinItem.stateText.text = "Select";
        }

        // The selected entry is labelled Selected; after a failed purchase that is still the old one.
        skinsItems[selectedSkin].stateText.text = "Selected";
    }

    /// <summary>
    /// Buys only an unowned skin, and only when the game manager's Buy returns true. On success it
    /// marks the skin bought and records it as the ability's selection. Otherwise it calls
    /// SetCustom with no argument and returns false.
    /// </summary>
    public virtual bool BuyCustom(int index)
    {
        Skin skin = skins[index];
        if (!skin.bought && LANRIDOR.GameManager.Instance.Buy(skin.price))
        {
            skin.bought = true;
            customize.selected = index;
            return true;
        }
        customize.SetCustom();
        return false;
    }

    /// <summary>
    /// Keys embed the ability's full type name, as in Customizable_&lt;type&gt;_3_bought. Skin 0's
    /// flag is not stored because loading forces it to true.
    /// </summary>
    private void SavePlayerPrefs()
    {
        PlayerPrefs.SetInt("Customizable_" + customize.GetType() + "_selected", selectedSkin);
        for (int i = 1; i < skins.Length; i++)
        {
            PlayerPrefs.SetInt("Customizable_" + customize.GetType() + "_" + i + "_bought", skins[i].bought ? 1 : 0);
        }
    }

    private void LoadPlayerPrefs()
    {
        // Missing keys read as 0, so a first run selects skin 0.
        customize.selected = PlayerPrefs.GetInt("Customizable_" + customize.GetType() + "_selected");
        skins[0].bought = true;
        for (int i = 1; i < skins.Length; i++)
        {
            skins[i].bought = PlayerPrefs.GetInt("Customizable_" + customize.GetType() + "_" + i + "_bought") != 0;
        }
    }

    /// <summary>
    /// Replaces customize with the player's ability whose full type name equals customizeName. Null
    /// entries are skipped, and with no match the serialized reference stays.
    /// </summary>
    private void FindCustomize()
    {
        foreach (Ability item in Player.Instance.abilities)
        {
            if (item)
            {
                string name = item.GetType().FullName;
                if (string.Equals(name, customizeName))
                {
                    customize = item as CustomizeAbillity;
                    break;
                }
            }
        }
    }
}
