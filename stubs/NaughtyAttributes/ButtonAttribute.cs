// Stand-in for NaughtyAttributes' [Button] inspector attribute: the attribute class only.
using System;

namespace NaughtyAttributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public string Text { get; }
        public ButtonAttribute(string text = null) { Text = text; }
    }
}
