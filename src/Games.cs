/// <summary>
/// Theme knowledge ability adding nothing to its ThemeKnowledgeAbility base.
/// </summary>
public class Games : ThemeKnowledgeAbility
{

}
