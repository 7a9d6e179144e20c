/*
 * Ability subclass with no members of its own.
 */
using UnityEngine;

public class SubscribersAbility : Ability
{
}
