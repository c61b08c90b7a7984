using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

public sealed class TagFlowPanel : System.Windows.Forms.UserControl
{
    private System.Drawing.Font tagFont = new System.Drawing.Font(ResourceStrings.K(1220997985), 10f, System.Drawing.FontStyle.Bold);

    private int scrollOffset;

    private int tagSpacing = 5;

    private int rowHeight = 25;

    private System.Drawing.Rectangle contentBounds;

    private List<Rectangle> tagBounds;

    public List<ItemAppearance> Tags;

    private int margin;

    private bool selectionAllowed;

    private bool removalShown;

    private bool interactive;

    private bool selectionShown;

    private SelectionKind selectionMode;

    private TagFlowPanel.SelectionChangedHandler selectionChanged;

    private TagFlowPanel.CheckChangedHandler checkChanged;

    private TagFlowPanel.TagRemovedHandler tagRemoved;

    private System.ComponentModel.IContainer components;

    private ScrollBar scrollBar;

    public TagFlowPanel()
    {
        this.margin = 10;
        this.selectionAllowed = true;
        this.interactive = true;
        this.selectionShown = true;
        this.selectionMode = SelectionKind.Multiple;
        this.InitializeComponent();
        this.DoubleBuffered = true;
        this.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
        this.Tags = new List<ItemAppearance>();
        this.scrollBar.AddScrolled(new EventHandler<IndexEventArgs>(this.OnScrollBarScroll));
    }

    public new int Margin()
    {
        return this.margin;
    }

    public new void Margin(int value)
    {
        this.margin = value;
    }

    public bool IsSelectionAllowed()
    {
        return this.selectionAllowed;
    }

    public void SetSelectionAllowed(bool value)
    {
        this.selectionAllowed = value;
    }

    public bool IsRemovalShown()
    {
        return this.removalShown;
    }

    public void SetRemovalShown(bool value)
    {
        this.removalShown = value;
    }

    public bool IsInteractive()
    {
        return this.interactive;
    }

    public void SetInteractive(bool value)
    {
        this.interactive = value;
    }

    public bool IsSelectionShown()
    {
        return this.selectionShown;
    }

    public void SetSelectionShown(bool value)
    {
        this.selectionShown = value;
    }

    public SelectionKind SelectionMode()
    {
        return this.selectionMode;
    }

    public void SetSelectionMode(SelectionKind value)
    {
        this.selectionMode = value;
    }

    public bool HasTags()
    {
        if (this.Tags == null)
        {
            return false;
        }

        return this.Tags.Count > 0;
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        base.OnPaint(e);

        this.contentBounds = new Rectangle(this.Margin(), this.Margin(), base.Bounds.Width - (this.Margin() + this.Margin()) - this.scrollBar.Width, base.Bounds.Height - (this.Margin() + this.Margin()));
        this.BackColor = ThemeProvider.Current().GetPalette().ControlBackground();

        if (this.Tags != null)
        {
            this.tagBounds = new List<Rectangle>();

            using (new GraphicsScope(e.Graphics))
            {
                int x = this.contentBounds.X;
                int y = this.contentBounds.Y - this.scrollBar.Value;

                foreach (ItemAppearance tag in this.Tags)
                {
                    if (tag.Visible() && !string.IsNullOrEmpty(tag.Text()))
                    {
                        int left = Math.Max(x, this.contentBounds.X);
                        int top = Math.Max(y, this.contentBounds.Y - this.scrollBar.Value);
                        SizeF size = e.Graphics.MeasureString(tag.Text(), this.tagFont);
                        size.Width = size.Width + 10f;
                        Rectangle rectangle = new Rectangle(left, top, (int)size.Width, 20);

                        if (rectangle.Width <= this.contentBounds.Width)
                        {
                            if (x + rectangle.Width + (tag.Checked() ? CheckImages.Dark().Width : 0) > this.contentBounds.Right)
                            {
                                y += this.rowHeight;
                                x = this.contentBounds.X;
                                rectangle = new Rectangle(x, y, (int)size.Width, 20);
                            }

                            Color fillColor = tag.FillColor() == Color.Empty ? ColorTranslator.FromHtml(ResourceStrings.K(1220998009)) : tag.FillColor();
                            Color textColor = tag.FillColor() == Color.Empty ? ColorTranslator.FromHtml(ResourceStrings.K(1220997967)) : ColorContrast.GetContrastTextColor(fillColor);

                            if (tag.Hovered() && this.IsInteractive())
                            {
                                fillColor = ControlPaint.Dark(fillColor, 0.05f);
                            }

                            if (tag.Checked())
                            {
                                rectangle.Width += CheckImages.Dark().Width;
                            }

                            using GraphicsPath path = RoundedPaths.Create(rectangle, 12);

                            if (rectangle.Bottom > 0 && rectangle.Top < base.Bounds.Height)
                            {
                                this.DrawTag(e.Graphics, path, fillColor, textColor, tag, new Point(rectangle.X + 5, rectangle.Y + 2), new Point(rectangle.Right - 5, rectangle.Bottom));
                            }

                            x = x + rectangle.Width + this.tagSpacing;
                            this.tagBounds.Add(rectangle);
                            tag.Bounds(rectangle);
                        }
                    }
                }
            }

            this.UpdateScrollBar();
        }
    }

    private void DrawTag(Graphics graphics, GraphicsPath path, Color fillColor, Color textColor, ItemAppearance tag, Point textLocation, Point endLocation)
    {
        graphics.CompositingQuality = CompositingQuality.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.SmoothingMode = SmoothingMode.HighQuality;

        using (SolidBrush fillBrush = new SolidBrush(fillColor))
        using (SolidBrush textBrush = new SolidBrush(textColor))
        using (Pen pen = new Pen(ThemeProvider.Current().GetPalette().BorderColor()))
        {
            if (tag.UsesGradient() && tag.SurroundColor() != Color.Empty)
            {
                using (PathGradientBrush pathGradientBrush = new PathGradientBrush(path))
                {
                    Color surroundColor = tag.SurroundColor() == Color.Empty ? ColorTranslator.FromHtml(ResourceStrings.K(1220998009)) : tag.SurroundColor();
                    pathGradientBrush.CenterColor = tag.FillColor();
                    pathGradientBrush.CenterPoint = new PointF(textLocation.X, textLocation.Y);
                    pathGradientBrush.SurroundColors = new Color[]
                    {
                        surroundColor
                    };
                    graphics.FillPath(pathGradientBrush, path);
                    graphics.DrawPath(pen, path);
                }
            }
            else
            {
                graphics.FillPath(fillBrush, path);
                graphics.DrawPath(pen, path);
            }

            if (tag.Checked())
            {
                Bitmap image = ColorTranslator.ToHtml(textColor) == ResourceStrings.K(1220997981) ? CheckImages.Dark() : CheckImages.Light();
                graphics.DrawImage(image, textLocation);
                graphics.DrawString(tag.Text(), this.tagFont, textBrush, new Point(textLocation.X + CheckImages.Dark().Width, textLocation.Y));
                return;
            }

            if (tag.Hovered() && this.IsRemovalShown())
            {
                Bitmap image = ColorTranslator.ToHtml(textColor) == ResourceStrings.K(1220997981) ? CloseIcons.Dark() : CloseIcons.Light();
                int height = endLocation.Y - textLocation.Y;
                Point point = new Point(endLocation.X - image.Width + 2, endLocation.Y - height + 2);
                tag.CloseBounds(new Rectangle(point, new Size(image.Width, image.Height)));
                graphics.DrawImage(image, point);
                graphics.DrawString(tag.Text().Substring(0, Math.Max(0, tag.Text().Length - 3)) + ResourceStrings.K(1220998049), this.tagFont, textBrush, textLocation);
                return;
            }

            graphics.DrawString(tag.Text(), this.tagFont, textBrush, textLocation);
        }
    }

    public void AddSelectionChanged(TagFlowPanel.SelectionChangedHandler handler)
    {
        this.selectionChanged += handler;
    }

    public void RemoveSelectionChanged(TagFlowPanel.SelectionChangedHandler handler)
    {
        this.selectionChanged -= handler;
    }

    public void AddCheckChanged(TagFlowPanel.CheckChangedHandler handler)
    {
        this.checkChanged += handler;
    }

    public void RemoveCheckChanged(TagFlowPanel.CheckChangedHandler handler)
    {
        this.checkChanged -= handler;
    }

    public void AddTagRemoved(TagFlowPanel.TagRemovedHandler handler)
    {
        this.tagRemoved += handler;
    }

    public void RemoveTagRemoved(TagFlowPanel.TagRemovedHandler handler)
    {
        this.tagRemoved -= handler;
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        if (this.scrollBar.IsActive())
        {
            int steps = e.Delta / 15;

            if (steps < 0)
            {
                this.scrollBar.Value += Math.Abs(steps);
            }
            else
            {
                this.scrollBar.Value -= Math.Abs(steps);
            }
        }

        base.OnMouseWheel(e);
    }

    private void UpdateScrollBar()
    {
        if (this.tagBounds == null || this.tagBounds.Count == 0)
        {
            this.scrollBar.SetActive(false);
            return;
        }

        int contentHeight = this.tagBounds.Max(rectangle => rectangle.Bottom) + this.scrollOffset;

        if (contentHeight <= this.contentBounds.Height)
        {
            this.scrollBar.SetActive(false);
            this.scrollBar.Value = 0;
            this.scrollOffset = 0;
            return;
        }

        if (contentHeight > this.contentBounds.Bottom)
        {
            this.scrollBar.SetActive(true);
            this.scrollBar.Enabled = true;
            this.scrollBar.Maximum = contentHeight;
            this.scrollBar.PageSize = this.contentBounds.Height;
        }
    }

    private void OnScrollBarScroll(object sender, IndexEventArgs e)
    {
        this.scrollOffset = this.scrollBar.Value;
        base.Invalidate();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        base.Invalidate();
        this.UpdateScrollBar();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        if (this.tagBounds == null || this.tagBounds.Count == 0)
        {
            return;
        }

        ItemAppearance hit = this.Tags.FirstOrDefault(tag => tag.Bounds().Contains(e.Location));

        if (hit != null && hit.Bounds() != Rectangle.Empty && this.IsSelectionShown())
        {
            this.Tags.ForEach(tag => tag.Hovered(tag == hit));
        }
        else
        {
            this.Tags.ForEach(tag => tag.Hovered(false));
        }

        base.Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);

        if (this.tagBounds == null || this.tagBounds.Count == 0 || !this.IsSelectionAllowed())
        {
            return;
        }

        ItemAppearance hit = this.Tags.FirstOrDefault(tag => tag.Bounds().Contains(e.Location));

        if (hit != null)
        {
            if (hit.Bounds() != Rectangle.Empty && this.IsSelectionShown())
            {
                if (this.IsRemovalShown() && hit.CloseBounds().Contains(e.Location))
                {
                    this.Tags.Remove(hit);

                    if (this.tagRemoved != null)
                    {
                        this.tagRemoved(hit);
                    }
                }
                else if (this.SelectionMode() == SelectionKind.Multiple)
                {
                    hit.Checked(!hit.Checked());

                    if (this.selectionChanged != null && hit.Checked())
                    {
                        this.selectionChanged(hit, this.Tags.Where(tag => tag.Checked()).ToList());
                    }

                    if (this.checkChanged != null)
                    {
                        this.checkChanged(hit, this.Tags.Where(tag => tag.Checked()).ToList());
                    }
                }
                else if (this.SelectionMode() == SelectionKind.Single)
                {
                    bool check = !hit.Checked();
                    this.Tags.ForEach(tag => tag.Checked(false));
                    hit.Checked(check);

                    if (this.selectionChanged != null && hit.Checked())
                    {
                        this.selectionChanged(hit, this.Tags.Where(tag => tag.Checked()).ToList());
                    }

                    if (this.checkChanged != null)
                    {
                        this.checkChanged(hit, this.Tags.Where(tag => tag.Checked()).ToList());
                    }
                }

                base.Invalidate();
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        if (disposing)
        {
            this.tagFont.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.scrollBar = new ScrollBar();
        base.SuspendLayout();

        this.scrollBar.Dock = DockStyle.Right;
        this.scrollBar.Location = new Point(223, 0);
        this.scrollBar.Name = ResourceStrings.K(1220998056);
        this.scrollBar.Size = new Size(15, 187);
        this.scrollBar.TabIndex = 0;
        this.scrollBar.Text = ResourceStrings.K(1220998075);

        base.AutoScaleDimensions = new SizeF(7f, 15f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.FromArgb(60, 63, 65);
        base.Controls.Add(this.scrollBar);
        base.Name = ResourceStrings.K(1220998033);
        base.Size = new Size(256, 178);
        base.ResumeLayout(false);
    }

    public delegate void CheckChangedHandler(ItemAppearance item, List<ItemAppearance> checkedItems);

    public delegate void TagRemovedHandler(ItemAppearance item);

    public delegate void SelectionChangedHandler(ItemAppearance item, List<ItemAppearance> checkedItems);
}
