using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
	/// <summary>
	/// Theme-change handler registered by the constructor: applies the new theme's colours as the
	/// constructor does, with cell styles built anew from the current palette. The provider keeps
	/// every grid it was given, disposed ones too, so those are passed over.
	/// </summary>
	private void OnThemeChanged()
	{
		if (IsDisposed)
			return;
		verticalScrollBar.BackColor = ThemeProvider.Current().GetPalette().LightText();
		horizontalScrollBar.BackColor = ThemeProvider.Current().GetPalette().LightText();
		this.ControlBackColor = ThemeProvider.Current().GetPalette().GreyHighlight();
		dataGrid.BackgroundColor = ThemeProvider.Current().GetPalette().ControlBackground();
		dataGrid.BackColor = dataGrid.BackgroundColor;
		dataGrid.GridColor = ThemeProvider.Current().GetPalette().GreySelection();
		if (dataGrid.Focused)
			ApplySelectedStyles(this, EventArgs.Empty);
		else
			ApplyNormalStyles(this, EventArgs.Empty);
		dataGrid.ColumnHeadersDefaultCellStyle = CreateCellStyle(true, true, true);
		dataGrid.RowHeadersDefaultCellStyle = dataGrid.ColumnHeadersDefaultCellStyle;
		LayoutScrollBars();
	}
}
