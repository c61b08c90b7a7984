using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// 卡片停靠面板控件
/// </summary>
public class BoardControl : UserControl
{
    /// <summary>
    /// 当前选中的卡片变更后发生
    /// </summary>
    private event EventHandler<CardEventArgs> SelectedCardChanged;

    /// <summary>
    /// 当新增卡片成功时发生
    /// </summary>
    private event EventHandler<CardEventArgs> CardAdded;

    /// <summary>
    /// 当移除卡片后发生
    /// </summary>
    private event EventHandler<CardEventArgs> CardRemoved;

    /// <summary>
    /// 卡片列表
    /// </summary>
    private List<Card> m_Cards = new List<Card>();

    /// <summary>
    /// 停靠容器列表
    /// </summary>
    private Dictionary<DockZone, DockHost> m_Hosts = new Dictionary<DockZone, DockHost>();

    /// <summary>
    /// 当前选中的卡片
    /// </summary>
    private Card m_SelectedCard;

    /// <summary>
    /// 当前是否正在处理选中变更
    /// </summary>
    private bool m_IsChangingSelection = false;

    /// <summary>
    /// 当前活动的停靠容器
    /// </summary>
    private DockHost m_ActiveHost;

    // 当前卡片所在的标签栏
    private TabStrip m_ActiveStrip;

    // 卡片排列处理
    private DragSelectionFilter m_CardArranger;
    private Navigator m_Navigator;

    /// <summary>
    /// 停靠指示列表
    /// </summary>
    private List<DropIndicator> m_DropIndicators = new List<DropIndicator>();


    /// <summary>
    /// 构造函数
    /// </summary>
    public BoardControl()
    {
        m_DropIndicators = new List<DropIndicator>();
        // 创建卡片排列处理
        CardArranger = new DragSelectionFilter(this);
        Navigator = new Navigator(this);
        // 创建停靠容器
        m_Hosts = new Dictionary<DockZone, DockHost>();
        m_Cards = new List<Card>();

        BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
        // This must run after the dictionary is created, because it fills that dictionary. It is
        // called only from the constructor, since Dictionary.Add throws on a repeated key.
        InitComponents();
    }

    /// <summary>
    /// 添加选中变更处理
    /// </summary>
    public void AddSelectionChanged(EventHandler<CardEventArgs> handler)
    {
        // The events are private, and these pairs of methods are the only way to subscribe.
        SelectedCardChanged += handler;
    }

    /// <summary>
    /// 移除选中变更处理
    /// </summary>
    public void RemoveSelectionChanged(EventHandler<CardEventArgs> handler)
    {
        SelectedCardChanged -= handler;
    }

    /// <summary>
    /// 添加新增卡片处理
    /// </summary>
    public void AddCardAdded(EventHandler<CardEventArgs> handler)
    {
        CardAdded += handler;
    }

    /// <summary>
    /// 移除新增卡片处理
    /// </summary>
    public void RemoveCardAdded(EventHandler<CardEventArgs> handler)
    {
        CardAdded -= handler;
    }

    /// <summary>
    /// 添加移除卡片处理
    /// </summary>
    public void AddCardRemoved(EventHandler<CardEventArgs> handler)
    {
        CardRemoved += handler;
    }

    /// <summary>
    /// 移除移除卡片处理
    /// </summary>
    public void RemoveCardRemoved(EventHandler<CardEventArgs> handler)
    {
        CardRemoved -= handler;
    }

    /// <summary>
    /// 当前选中的卡片
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Card SelectedCard
    {
        get { return m_SelectedCard; }
        set
        {
            // Assignments made while a change is already being handled are dropped, including
            // those from RefreshAll or from SelectedCardChanged handlers.
            if (m_IsChangingSelection)
                return;

            // The flag is raised before any other work, so nested assignments made during the
            // refresh or the event are ignored.
            m_IsChangingSelection = true;
            // The value must not be null, because its Strip is read straight after.
            m_SelectedCard = value;
            // 设置当前卡片所在的标签栏
            ActiveStrip = m_SelectedCard.Strip;
            // 设置活动容器
            ActiveHost = ActiveStrip.GetHost();

            // 刷新所有停靠容器
            foreach (DockHost host in m_Hosts.Values)
            {
                host.RefreshAll();
            }

            // 触发当前卡片选择
            if (null != this.SelectedCardChanged)
            {
                // Handlers run while the guard is still set, so a handler that assigns
                // SelectedCard has no effect.
                SelectedCardChanged(this, new CardEventArgs(m_SelectedCard));
            }

            // Clearing the flag here lets the next outside assignment go through.
            m_IsChangingSelection = false;
        }
    }

    /// <summary>
    /// 当前活动的停靠容器
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DockHost ActiveHost
    {
        get { return m_ActiveHost; }
        internal set { m_ActiveHost = value; }
    }

    /// <summary>
    /// 当前卡片所在的标签栏
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TabStrip ActiveStrip
    {
        get
        {
            return m_ActiveStrip;
        }
        internal set
        {
            m_ActiveStrip = value;
        }
    }

    /// <summary>
    /// 中间容器的当前卡片
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Card FocusedCard
    {
        get
        {
            // InitComponents always adds the Center key, so this lookup cannot miss. Other lookups
            // by a card's Zone need one of the four zones InitComponents registers.
            return m_Hosts[DockZone.Center].FindDocument();
        }
    }

    /// <summary>
    /// 卡片排列处理
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DragSelectionFilter CardArranger
    {
        get { return m_CardArranger; }
        private set { m_CardArranger = value; }
    }

    /// <summary>
    /// 卡片导航
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Navigator Navigator
    {
        get { return m_Navigator; }
        private set { m_Navigator = value; }
    }

    /// <summary>
    /// 停靠指示列表
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<DropIndicator> DropIndicators
    {
        get { return m_DropIndicators; }
        private set { m_DropIndicators = value; }
    }


    //
    //  Summary:
    //      当前按下的鼠标按键
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public MouseButtons PressedMouseButtons { get { return Control.MouseButtons; } }


    //
    //  Summary:
    //      所有容器
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Dictionary<DockZone, DockHost> Hosts
    {
        // This returns the live dictionary, not a copy, so callers change the board's own hosts.
        get { return m_Hosts; }
    }

    /// <summary>
    /// 添加卡片
    /// </summary>
    /// <param name="card"></param>
    public void AddCard(Card card)
    { PlaceCard(card, null); }

    /// <summary>
    /// 添加卡片到指定标签栏
    /// </summary>
    /// <param name="card"></param>
    public void PlaceCard(Card card, TabStrip strip)
    {
        // Adding a card that is already on the board first removes it. It is never listed twice,
        // and listeners see a removed event before the added event.
        if (m_Cards.Contains(card))
            RemoveCard(card);

        // 原有卡片的序号
        int previousIndex = -1;

        // 查找已存在的同标识卡片
        if(m_Cards.Any(v=> !string.IsNullOrEmpty(v.CustomID) && v.CustomID == card.CustomID))
        {
            // 查找已存在的卡片
            Card replaced = m_Cards.FirstOrDefault(v => v.CustomID == card.CustomID);

            // 记录序号
            previousIndex = replaced.MemberIndex;

            // 移除该卡片
            RemoveCard(replaced);
        }

        // 设置所有者
        card.Board = this;

        // 沿用原有序号
        if (previousIndex >= 0)
            card.PreferredIndex = previousIndex;

        // 1.添加卡片
        m_Cards.Add(card);

        // 2.设置停靠位置
        if (null != strip)
            card.Zone = strip.GetZone();

        // None means no zone has been chosen. An explicit strip's alignment wins, then any zone
        // already set on the card, then the card's default.
        if(card.Zone == DockZone.None)
            card.Zone = card.DefaultZone;

        // 3.添加控件上
        DockHost host = m_Hosts[card.Zone];

        // 判断左右容器的宽度
        if (card.Zone == DockZone.Left || card.Zone == DockZone.Right)
        {
            // 左右侧
            if(host.Width < card.Width)
                host.Width = card.Width;
        }

        // 底部最少的高度
        if(card.Zone == DockZone.Bottom && host.Height < card.Height)
            host.Height = card.Height;

        // 添加到容器
        host.AddTo(card, strip);

        // 触发添加事件
        if (null != this.CardAdded)
        {
            // Listeners are told after the card is registered and hosted, but before it is
            // selected.
            CardAdded(this, new CardEventArgs(card));
        }

        // Every add selects the new card, so in a run of adds the last card added ends up
        // selected.
        card.Select();
    }

    /// <summary>
    /// 按指定位置添加卡片
    /// </summary>
    /// <param name="card"></param>
    /// <param name="strip"></param>
    public void PlaceCard(Card card, TabStrip strip, DropPosition position)
    {
        // This overload reads strip without a null check, so it needs a real strip. The card
        // always takes that strip's zone, and no CustomID replacement is done.
        if (m_Cards.Contains(card))
            RemoveCard(card);

        // 设置所有者
        card.Board = this;

        // 1.添加卡片
        m_Cards.Add(card);

        // 2.设置停靠位置
        card.Zone = strip.GetZone();

        // 3.添加控件上
        m_Hosts[strip.GetZone()].AddRelative(card, strip, position);

        // 触发添加事件
        if (null != this.CardAdded)
        {
            CardAdded(this, new CardEventArgs(card));
        }

        card.Select();
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="card"></param>
    public void RemoveCard(Card card)
    {
        // 如果当前的卡片集合里面不包含这个卡片
        if (!m_Cards.Contains(card))
            return;

        // 移除卡片
        card.Board = null;
        // The card is detached and unlisted before the host removal. Its Zone is still
        // used to find the host it sits in.
        m_Cards.Remove(card);

        // 1.从所在容器移除
        m_Hosts[card.Zone].Remove(card);


        // 触发移除事件
        if(null != this.CardRemoved)
        { this.CardRemoved(this, new CardEventArgs(card)); }
    }

    /// <summary>
    /// 指定卡片是否存在
    /// </summary>
    /// <param name="card">卡片</param>
    /// <returns></returns>
    public bool ContainsCard(Card card)
    {
        return m_Cards.Contains(card);
    }

    /// <summary>
    /// 返回中间容器的所有卡片
    /// </summary>
    /// <returns></returns>
    public List<Card> GetCards()
    {
        return m_Hosts[DockZone.Center].GetCards();
    }

    /// <summary>
    /// 初始化组件
    /// </summary>
    private void InitComponents()
    {
        // TabIndex gives the tab order Center 0, Right 1, Bottom 2, Left 3. This order is separate
        // from the order the hosts are added to Controls.
        DockHost centerHost = new DockHost(this, DockZone.Center) { TabIndex = 0 };
        m_Hosts.Add(DockZone.Center, centerHost);

        DockHost leftHost = new DockHost(this, DockZone.Left) { TabIndex = 3 };
        m_Hosts.Add(DockZone.Left, leftHost);

        DockHost rightHost = new DockHost(this, DockZone.Right) { TabIndex = 1 };
        m_Hosts.Add(DockZone.Right, rightHost);

        DockHost bottomHost = new DockHost(this, DockZone.Bottom) { TabIndex = 2 };
        m_Hosts.Add(DockZone.Bottom, bottomHost);

        // The order of Controls.Add sets the z-order of the hosts, which Windows Forms uses when
        // it lays out docked children.
        Controls.Add(centerHost);
        Controls.Add(bottomHost);
        Controls.Add(leftHost);
        Controls.Add(rightHost);
    }


    /// <summary>
    /// 开始排列指定卡片
    /// </summary>
    /// <param name="card"></param>
    public void ArrangeCard(Card card)
    {
        CardArranger.BeginDrag(card);
    }


    /// <summary>
    /// 获取当前布局
    /// </summary>
    /// <returns></returns>
    public ItemHolder BuildLayout()
    {
        // The zone entries come first, so the card loop can find each card's zone entry by its
        // zone.
        ItemHolder layout = new();

        // 添加中间容器
        layout.GetItems().Add(new PrintLayout(DockZone.Center));

        // 添加其他容器
        layout.GetItems().Add(new PrintLayout(DockZone.Left, m_Hosts[DockZone.Left].Size));
        layout.GetItems().Add(new PrintLayout(DockZone.Right, m_Hosts[DockZone.Right].Size));
        layout.GetItems().Add(new PrintLayout(DockZone.Bottom, m_Hosts[DockZone.Bottom].Size));

        // 按标签栏分组
        Dictionary<TabStrip, CardGroup> groups = [];

        // 按序号添加卡片
        foreach (Card card in m_Cards.OrderBy(v => v.Strip.GetOrder()).ThenBy(v => v.MemberIndex))
        {
            // 遍历容器
            foreach (PrintLayout zoneLayout in layout.GetItems())
            {
                // 如果它是相同的
                if (zoneLayout.GetZone() != card.Zone)
                    continue;

                // 查找分组
                CardGroup group = null;
                // Groups are keyed by the TabStrip instance, so all cards in one strip land in a
                // single group. Cards go in strip order, then MemberIndex order; for example, strip cards with
                // indexes 2 and 0 give names in the order 0, 2.
                if (groups.ContainsKey(card.Strip))
                {
                    // The group's zone is fixed by the first card seen from that strip.
                    group = groups[card.Strip];
                }
                else
                {
                    // 创建
                    group = new CardGroup();
                    // 添加
                    zoneLayout.GetGroups().Add(group);
                    // 创建引用
                    groups.Add(card.Strip, group);
                }

                // 添加卡片名称
                group.GetNames().Add(card.MemberName);

                // 记录选中的卡片
                group.SetSelectedName(card.Strip.GetSelectedTab().MemberName);
            }
        }

        // Only Left, Right and Bottom store a size. Center has none and takes the remaining space.
        return layout;
    }

    /// <summary>
    /// 还原布局
    /// </summary>
    public void ApplyLayout(ItemHolder layout, Func<string, Card> createCard)
    {
        // 遍历容器
        foreach (PrintLayout zoneLayout in layout.GetItems())
        {
            // 还原容器大小
            switch (zoneLayout.GetZone())
            {
                // Center is not resized here, because its saved entry has no size.
                case DockZone.Left:
                    m_Hosts[DockZone.Left].Size = zoneLayout.GetSize();
                    break;
                case DockZone.Right:
                    m_Hosts[DockZone.Right].Size = zoneLayout.GetSize();
                    break;
                case DockZone.Bottom:
                    m_Hosts[DockZone.Bottom].Size = zoneLayout.GetSize();
                    break;
            }

            // 遍历各个分组，加入到容器中
            foreach (CardGroup group in zoneLayout.GetGroups())
            {
                // 上一个卡片
                Card previousCard = null;

                // 选中的卡片
                Card selectedCard = null;

                // The first card created in a group goes through AddCard to the zone set just
                // before. Each later card joins the strip of the card before it, which rebuilds
                // the saved grouping.
                foreach (string name in group.GetNames())
                {
                    // 创建这个卡片
                    Card card = createCard(name);

                    // 如果成功创建
                    if (null != card)
                    {
                        // 指定停靠位置
                        card.Zone = zoneLayout.GetZone();

                        // 与上一个卡片放在同一标签栏
                        if(null == previousCard)
                        { AddCard(card); }
                        else
                        { PlaceCard(card, previousCard.Strip); }

                        // 记录上一个卡片
                        previousCard = card;
                        
                        // 记录选中的卡片
                        if(group.GetSelectedName() == name)
                            selectedCard = card;
                    }
                }

                // 选择该卡片
                if(null != selectedCard)
                {
                    // Each add selected its own card, so without this the group's last card would
                    // stay selected rather than the saved one. If createCard returned null for
                    // the saved name, the last card stays selected.
                    selectedCard.Select();
                }
            }
        }
    }
}
