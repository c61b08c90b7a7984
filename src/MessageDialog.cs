/*
 * A modal message box built on ButtonDialog. ShowInfo, ShowWarning and ShowError build one, show
 * it, and dispose it, then return the chosen DialogResult. The constructor sets the caption, the
 * message, the button set and an icon for the kind. AdjustSize runs on load and each time MaxWidth
 * is set. Short messages sit on one line beside the icon, and longer ones wrap at MaxWidth so the
 * form grows in height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class MessageDialog : ButtonDialog
{
	private IContainer components;

	private PictureBox iconBox;

	private AutoHeightLabel messageLabel;

	private string message = string.Empty;

	private int maxWidth = 350;

	public MessageDialog()
	{
		this.InitializeComponent();
	}

	public MessageDialog(string message, string caption, MessageKind kind, MessageIcon buttons)
		: this()
	{
		Text = caption;
		this.message = message;
		this.ApplyLocalizedText();
		// Sets the inherited Kind, the button set.
		base.Kind = buttons;
		// Unknown kinds fall to default and keep the designer's icon settings.
		this.ApplyMessageKind(kind);
	}

	[Description("Determines the maximum width of the message box when it autosizes around the displayed message.")]
	[DefaultValue(350)]
	public int MaxWidth
	{
		get
		{
			return maxWidth;
		}
		set
		{
			// Resizes at once, even before the form is shown.
			maxWidth = value;
			AdjustSize();
		}
	}

	public static DialogResult ShowInfo(string message, string caption, MessageIcon buttons)
	{
		return ShowMessage(message, caption, MessageKind.Information, buttons);
	}

	public static DialogResult ShowWarning(string message, string caption, MessageIcon buttons)
	{
		return ShowMessage(message, caption, MessageKind.Warning, buttons);
	}

	public static DialogResult ShowError(string message, string caption, MessageIcon buttons = MessageIcon.Ok)
	{
		return ShowMessage(message, caption, MessageKind.Error, buttons);
	}

	private static DialogResult ShowMessage(string message, string caption, MessageKind kind, MessageIcon buttons)
	{
		DialogResult result;
		MessageDialog dialog = new MessageDialog(message, caption, kind, buttons);
		try
		{
			result = dialog.ShowDialog();
		}
		finally
		{
			// The finally block disposes the dialog even if ShowDialog throws.
			dialog.Dispose();
		}
		return result;
	}

	private void ApplyMessageKind(MessageKind kind)
	{
		switch (kind)
		{
		default:
			return;
		case MessageKind.None:
			// With no icon, the label moves left to x 10, where the icon was.
			iconBox.Visible = false;
			messageLabel.Left = 10;
			return;
		case MessageKind.Information:
			this.iconBox.Image = EmbeddedResource.GetInformationIcon();
			return;
		case MessageKind.Warning:
			this.iconBox.Image = EmbeddedResource.GetWarningIcon();
			return;
		case MessageKind.Error:
			this.iconBox.Image = EmbeddedResource.GetErrorIcon();
			return;
		}
	}

	private void AdjustSize()
	{
		int width = 260;
		int height = 150;
		base.Size = new Size(width, height);
		// The label is emptied and then refilled with AutoSize on, so its size is measured from
		// the message alone.
		this.messageLabel.Text = string.Empty;
		this.messageLabel.SetAutoSize(true);
		this.messageLabel.Text = message;
		int minWidth = Math.Max(width, ButtonsWidth + 15);
		int preferredWidth;
		Size captionSize = TextRenderer.MeasureText(Text, this.messageLabel.Font);
		// Example: a label left at 50 and 200 wide ends at 250, so 250 + 25 = 275, and any caption
		// width past 260 is added. 275 is below 350, so the form is 275 wide.
		preferredWidth = this.messageLabel.Right + 25 + Math.Max(captionSize.Width - base.Size.Width, 0);
		if (preferredWidth < maxWidth)
		{
			width = preferredWidth;
			// Centres the label on the icon vertically: 10 + 32/2 = 26 minus half the label
			// height.
			this.messageLabel.Top = this.iconBox.Top + this.iconBox.Height / 2 - this.messageLabel.Height / 2;
		}
		else
		{
			width = maxWidth;
			int baseHeight = base.Height - this.iconBox.Height;
			this.messageLabel.AutoHeight = true;
			this.messageLabel.Width = width - this.messageLabel.Left - 25;
			height = baseHeight + this.messageLabel.Height;
		}
		// The width never drops below 260 or below the button row plus 15.
		if (width < minWidth)
		{
			width = minWidth;
		}
		base.Size = new Size(width, height);
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		AdjustSize();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.iconBox = new System.Windows.Forms.PictureBox();
		this.messageLabel = new AutoHeightLabel();
		((System.ComponentModel.ISupportInitialize)this.iconBox).BeginInit();
		base.SuspendLayout();
		this.cancelButton.Location = new System.Drawing.Point(12, 13);
		this.closeButton.Location = new System.Drawing.Point(12, 13);
		this.yesButton.Location = new System.Drawing.Point(12, 13);
		this.noButton.Location = new System.Drawing.Point(12, 13);
		this.retryButton.Location = new System.Drawing.Point(452, 13);
		this.ignoreButton.Location = new System.Drawing.Point(452, 13);
		this.iconBox.Location = new System.Drawing.Point(10, 10);
		this.iconBox.Name = ResourceStrings.K(1220998543);
		this.iconBox.Size = new System.Drawing.Size(32, 32);
		this.iconBox.TabIndex = 3;
		this.iconBox.TabStop = false;
		this.messageLabel.BackColor = System.Drawing.Color.Transparent;
		this.messageLabel.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
		this.messageLabel.Location = new System.Drawing.Point(50, 9);
		this.messageLabel.Name = ResourceStrings.K(1220998557);
		this.messageLabel.Size = new System.Drawing.Size(185, 15);
		this.messageLabel.TabIndex = 4;
		this.messageLabel.Text = ResourceStrings.K(1220998627);
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(244, 111);
		base.Controls.Add(this.messageLabel);
		base.Controls.Add(this.iconBox);
		Font = new System.Drawing.Font(ResourceStrings.K(1220998097), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = ResourceStrings.K(1220998607);
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = ResourceStrings.K(1220999717);
		base.Controls.SetChildIndex(this.iconBox, 0);
		base.Controls.SetChildIndex(this.messageLabel, 0);
		((System.ComponentModel.ISupportInitialize)this.iconBox).EndInit();
		base.ResumeLayout(false);
	}
}
