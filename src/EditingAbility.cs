/*
 * Stat ability with no members beyond StatAbility's clamped value and hooks.
 */
using UnityEngine;

public class EditingAbility : StatAbility
{

}
