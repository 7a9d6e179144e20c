/// <summary>
/// Theme knowledge ability adding nothing to ThemeKnowledgeAbility's theme field.
/// </summary>
public class Business : ThemeKnowledgeAbility
{

}
