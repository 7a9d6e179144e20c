/*
 * Passive ability whose start step only runs the base behaviour.
 */
using UnityEngine;

public class ViewsAbility : PassiveAbility
{

    public override void AbilityStart()
    {
        base.AbilityStart();
    }
}
