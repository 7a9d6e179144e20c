/// <summary>
/// The themes a video can have, one per ThemeKnowledgeAbility subclass.
/// </summary>
public enum VideoTheme
{
    Animals,
    Autos,
    Beauty,
    Business,
    Fears,
    Games,
    Movies,
    Music,
    Relations,
    Science,
    Shock,
    Sport
}
