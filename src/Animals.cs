/// <summary>
/// Theme knowledge ability with no members beyond its ThemeKnowledgeAbility base.
/// </summary>
public class Animals : ThemeKnowledgeAbility
{

}
