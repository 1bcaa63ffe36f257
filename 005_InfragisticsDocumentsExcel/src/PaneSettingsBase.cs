/*
 * Keeps the two pane positions shared by the frozen and split pane settings of a worksheet window:
 * the first column of the right pane and the first row of the bottom pane. The setters check a new
 * value against the worksheet reached through the display options. Subclasses extend reset,
 * copying and the serialize decision through the virtual members.
 */
using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The settings of the panes of a worksheet window, frozen or split.
	/// </summary>
	public abstract class PaneSettingsBase
	{
		private readonly DisplayOptions _displayOptions;
		private int _firstColumnInRightPane;
		private int _firstRowInBottomPane;

		internal PaneSettingsBase(DisplayOptions displayOptions)
		{
			_displayOptions = displayOptions;
		}

		internal DisplayOptions DisplayOptions
		{
			get { return _displayOptions; }
		}

		/// <summary>The first column shown in the right pane.</summary>
		public int FirstColumnInRightPane
		{
			get { return _firstColumnInRightPane; }
			set
			{
				// An unchanged value returns before the index check, so assigning the current
				// value never throws.
				if (_firstColumnInRightPane == value)
					return;
				Utilities.VerifyColumnIndex(_displayOptions.Worksheet, value, "value");
				_firstColumnInRightPane = value;
			}
		}

		/// <summary>The first row shown in the bottom pane.</summary>
		public int FirstRowInBottomPane
		{
			get { return _firstRowInBottomPane; }
			set
			{
				if (_firstRowInBottomPane == value)
					return;
				Utilities.VerifyRowIndex(_displayOptions.Worksheet, value, "value");
				_firstRowInBottomPane = value;
			}
		}

		/// <summary>Restores the default settings.</summary>
		public void Reset()
		{
			this.ResetCore();
		}

		/// <summary>
		/// Reset calls this; an override that skips the base call leaves both positions as they
		/// were.
		/// </summary>
		protected internal virtual void ResetCore()
		{
			_firstColumnInRightPane = 0;
			_firstRowInBottomPane = 0;
		}

		internal abstract bool HasHorizontalSplit { get; }

		internal abstract bool HasVerticalSplit { get; }

		internal virtual void InitializeFrom(PaneSettingsBase paneSettings)
		{
			// Copies the fields directly, so the setters' range checks do not run.
			_firstColumnInRightPane = paneSettings._firstColumnInRightPane;
			_firstRowInBottomPane = paneSettings._firstRowInBottomPane;
		}

		internal virtual void OnCurrentFormatChanged()
		{
		}

		internal virtual bool ShouldSerialize()
		{
			// Both positions at zero, the values ResetCore restores, means there is nothing to
			// write.
			return _firstColumnInRightPane != 0 || _firstRowInBottomPane != 0;
		}
	}
}
