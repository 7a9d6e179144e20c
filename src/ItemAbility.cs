/*
 * Ability that shows one child model per level; OnValidate re-runs this in the editor.
 */
using UnityEngine;

public class ItemAbility : Ability
{
    public bool emptyAtZeroLevel;
    public Transform itemsParent;
    public GameObject[] items;

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        // With emptyAtZeroLevel set, level 0 gives index -1 and hides everything, while level 2
        // shows items[1]. Any out-of-range index hides every item.
        int index = level;
        if (emptyAtZeroLevel)
        {
            index--;
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(i == index);
        }
    }

    private void OnValidate()
    {
        UpdateLevel();
    }
}
