/*
 * Gives the font of a stretch of formatted text, given by its start and length, where a length of
 * zero reaches to the end. Getters read the font of StartingRun and return a default when it has
 * none. Setters go through SetValue: BeforeSet runs first, then the subclass's GetRunsInRange
 * collects the runs covering the stretch, then the setter changes each run's font and AfterSet
 * notifies the formatted item. GetRunsFromOwnerInRange is the helper for collecting runs in one
 * owner; it splits runs at both ends of the stretch with EnsureRunAt. The searches here assume an
 * owner's runs are sorted by start index.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The font of a stretch of formatted text. Reading gives the font where the stretch starts;
	/// setting a value splits the runs at both ends of the stretch and sets it on each run inside.
	/// </summary>
	public abstract class FormattedFontBase : IWorkbookFont
	{
		/// <summary>
		/// The text whose runs are read and changed; AfterSet notifies it once each set is done.
		/// </summary>
		private readonly IFormattedItem _formattedItem;
		private readonly int _startIndex;
		/// <summary>
		/// Zero means the stretch reaches to the end of the text; see FirstCharacterAfterFont.
		/// </summary>
		private readonly int _length;

		internal FormattedFontBase(IFormattedItem formattedItem, int startIndex, int length)
		{
			_formattedItem = formattedItem;
			_startIndex = startIndex;
			_length = length;
		}

		#region Properties

		internal IFormattedItem FormattedItem
		{
			get { return _formattedItem; }
		}

		/// <summary>The index of the first character the font applies to.</summary>
		public int StartIndex
		{
			get { return _startIndex; }
		}

		/// <summary>
		/// When false, a run created before all existing runs starts with the font of StartingRun
		/// instead of an empty font; see EnsureRunAt.
		/// </summary>
		internal virtual bool AllowDefaultValues
		{
			get { return true; }
		}

		internal abstract FormattingRunBase StartingRun { get; }

		internal abstract Sheet Sheet { get; }

		internal abstract Workbook Workbook { get; }

		#endregion // Properties

		#region Run handling

		/// <summary>
		/// Null here; the result is passed unchanged to GetRunsInRange and from there to the
		/// helpers below.
		/// </summary>
		internal virtual IWorkbookFontDefaultsResolver GetFontDefaultsResolver(Workbook workbook)
		{
			return null;
		}

		internal abstract void GetRunsInRange(Workbook workbook, List<FormattingRunBase> runs, int firstCharacterAfterFont, IWorkbookFontDefaultsResolver fontDefaultsResolver, out FormattingRunBase lastRunEnumerated);

		internal virtual void BeforeSet()
		{
		}

		/// <summary>
		/// Called once after all runs of a set are changed; an override that leaves out the base
		/// call leaves the formatted item unnotified.
		/// </summary>
		internal virtual void AfterSet()
		{
			_formattedItem.OnFormattingChanged();
		}

		// Makes runs start at both ends of the stretch within the owner, and adds the runs inside.
		internal void GetRunsFromOwnerInRange(IFormattedRunOwner owner, Workbook workbook, List<FormattingRunBase> runs, int firstCharacterAfterFont, IWorkbookFontDefaultsResolver fontDefaultsResolver, ref FormattingRunBase lastRunEnumerated)
		{
			// Clips the stretch to the owner's text. Example: an owner at 10 with 5 characters
			// spans 10 to 15; a font at 12 with length 0 gives start 12 and end 15, so only a
			// split at 12 is made and the runs starting at 12, 13 or 14 are collected.
			int ownerStart = owner.StartIndex;
			int ownerEnd = ownerStart + (owner.UnformattedString ?? string.Empty).Length;

			int start = Math.Max(_startIndex, ownerStart);
			int end = Math.Min(firstCharacterAfterFont, ownerEnd);
			// An empty clipped range is skipped, except for an empty owner that the stretch
			// reaches, so an empty paragraph still gets a run and a font.
			if (start >= end && !(start == ownerStart && ownerStart == ownerEnd))
				return;

			this.EnsureRunAt(owner, workbook, start, fontDefaultsResolver);
			// The split at end keeps the text after the stretch in its old font, because the new
			// run copies the run it splits; it is needed only when text follows within the owner.
			if (end < ownerEnd)
				this.EnsureRunAt(owner, workbook, end, fontDefaultsResolver);

			// The runs are read again because the splits above may have inserted runs.
			foreach (FormattingRunBase run in owner.GetFormattingRuns(workbook))
			{
				int runStart = run.FirstFormattedCharAbsolute;
				if (runStart >= start && (runStart < end || (runStart == start && start == end)))
				{
					runs.Add(run);
					// Left as it was when no run is collected.
					lastRunEnumerated = run;
				}
			}
		}

		// A run starting at the index, carrying the font of the run it splits.
		private void EnsureRunAt(IFormattedRunOwner owner, Workbook workbook, int absoluteIndex, IWorkbookFontDefaultsResolver fontDefaultsResolver)
		{
			// Assumes runs are sorted by start: the scan stops at the first run past the index and
			// remembers the last run before it.
			List<FormattingRunBase> ownerRuns = owner.GetFormattingRuns(workbook);
			int insertIndex = ownerRuns.Count;
			FormattingRunBase previous = null;
			for (int i = 0; i < ownerRuns.Count; i++)
			{
				int runStart = ownerRuns[i].FirstFormattedCharAbsolute;
				// A run already starts here, so nothing is split and fonts stay as they are.
				if (runStart == absoluteIndex)
					return;
				if (runStart > absoluteIndex)
				{
					insertIndex = i;
					break;
				}
				previous = ownerRuns[i];
			}

			// CreateRun only builds the run; InsertRun below puts it into the owner's list at the
			// position found.
			FormattingRunBase run = owner.CreateRun(absoluteIndex);
			if (previous != null)
			{
				// The new run copies the font of the run whose text it takes over, so the text
				// looks the same until a value is set.
				run.InitializeFrom(previous, workbook);
			}
			else
			{
				// No run comes before the index, so the new run gets an empty font unless default
				// values are not allowed.
				FormattingRunBase starting = this.StartingRun;
				if (starting != null && starting.HasFont && !this.AllowDefaultValues)
					run.GetFontInternal(workbook).SetFontFormatting(starting.GetFont(workbook));
			}

			owner.InsertRun(insertIndex, run);
		}

		// The last run starting at or before the index.
		internal FormattingRunBase TryGetFirstRunControllingCharacter(List<FormattingRunBase> runs, int index)
		{
			// Example: runs starting at 0, 5 and 9 with index 7 give the run at 5; an index before
			// the first run, or an empty list, gives null.
			FormattingRunBase found = null;
			foreach (FormattingRunBase run in runs)
			{
				if (run.FirstFormattedCharAbsolute <= index)
					found = run;
				else
					break;
			}
			return found;
		}

		private int FirstCharacterAfterFont
		{
			// Example: start 3 and length 4 give 7; length 0 gives int.MaxValue, so the stretch
			// reaches past any text.
			get { return _length > 0 ? _startIndex + _length : int.MaxValue; }
		}

		private void SetValue(Action<IWorkbookFont> setter)
		{
			Workbook workbook = this.Workbook;
			this.BeforeSet();

			List<FormattingRunBase> runs = new List<FormattingRunBase>();
			FormattingRunBase last;
			// The collected runs already start exactly at the stretch's ends, so changing each
			// whole run changes only the stretch.
			this.GetRunsInRange(workbook, runs, this.FirstCharacterAfterFont, this.GetFontDefaultsResolver(workbook), out last);
			foreach (FormattingRunBase run in runs)
				setter(run.GetFontInternal(workbook));

			this.AfterSet();
		}

		private IWorkbookFont CurrentFont
		{
			get
			{
				FormattingRunBase run = this.StartingRun;
				// Without a run that has a font, the getters below return a default: Default,
				// null, or -1 for Height.
				if (run == null || !run.HasFont)
					return null;
				return run.GetFont(this.Workbook);
			}
		}

		#endregion // Run handling

		#region IWorkbookFont

		public ExcelDefaultableBoolean Bold
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? ExcelDefaultableBoolean.Default : font.Bold; }
			set { this.SetValue(f => f.Bold = value); }
		}

		public WorkbookColorInfo ColorInfo
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? null : font.ColorInfo; }
			set { this.SetValue(f => f.ColorInfo = value); }
		}

		public int Height
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? -1 : font.Height; }
			set { this.SetValue(f => f.Height = value); }
		}

		public ExcelDefaultableBoolean Italic
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? ExcelDefaultableBoolean.Default : font.Italic; }
			set { this.SetValue(f => f.Italic = value); }
		}

		public string Name
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? null : font.Name; }
			set { this.SetValue(f => f.Name = value); }
		}

		public ExcelDefaultableBoolean Strikeout
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? ExcelDefaultableBoolean.Default : font.Strikeout; }
			set { this.SetValue(f => f.Strikeout = value); }
		}

		public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? FontSuperscriptSubscriptStyle.Default : font.SuperscriptSubscriptStyle; }
			set { this.SetValue(f => f.SuperscriptSubscriptStyle = value); }
		}

		public FontUnderlineStyle UnderlineStyle
		{
			get { IWorkbookFont font = this.CurrentFont; return font == null ? FontUnderlineStyle.Default : font.UnderlineStyle; }
			set { this.SetValue(f => f.UnderlineStyle = value); }
		}

		public void SetFontFormatting(IWorkbookFont source)
		{
			// Copies the source's settings onto the font of every run in the stretch.
			this.SetValue(f => f.SetFontFormatting(source));
		}

		#endregion // IWorkbookFont
	}
}
