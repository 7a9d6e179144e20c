/// <summary>
/// Theme knowledge ability with no members beyond ThemeKnowledgeAbility's theme field.
/// </summary>
public class Shock : ThemeKnowledgeAbility
{

}
