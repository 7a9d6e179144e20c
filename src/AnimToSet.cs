/*
 * Pairs an Animator with a parameter name and a bool, int and float value.
 */
using UnityEngine;

internal struct AnimToSet
{
    public Animator animator;
    public string name;
    public bool boolValue;
    public int intValue;
    public float floatValue;
}
