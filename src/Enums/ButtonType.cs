/*
 * Kinds of tip keypad button: digit, decimal separator and clear.
 */
namespace Plugin.App.Enums
{
    public enum ButtonType
    {
        Num,
        Separation,
        Clear
    }
}
