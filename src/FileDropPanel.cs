/*
 * Shows a rounded, dashed drop target that accepts files dragged onto it and passes on the ones
 * whose names end in a configured extension to registered handlers. Dragging over the panel sets a
 * hover flag and repaints at once, which thickens the border and swaps the centered label to the
 * active text; leaving or dropping clears the flag and repaints again. The label text is chosen
 * while painting, so the text setters take effect on the next repaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Panel that accepts dropped files
/// </summary>
// ReSharper disable once InconsistentNaming
public sealed class FileDropPanel : UserControl
{
    public delegate void FilesDroppedHandler(List<string> files);

    
    private string idleText = "drop_here";
    private string activeText = "release_to_open";
    private bool _hover;


    private IContainer components;
    /// <summary>
    /// Suffixes a dropped path must end with to be kept; an empty list lets no file through.
    /// </summary>
    private List<string> extensions = new List<string>();
    private AutoHeightLabel lbInfo;

    public FileDropPanel()
    {
        InitializeComponents();
    }


    public string IdleText()
    {
        return idleText;
    }

    public void IdleText(string value)
    {
        idleText = value;
    }

    public string ActiveText()
    {
        return activeText;
    }

    public void ActiveText(string value)
    {
        activeText = value;
    }


    public List<string> GetExtensions()
    {
        return extensions;
    }

    /// <summary>
    /// Stores the caller's list itself rather than a copy, so later edits to it change which files
    /// pass; it must not be null, because each drop calls Any on it.
    /// </summary>
    public void SetExtensions(List<string> value)
    {
        extensions = value;
    }

    /// <summary>
    /// Raised once per drop with the filtered list, even when that list is empty.
    /// </summary>
    private event FilesDroppedHandler FilesDropped;

    public void AddFilesDroppedHandler(FilesDroppedHandler handler)
    {
        FilesDropped += handler;
    }

    public void RemoveFilesDroppedHandler(FilesDroppedHandler handler)
    {
        FilesDropped -= handler;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        BackColor = ThemeProvider.Current().GetPalette().ControlBackground();
        // draw border
        using var border =
            RoundedPaths.Create(new Rectangle(2, 2, Width - 4, Height - 4), 20);
        // The border path built above is inset 2 px on every side with corner radius 20; at the
        // default 394×311 size it spans (2, 2, 390, 307).
        using (var borderPen = new Pen(ThemeProvider.Current().GetPalette().BorderColor()))
        using (var borderBrush = new SolidBrush(ThemeProvider.Current().GetPalette().BorderColor()))
        {
            using var scope = new GraphicsScope(e.Graphics);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            borderPen.DashPattern = new float[] { 5, 2 };
            // Hover doubles the pen width to 2 px, so the dashed outline reacts while a drag is
            // over the panel.
            if (_hover)
            {
                borderPen.Width = 2f;
            }

            e.Graphics.DrawPath(borderPen, border);

            lbInfo.Text = _hover ? ActiveText() : IdleText();
        }
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        base.OnDragOver(e);
        // Copy must be set on every drag-over, or the drop is refused and OnDragDrop never runs.
        e.Effect = DragDropEffects.Copy;
        _hover = true;
        Refresh();
    }

    protected override void OnDragLeave(EventArgs e)
    {
        base.OnDragLeave(e);
        _hover = false;
        Refresh();
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);

        // A drop that carries no file list yields an empty array, so handlers are still called,
        // with an empty list.
        var files = (string[])e.Data.GetData(DataFormats.FileDrop, false) ?? Array.Empty<string>();

       
        var allowed = new List<string>();

        // Matching is a case-insensitive suffix test: with ".png" configured, "A.PNG" is kept and
        // "a.png.txt" is not.
        foreach (var file in files)
        {
            // keep the files with an allowed extension
            if (GetExtensions().Any(extension => file.EndsWith(extension, StringComparison.OrdinalIgnoreCase)))
            {
                allowed.Add(file);
            }
        }

        FilesDropped?.Invoke(allowed);

        _hover = false;
        Refresh();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }


    #region Dynamically created visual components

    private void InitializeComponents()
    {
        lbInfo = new AutoHeightLabel();
        SuspendLayout();

        //
        // lbInfo
        //
        lbInfo.BackColor = Color.Transparent;
        lbInfo.Dock = DockStyle.Fill;
        lbInfo.Font = new Font("宋体", 11.25f, FontStyle.Regular, GraphicsUnit.Point);
        lbInfo.ForeColor = Color.FromArgb(0xDC, 0xDC, 0xDC);
        lbInfo.Location = new Point(0, 0);
        lbInfo.Name = "lbInfo";
        lbInfo.Size = new Size(394, 311);
        lbInfo.TabIndex = 0;
        lbInfo.Text = "lbInfo";
        lbInfo.TextAlign = ContentAlignment.MiddleCenter;
        //
        // DragDropPanel
        //
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(60, 63, 65);
        Controls.Add(lbInfo);
        Name = "DragDropPanel";
        // Without AllowDrop none of the drag handlers above would ever be called.
        AllowDrop = true;
        Size = new Size(394, 311);
        ResumeLayout(false);
    }

    #endregion
}
