using System.ComponentModel;

/// <summary>
/// Where a card docks on the board.
/// </summary>
public enum DockZone
{
    None,
    Center,
    Left,
    Right,
    Bottom,
}

/// <summary>
/// Where a dragged card lands against a strip: in it (Center), in a new strip before it or after
/// it.
/// </summary>
public enum DropPosition
{
    Center,
    Before,
    After,
}

/// <summary>
/// A page of the board: it sits as a tab in a TabStrip of one of the board's DockHosts.
/// </summary>
[ToolboxItem(false)]
public class Card : UserControl
{
    private DockZone zone;
    private DockZone defaultZone = DockZone.Center;
    private TabStrip strip;
    private DockHost host;
    private BoardControl board;
    private string memberName;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DockZone Zone { get => zone; set => zone = value; }

    /// <summary>The zone the card docks in when none is chosen.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DockZone DefaultZone { get => defaultZone; set => defaultZone = value; }

    /// <summary>The strip holding the card's tab; TabStrip.AddTab and RemoveTab set it.</summary>
    [Browsable(false)]
    public TabStrip Strip { get => strip; internal set => strip = value; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DockHost Host { get => host; set => host = value; }

    /// <summary>The board the card is on, null when it is off the board.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BoardControl Board { get => board; set => board = value; }

    /// <summary>The title shown on the card's tab.</summary>
    public string Title { get => title; set { title = value; strip?.Invalidate(); } }
    private string title = string.Empty;

    /// <summary>A card with the same id replaces this one when it is placed.</summary>
    public string CustomID { get; set; }

    /// <summary>The name the layout stores the card under; the control's Name unless set.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string MemberName { get => memberName ?? Name; set => memberName = value; }

    /// <summary>The card's place among the tabs of its strip.</summary>
    [Browsable(false)]
    public int MemberIndex => strip == null ? -1 : strip.GetTabsInOrder().IndexOf(this);

    /// <summary>The tab place the next AddTab puts the card at; -1 puts it last.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int PreferredIndex { get; set; } = -1;

    /// <summary>
    /// Brings the card's tab to the front of its strip and makes it the board's selected card.
    /// </summary>
    public new void Select()
    {
        strip?.SelectTab(this);
        if (board != null && board.SelectedCard != this)
            board.SelectedCard = this;
        base.Select();
    }

    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        if (board != null && strip != null && board.SelectedCard != this)
            board.SelectedCard = this;
    }
}

/// <summary>
/// Base of the side panels (folder tree, viewer settings, events).
/// </summary>
public class BaseForm : Card
{
}

/// <summary>
/// Base of the document cards in the center zone. topEdgeBar and bottomEdgeBar are two edge bars
/// the pages order under their own content.
/// </summary>
public class HolderBase : Card
{
    protected Panel topEdgeBar = new Panel { Dock = DockStyle.Top, Height = 1, Visible = false };
    protected Panel bottomEdgeBar = new Panel { Dock = DockStyle.Bottom, Height = 1, Visible = false };

    public HolderBase()
    {
        Controls.Add(topEdgeBar);
        Controls.Add(bottomEdgeBar);
    }
}

public class CardEventArgs : EventArgs
{
    private readonly Card card;

    public CardEventArgs(Card card)
    {
        this.card = card;
    }

    public Card GetCard() => card;
}
