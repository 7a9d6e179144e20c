/*
 * Inspector attribute carrying a palette color, a category and line sizing. Only the category
 * comes from the constructor; the rest keep their field defaults (a red line and zero sizes).
 */
using UnityEngine;

public class ColorBackground : PropertyAttribute
{
    public enum MaterialColor
    {
        None,
        RED,
        PINK,
        PURPLE,
        DEEP_PURPLE,
        INDIGO,
        BLUE,
        LIGHT_BLUE,
        CYAN,
        TEAL,
        GREEN,
        LIGHT_GREEN,
        LIME,
        YELLOW,
        AMBER,
        ORANGE,
        DEEP_ORANGE,
        BROWN,
        GREY,
        BLUE_GREY
    };

    /// <summary>
    /// PassiveAbility tags its delay field as DebugOnly.
    /// </summary>
    public enum ColorType
    {
        None,
        DebugOnly,
        ModelDependent,
        GUI,
        Susla
    };

    public MaterialColor materialColor;
    public ColorType type;
    public Color lineColor = Color.red;
    public float spaceHeight;
    public float lineHeight;
    public float lineWidth;

    public ColorBackground(ColorType _type)
    {
        type = _type;
    }
}
