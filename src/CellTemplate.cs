using System.Collections.Generic;

/// <summary>
/// The tag labels shown after a node's title, with the colour sets they are painted in
/// (Palette). Adding a label tells the subscribed views to lay the node out again.
/// </summary>
public sealed class CellTemplate
{
    public delegate void Callback();

    private readonly List<NodeLabel> labels = new List<NodeLabel>();

    private Callback? changed;

    public CellTemplate(ItemPainter? palette)
    {
        Palette = palette;
    }

    public ItemPainter? Palette { get; set; }

    public void AddCallback(Callback callback) => changed += callback;

    public void RemoveCallback(Callback callback) => changed -= callback;

    public IEnumerable<NodeLabel> GetLabels() => labels;

    /// <summary>
    /// Adds a label showing text; category names the colour set it is painted in.
    /// </summary>
    public NodeLabel AddLabel(string name, string text, string category)
    {
        var label = new NodeLabel(name, text, category);
        labels.Add(label);
        changed?.Invoke();
        return label;
    }
}

/// <summary>
/// One tag label of a CellTemplate.
/// </summary>
public sealed class NodeLabel
{
    private readonly string name;
    private readonly string text;
    private readonly string category;
    private readonly bool visible;
    private readonly bool gradient;

    public NodeLabel(string name, string text, string category, bool visible = true, bool gradient = false)
    {
        this.name = name;
        this.text = text;
        this.category = category;
        this.visible = visible;
        this.gradient = gradient;
    }

    public string GetName() => name;

    public string GetText() => text;

    public string GetCategory() => category;

    public bool IsVisible() => visible;

    public bool UsesGradient() => gradient;
}

/// <summary>
/// Named colour sets for tag labels.
/// </summary>
public sealed class ItemPainter
{
    private readonly List<ItemColorSet> sets = new List<ItemColorSet>();

    /// <summary>
    /// Adds a set: fill is the label's fill colour, text its text colour.
    /// </summary>
    public void AddColorSet(string name, Color fill, Color text) => sets.Add(new ItemColorSet(name, fill, text));

    public IEnumerable<ItemColorSet> GetColorSets() => sets;
}

/// <summary>
/// A label colour set: the fill (primary), the fill's darker edge for gradients (secondary) and
/// the text colour (tertiary).
/// </summary>
public sealed class ItemColorSet
{
    private readonly string name;
    private readonly Color fill;
    private readonly Color text;

    public ItemColorSet(string name, Color fill, Color text)
    {
        this.name = name;
        this.fill = fill;
        this.text = text;
    }

    public string GetName() => name;

    public Color GetPrimaryColor() => fill;

    public Color GetSecondaryColor() => ControlPaint.Dark(fill);

    public Color GetTertiaryColor() => text;
}
