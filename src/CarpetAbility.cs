/// <summary>
/// Item ability with no members of its own; its visuals follow ItemAbility levels.
/// </summary>
public class CarpetAbility : ItemAbility
{
}
