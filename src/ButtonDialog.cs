/*
 * A WinForms dialog base that shows one of several fixed sets of buttons in a right-docked flow
 * panel along its bottom edge, picked by Kind. The constructor creates all eight buttons, sets
 * their localized captions and collects them into a list. UpdateButtons runs when Kind changes to
 * a new value and again on load. It hides every button, shows the set for the kind in order,
 * points the form's accept and cancel buttons at them, and resizes the panel to fit, publishing
 * that width as ButtonsWidth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

public class ButtonDialog: FormBase
{
	private MessageIcon kind;

	private List<DialogButton> buttons;

	protected DialogButton okButton;

	protected DialogButton cancelButton;

	protected DialogButton closeButton;

	protected DialogButton yesButton;

	protected DialogButton noButton;

	protected DialogButton abortButton;

	protected DialogButton retryButton;

	protected DialogButton ignoreButton;

	private int buttonsWidth;

	private IContainer components;
    private Panel bottomPanel;
	private FlowLayoutPanel buttonPanel;


    public ButtonDialog()
    {
        InitializeComponent();
        ApplyLocalizedText();
        // Built after InitializeComponent, since the button fields are null before it runs. This
        // order does not set the on-screen order; the list only serves to hide all buttons and to
        // add up the widths of visible ones.
        buttons = new List<DialogButton> { abortButton, retryButton, ignoreButton, okButton, cancelButton, closeButton, yesButton, noButton };
    }

    [Description("Determines the type of the dialog window."), DefaultValue(MessageIcon.Ok)]
    public MessageIcon Kind
    {
        get
        {
            return kind;
        }
        set
        {
            // Setting the current value again skips the rebuild, which is why OnLoad calls
            // UpdateButtons itself.
            if (kind != value)
            {
                kind = value;
                UpdateButtons();
            }
        }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int ButtonsWidth
    {
        get
        {
            return buttonsWidth;
        }
        private set
        {
            buttonsWidth = value;
        }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IButtonControl DefaultButton
    {
        get
        {
            return base.AcceptButton;
        }
        private set
        {
            base.AcceptButton = value;
        }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IButtonControl EscapeButton
    {
        get
        {
            return base.CancelButton;
        }
        private set
        {
            base.CancelButton = value;
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Covers a Kind that was never changed from its initial value, whose setter therefore
        // never ran; without this, every button left visible by the designer would show.
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        foreach (DialogButton item in buttons)
        {
            // Hiding all first clears buttons left over from an earlier kind.
            item.Visible = false;
        }
        // A value matching no case leaves every button hidden, keeps the earlier accept and cancel
        // buttons, and makes the width just the panel padding.
        switch (kind)
        {
            case MessageIcon.Ok:
                ShowButton(okButton, isLast: true);
                DefaultButton = okButton;
                break;
            case MessageIcon.Close:
                ShowButton(closeButton, isLast: true);
                DefaultButton = closeButton;
                EscapeButton = closeButton;
                break;
            case MessageIcon.OkCancel:
                ShowButton(okButton, isLast: false);
                ShowButton(cancelButton, isLast: true);
                DefaultButton = okButton;
                EscapeButton = cancelButton;
                break;
            case MessageIcon.AbortRetryIgnore:
                ShowButton(abortButton, isLast: false);
                ShowButton(retryButton, isLast: false);
                ShowButton(ignoreButton, isLast: true);
                DefaultButton = abortButton;
                EscapeButton = ignoreButton;
                break;
            case MessageIcon.RetryCancel:
                ShowButton(retryButton, isLast: false);
                ShowButton(cancelButton, isLast: true);
                DefaultButton = retryButton;
                EscapeButton = cancelButton;
                break;
            case MessageIcon.YesNo:
                ShowButton(yesButton, isLast: false);
                ShowButton(noButton, isLast: true);
                DefaultButton = yesButton;
                EscapeButton = noButton;
                break;
            case MessageIcon.YesNoCancel:
                ShowButton(yesButton, isLast: false);
                ShowButton(noButton, isLast: false);
                ShowButton(cancelButton, isLast: true);
                DefaultButton = yesButton;
                EscapeButton = cancelButton;
                break;
        }
        UpdateButtonsWidth();
    }

    private void ShowButton(DialogButton button, bool isLast)
    {
        // SendToBack moves the button to the end of the panel's Controls collection, and the flow
        // panel lays controls out in that order, so buttons appear in the order ShowButton is
        // called.
        button.SendToBack();
        // Buttons other than the last get a 10 pixel right gap; the last gets none, also when an
        // earlier kind gave it one.
        button.Margin = new Padding(0, 0, isLast ? 0 : 10, 0);
        button.Visible = true;
    }

    private void UpdateButtonsWidth()
    {
        // For OkCancel: padding 10 + 10 = 20, ok 75 + 10, cancel 75 + 0, total 180. Only the right
        // margin is counted because ShowButton always sets the left one to 0.
        int width = buttonPanel.Padding.Horizontal;
        foreach (DialogButton item in buttons)
        {
            if (item.Visible)
            {
                width += item.Width + item.Margin.Right;
            }
        }
        buttonPanel.Width = width;
        ButtonsWidth = width;
    }

    internal void ApplyLocalizedText()
    {
        // Replaces the captions set in InitializeComponent; being internal, it can run again later
        // to refresh them.
        okButton.SetText(ResourceStrings.K(1220998269));
        cancelButton.SetText(ResourceStrings.K(1220998214));
        closeButton.SetText(ResourceStrings.K(1220998219));
        ignoreButton.SetText(ResourceStrings.K(1220998236));
        noButton.SetText(ResourceStrings.K(1220998305));
        abortButton.SetText(ResourceStrings.K(1220998312));
        yesButton.SetText(ResourceStrings.K(1220998333));
        retryButton.SetText(ResourceStrings.K(1220998276));
    }

    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so the null check is what keeps this from
        // throwing.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every button visible with zero margin and its own DialogResult; UpdateButtons then
    /// decides which show and sets their spacing.
    /// </summary>
    private void InitializeComponent()
    {
        this.bottomPanel = new System.Windows.Forms.Panel();
        this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.okButton = new DialogButton();
        this.cancelButton = new DialogButton();
        this.closeButton = new DialogButton();
        this.yesButton = new DialogButton();
        this.noButton = new DialogButton();
        this.abortButton = new DialogButton();
        this.retryButton = new DialogButton();
        this.ignoreButton = new DialogButton();
        this.bottomPanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // bottomPanel
        // 
        this.bottomPanel.Controls.Add(this.buttonPanel);
        this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomPanel.Location = new System.Drawing.Point(0, 357);
        this.bottomPanel.Name = ResourceStrings.K(1220998281);
        this.bottomPanel.Size = new System.Drawing.Size(767, 45);
        this.bottomPanel.TabIndex = 1;
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Controls.Add(this.closeButton);
        this.buttonPanel.Controls.Add(this.yesButton);
        this.buttonPanel.Controls.Add(this.noButton);
        this.buttonPanel.Controls.Add(this.abortButton);
        this.buttonPanel.Controls.Add(this.retryButton);
        this.buttonPanel.Controls.Add(this.ignoreButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.buttonPanel.Location = new System.Drawing.Point(104, 0);
        this.buttonPanel.Name = ResourceStrings.K(1220998297);
        this.buttonPanel.Padding = new System.Windows.Forms.Padding(10);
        this.buttonPanel.Size = new System.Drawing.Size(663, 45);
        this.buttonPanel.TabIndex = 10014;
        // 
        // okButton
        // 
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Location = new System.Drawing.Point(10, 10);
        this.okButton.Margin = new System.Windows.Forms.Padding(0);
        this.okButton.Name = ResourceStrings.K(1220998377);
        this.okButton.Padding = new System.Windows.Forms.Padding(5);
        this.okButton.Size = new System.Drawing.Size(75, 26);
        this.okButton.TabIndex = 3;
        this.okButton.SetText(ResourceStrings.K(1220998397));
        this.okButton.Style = ButtonStyle.general_primary;
        this.okButton.CornerRadius = 16;
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(85, 10);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(0);
        this.cancelButton.Name = ResourceStrings.K(1220998340);
        this.cancelButton.Padding = new System.Windows.Forms.Padding(5);
        this.cancelButton.Size = new System.Drawing.Size(75, 26);
        this.cancelButton.TabIndex = 4;
        this.cancelButton.SetText(ResourceStrings.K(1220998356));
        this.cancelButton.Style = ButtonStyle.general_primary;
        this.cancelButton.CornerRadius = 16;
        // 
        // closeButton
        // 
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Location = new System.Drawing.Point(160, 10);
        this.closeButton.Margin = new System.Windows.Forms.Padding(0);
        this.closeButton.Name = ResourceStrings.K(1220998363);
        this.closeButton.Padding = new System.Windows.Forms.Padding(5);
        this.closeButton.Size = new System.Drawing.Size(75, 26);
        this.closeButton.TabIndex = 5;
        this.closeButton.SetText(ResourceStrings.K(1220998440));
        this.closeButton.Style = ButtonStyle.general_primary;
        this.closeButton.CornerRadius = 16;
        // 
        // yesButton
        // 
        this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
        this.yesButton.Location = new System.Drawing.Point(235, 10);
        this.yesButton.Margin = new System.Windows.Forms.Padding(0);
        this.yesButton.Name = ResourceStrings.K(1220998460);
        this.yesButton.Padding = new System.Windows.Forms.Padding(5);
        this.yesButton.Size = new System.Drawing.Size(75, 26);
        this.yesButton.TabIndex = 6;
        this.yesButton.SetText(ResourceStrings.K(1220998403));
        this.yesButton.Style = ButtonStyle.general_primary;
        this.yesButton.CornerRadius = 16;
        // 
        // noButton
        // 
        this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
        this.noButton.Location = new System.Drawing.Point(310, 10);
        this.noButton.Margin = new System.Windows.Forms.Padding(0);
        this.noButton.Name = ResourceStrings.K(1220998421);
        this.noButton.Padding = new System.Windows.Forms.Padding(5);
        this.noButton.Size = new System.Drawing.Size(75, 26);
        this.noButton.TabIndex = 7;
        this.noButton.SetText(ResourceStrings.K(1220998425));
        this.noButton.Style = ButtonStyle.general_primary;
        this.noButton.CornerRadius = 16;
        // 
        // abortButton
        // 
        this.abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
        this.abortButton.Location = new System.Drawing.Point(385, 10);
        this.abortButton.Margin = new System.Windows.Forms.Padding(0);
        this.abortButton.Name = ResourceStrings.K(1220998496);
        this.abortButton.Padding = new System.Windows.Forms.Padding(5);
        this.abortButton.Size = new System.Drawing.Size(75, 26);
        this.abortButton.TabIndex = 8;
        this.abortButton.SetText(ResourceStrings.K(1220998513));
        this.abortButton.Style = ButtonStyle.general_primary;
        this.abortButton.CornerRadius = 16;
        // 
        // retryButton
        // 
        this.retryButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
        this.retryButton.Location = new System.Drawing.Point(460, 10);
        this.retryButton.Margin = new System.Windows.Forms.Padding(0);
        this.retryButton.Name = ResourceStrings.K(1220998469);
        this.retryButton.Padding = new System.Windows.Forms.Padding(5);
        this.retryButton.Size = new System.Drawing.Size(75, 26);
        this.retryButton.TabIndex = 9;
        this.retryButton.SetText(ResourceStrings.K(1220998474));
        this.retryButton.Style = ButtonStyle.general_primary;
        this.retryButton.CornerRadius = 16;
        // 
        // ignoreButton
        // 
        this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        this.ignoreButton.Location = new System.Drawing.Point(535, 10);
        this.ignoreButton.Margin = new System.Windows.Forms.Padding(0);
        this.ignoreButton.Name = ResourceStrings.K(1220998494);
        this.ignoreButton.Padding = new System.Windows.Forms.Padding(5);
        this.ignoreButton.Size = new System.Drawing.Size(75, 26);
        this.ignoreButton.TabIndex = 10;
        this.ignoreButton.SetText(ResourceStrings.K(1220998574));
        this.ignoreButton.Style = ButtonStyle.general_primary;
        this.ignoreButton.CornerRadius = 16;
        // 
        // ButtonDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(767, 402);
        this.Controls.Add(this.bottomPanel);
        this.Name = ResourceStrings.K(1220998589);
        this.Text = ResourceStrings.K(1220998589);
        this.bottomPanel.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
