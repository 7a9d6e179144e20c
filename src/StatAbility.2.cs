using UnityEngine;

[System.Serializable]
public class StatUpgrade
{
    public StatAbility ability;
    public Bar bar;
}

/// <summary>
/// Stores one animator parameter value to be applied later.
/// </summary>
internal struct AnimToSet
{
    public Animator animator;
    public string name;
    public bool boolValue;
    public int intValue;
    public float floatValue;
}

public enum AppType { GooglePlay_iOsFree, Amazon_iOsFull }
