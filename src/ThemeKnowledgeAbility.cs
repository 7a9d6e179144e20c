/*
 * Ability tied to one video theme; in the editor its object is renamed after the class.
 */
using UnityEngine;

public class ThemeKnowledgeAbility : Ability
{
    public VideoTheme theme;

    private void OnValidate()
    {
        name = GetType().Name;
    }
}
