/// <summary>
/// Serializable pair of a StatAbility reference and a Bar reference.
/// </summary>
[System.Serializable]
public class StatUpgrade
{
    public StatAbility ability;
    public Bar bar;
}
