/// <summary>
/// What the mouse last did on a slider.
/// </summary>
public enum MouseState
{
    Leave,
    Enter,
    Down,
    Move,
    Up,
    Wheel,
}

/// <summary>
/// The press feedback of CircleCheckBox.
/// </summary>
public enum PressState
{
    Normal,
    Hover,
    Pressed,
}

/// <summary>
/// Whether TagFlowPanel checks many tags or one at a time.
/// </summary>
public enum SelectionKind
{
    Multiple,
    Single,
}

/// <summary>
/// A ValueSlider's new value and the mouse state that set it.
/// </summary>
public sealed class ValueChangedEventArgs : EventArgs
{
    private readonly int value;

    private readonly MouseState state;

    public ValueChangedEventArgs(int value, MouseState state)
    {
        this.value = value;
        this.state = state;
    }

    public int Value() => value;

    public MouseState State() => state;
}

/// <summary>
/// A TripleSlider's three values (left, middle and right) and the mouse state that set them.
/// </summary>
public sealed class TripleValueChangedEventArgs : EventArgs
{
    private readonly int left;

    private readonly int middle;

    private readonly int right;

    private readonly MouseState state;

    public TripleValueChangedEventArgs(int left, int middle, int right, MouseState state)
    {
        this.left = left;
        this.middle = middle;
        this.right = right;
        this.state = state;
    }

    public int LeftValue() => left;

    public int MiddleValue() => middle;

    public int RightValue() => right;

    public MouseState State() => state;
}

public sealed partial class TripleSlider
{
    /// <summary>
    /// The handles, in the order of the values array.
    /// </summary>
    private enum SliderThumb
    {
        Left = 0,
        Middle = 1,
        Right = 2,
        None = -1,
    }

    /// <summary>
    /// Mono stand-in: the constructor makes the handle before the slider has a parent, and Mono keeps
    /// that window parked. While it has one, Mono's ToolTip.SetToolTip makes the new parent's handle
    /// too (parked as well), and a panel hidden then is never moved into its own parent, so it shows
    /// empty. Dropping the early handle here lets both be made later inside their parents.
    /// </summary>
    protected override void OnParentChanged(EventArgs e)
    {
        if (this.IsHandleCreated && this.Parent != null && !this.Parent.IsHandleCreated)
            this.DestroyHandle();
        base.OnParentChanged(e);
    }
}
