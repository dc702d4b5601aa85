using System;
using UnityEngine;

// The game's own inspector attributes. They only shape how the editor draws a field, so in the
// player they carry their arguments and do nothing else.

/// <summary>Draws a button in the inspector that calls the named method.</summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class ButtonInspector : PropertyAttribute
{
    public string Name;
    public object Sprite;
    public bool SpriteAsColor;
    public string customColor;
    public object[] argomenti;
    public ButtonInspector(params object[] argomenti) { this.argomenti = argomenti; Name = argomenti.Length > 0 ? argomenti[0] as string : null; }
}

/// <summary>When an inspector button shows.</summary>
public enum ButtonVisibility { Editor }

/// <summary>Inspector field that cannot be edited.</summary>
[AttributeUsage(AttributeTargets.Field)] public class ReadOnly : PropertyAttribute { }

/// <summary>Field editable only when the named condition holds (optionally negated or compared with values).</summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class EnableIf : PropertyAttribute
{
    public string ConditionName;
    public bool Negated;
    public object[] valori;
    public EnableIf() { }
    public EnableIf(string conditionName, params object[] valori) { ConditionName = conditionName; this.valori = valori; }
}

/// <summary>Field, or inspector button of a method, usable only while the game runs.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)] public class EnableInPlayMode : PropertyAttribute { }

/// <summary>Header that can stand with other drawers on one field.</summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderStackable : PropertyAttribute { public object[] argomenti; public HeaderStackable(params object[] argomenti) { this.argomenti = argomenti; } }

/// <summary>Range slider that can stand with other drawers on one field.</summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class RangeStackable : PropertyAttribute { public object[] argomenti; public RangeStackable(params object[] argomenti) { this.argomenti = argomenti; } }

/// <summary>Space that can stand with other drawers on one field.</summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SpaceStackable : PropertyAttribute { public float altezza; public SpaceStackable() { } public SpaceStackable(float altezza) { this.altezza = altezza; } }

/// <summary>Horizontal line above the field.</summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class LineHorizontalStackable : PropertyAttribute { }

/// <summary>List drawn reorderable, optionally paginated.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class Reordable : PropertyAttribute
{
    public bool paginate;
    public int pageSize;
    public string elementNameProperty;
    public Reordable() { }
    public Reordable(string elementNameProperty) { this.elementNameProperty = elementNameProperty; }
}

/// <summary>Calls the named method when the field changes in the inspector.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class OnValueChanged : PropertyAttribute { public string callbackName; public OnValueChanged(string callbackName = null) { this.callbackName = callbackName; } }

/// <summary>Bool drawn as a toggle on the left of its label.</summary>
[AttributeUsage(AttributeTargets.Field)] public class ToggleSinistra : PropertyAttribute { }

/// <summary>Bool drawn as a button.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class ToggleBottone : PropertyAttribute { public object[] argomenti; public ToggleBottone(params object[] argomenti) { this.argomenti = argomenti; } }

/// <summary>Field drawn in the named colour.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class Colorato : PropertyAttribute { public string colore; public Colorato() { } public Colorato(string colore) { this.colore = colore; } }

/// <summary>Field drawn without its label.</summary>
[AttributeUsage(AttributeTargets.Field)] public class NoLabel : PropertyAttribute { }

/// <summary>Nested fields drawn unfolded.</summary>
[AttributeUsage(AttributeTargets.Field)] public class Unfold : PropertyAttribute { }

/// <summary>Field drawn indented.</summary>
[AttributeUsage(AttributeTargets.Field)] public class Indent : PropertyAttribute { }

/// <summary>Field drawn with its label only.</summary>
[AttributeUsage(AttributeTargets.Field)] public class Label : PropertyAttribute { }

/// <summary>Colours the inspector uses for its drawers.</summary>
public static class PixelHandles
{
    public const string ConstantLinee = "gray";
}

/// <summary>The inspector's own names, as ControllerPadella reaches its button.</summary>
public static class Inspector
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ButtonInspector : global::ButtonInspector { public ButtonInspector(params object[] argomenti) : base(argomenti) { } }
}
