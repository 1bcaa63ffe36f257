using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The rows and columns kept in view while the rest of the worksheet scrolls.
	/// </summary>
	public class FrozenPaneSettings : PaneSettingsBase
	{
		private int _frozenColumns;
		private int _frozenRows;

		internal FrozenPaneSettings(DisplayOptions displayOptions)
			: base(displayOptions)
		{
		}

		/// <summary>The number of columns frozen at the left.</summary>
		public int FrozenColumns
		{
			get { return _frozenColumns; }
			set
			{
				if (value < 0 || (this.DisplayOptions.Worksheet != null && this.DisplayOptions.Worksheet.Columns.MaxCount <= value))
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_FrozenColumns"));
				_frozenColumns = value;
			}
		}

		/// <summary>The number of rows frozen at the top.</summary>
		public int FrozenRows
		{
			get { return _frozenRows; }
			set
			{
				if (value < 0 || (this.DisplayOptions.Worksheet != null && this.DisplayOptions.Worksheet.Rows.MaxCount <= value))
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_FrozenRows"));
				_frozenRows = value;
			}
		}

		// When the freeze is removed, the window stays split at the frozen rows and columns.
		internal bool KeepSplitIfRemoveFreeze { get; set; }

		internal override bool HasHorizontalSplit
		{
			get { return _frozenRows > 0; }
		}

		internal override bool HasVerticalSplit
		{
			get { return _frozenColumns > 0; }
		}

		protected internal override void ResetCore()
		{
			base.ResetCore();
			_frozenColumns = 0;
			_frozenRows = 0;
			this.KeepSplitIfRemoveFreeze = false;
		}

		internal override void InitializeFrom(PaneSettingsBase paneSettings)
		{
			base.InitializeFrom(paneSettings);
			FrozenPaneSettings other = (FrozenPaneSettings)paneSettings;
			_frozenColumns = other._frozenColumns;
			_frozenRows = other._frozenRows;
			this.KeepSplitIfRemoveFreeze = other.KeepSplitIfRemoveFreeze;
		}

		internal override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || _frozenColumns != 0 || _frozenRows != 0;
		}
	}
}
