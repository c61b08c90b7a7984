/// <summary>The modifier key held while the wheel turns over the viewer.</summary>
public enum WheelTarget
{
    None,
    Shift,
    Alt,
    Control,
}

/// <summary>What a wheel turn does in the viewer.</summary>
public enum WheelAction
{
    NoAction,
    Zoom,
    Pan,
    PanLeftRight,
    PanMore,
}
