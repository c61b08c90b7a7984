/*
 * Wraps a DataGridView in a UserControl and keeps the wrapper in step with it. Row and column
 * changes call LayoutScrollBars so the scroll bars are laid out again. Clicks are raised again as
 * the wrapper's own Click and DoubleClick. A design-time editor reads the private grid field
 * through reflection, lends the grid the wrapper's Site, and hands editing to the grid's own
 * property editor. RowFilter splits rows by comparing their index with the owner's drop index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

public sealed partial class GridEventBridge : UserControl, ISupportInitialize
{
	/// <summary>
	/// Passes straight to DataGridView.UpdateRowHeightInfo; with updateToEnd true, the rows after
	/// rowIndex are refreshed as well.
	/// </summary>
	public void RefreshRowHeight(int rowIndex, bool updateToEnd)
	{
		dataGrid.UpdateRowHeightInfo(rowIndex, updateToEnd);
	}

	private void OnRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
	{
		LayoutScrollBars();
	}

	private void OnRowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
	{
		LayoutScrollBars();
	}

	private void OnColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
	{
		LayoutScrollBars();
	}

	private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
	{
		LayoutScrollBars();
	}

	private void OnColumnAdded(object sender, DataGridViewColumnEventArgs e)
	{
		LayoutScrollBars();
	}

	private void OnColumnRemoved(object sender, DataGridViewColumnEventArgs e)
	{
		LayoutScrollBars();
	}

	/// <summary>
	/// The inner sender and arguments are dropped, so Click subscribers see the wrapper with
	/// EventArgs.Empty.
	/// </summary>
	private void RelayClick(object sender, EventArgs e)
	{
		OnClick(EventArgs.Empty);
	}

	private void RelayDoubleClick(object sender, EventArgs e)
	{
		OnDoubleClick(EventArgs.Empty);
	}

	[Serializable]
	private sealed class ColumnPredicates
	{
		public static Func<DataGridViewColumn, bool> VisibleFilter;

		public static Func<DataGridViewColumn, int> DisplayIndexSelector;

		public static readonly ColumnPredicates Shared = new ColumnPredicates();

		internal bool IsVisible(DataGridViewColumn column)
		{
			return column.Visible;
		}

		internal int GetDisplayIndex(DataGridViewColumn column)
		{
			return column.DisplayIndex;
		}
	}

	private sealed class ColumnCollectionEditor : UITypeEditor
	{
		/// <summary>
		/// Modal makes the designer show a button that opens a dialog, rather than a drop-down.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// GetField returns null if no field has this name, so a missing field fails here with
			// NullReferenceException.
			DataGridView grid = (DataGridView)context.Instance.GetType().GetField(ResourceStrings.K(1220997791), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(context.Instance);
			grid.Site = ((Control)context.Instance).Site;
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(grid)[ResourceStrings.K(1220997859)];
			ContextAdapter adapter = new ContextAdapter(grid, descriptor);
			// The adapter is passed as the context, so the inner editor sees the grid, not the
			// wrapper, as the instance it is editing.
			object result = ((UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor))).EditValue(adapter, provider, value);
			grid.Site = null;
			return result;
		}

		private sealed class ContextAdapter : ITypeDescriptorContext, IServiceProvider
		{
			private readonly Control control;

			private readonly PropertyDescriptor descriptor;

			public ContextAdapter(Control control, PropertyDescriptor descriptor)
			{
				this.control = control;
				this.descriptor = descriptor;
			}

			public IContainer Container
			{
				get
				{
					return control.Container;
				}
			}

			public object Instance
			{
				get
				{
					return control;
				}
			}

			/// <summary>
			/// Does nothing, so the editor raises no change notifications through this context.
			/// </summary>
			public void OnComponentChanged()
			{
			}

			/// <summary>
			/// Returning true lets every change go ahead.
			/// </summary>
			public bool OnComponentChanging()
			{
				return true;
			}

			public PropertyDescriptor PropertyDescriptor
			{
				get
				{
					return descriptor;
				}
			}

			public object GetService(Type serviceType)
			{
				// Works only while the Site set in EditValue is in place.
				return control.Site.GetService(serviceType);
			}
		}
	}

	private sealed class RowFilter
	{
		public GridEventBridge owner;

		public IList rows;

		/// <summary>
		/// This and IsPastEnd are complements: with a drop index of 3, rows 0 to 2 are within range
		/// and rows 3 and up are past the end.
		/// </summary>
		internal bool IsWithinRange(DataGridViewRow row)
		{
			return row.Index < owner.GetDropIndex();
		}

		/// <summary>
		/// Assumes rows lines up with the grid's rows index by index.
		/// </summary>
		internal object GetRowItem(DataGridViewRow row)
		{
			return rows[row.Index];
		}

		internal bool IsPastEnd(DataGridViewRow row)
		{
			return row.Index >= owner.GetDropIndex();
		}
	}
}
