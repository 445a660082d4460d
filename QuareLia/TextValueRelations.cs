/*
 * Text-value placement choices with one member, TextBeforeValue, valued 0.
 */
namespace QuareLia;
public enum TextValueRelations
    {
        TextBeforeValue = 0
    }
