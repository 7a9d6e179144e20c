/// <summary>
/// Item ability with no members of its own; one model is shown per level.
/// </summary>
public class PictureAbility : ItemAbility
{
}
