/*
 * One tip keypad button: its caption text and its kind.
 */
using Plugin.App.Enums;

namespace Plugin.App.Models
{
    public class ButtonData
    {
        public string Content { get; set; }
        public bool IsClean { get; set; }
        public ButtonType Type { get; set; }
    }
}
