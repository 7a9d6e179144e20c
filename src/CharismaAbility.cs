/*
 * Stat ability adding nothing to StatAbility's level-based value and hooks.
 */
using UnityEngine;

public class CharismaAbility : StatAbility
{
}
