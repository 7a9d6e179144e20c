using UnityEngine;

/// <summary>
/// Ability with one skin object per skin; only the selected one is shown.
/// </summary>
public class CustomizeAbillity : Ability
{
    public int selected;
    public GameObject[] skins;

    public void SetCustom(int index)
    {
        selected = index;
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// Shows the selected skin again.
    /// </summary>
    public void SetCustom()
    {
        SetCustom(selected);
    }
}
