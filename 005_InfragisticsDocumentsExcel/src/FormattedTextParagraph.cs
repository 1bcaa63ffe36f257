/*
 * Holds one paragraph's text and its formatting runs, whose starts are offsets within the
 * paragraph, kept in ascending order. The paragraph's absolute start is worked out from the owning
 * FormattedText on each call, and CreateRun turns absolute indexes into offsets. This lets
 * FormattedFontBase split and collect runs through the IFormattedRunOwner members.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A paragraph of a <see cref="FormattedText"/>, with its runs of fonts.
	/// </summary>
	public class FormattedTextParagraph : IFormattedRunOwner
	{
		private readonly FormattedText _owner;
		private string _unformattedString;
		private readonly List<FormattingRunBase> _runs = new List<FormattingRunBase>();

		internal FormattedTextParagraph(FormattedText owner, string unformattedString)
		{
			_owner = owner;
			_unformattedString = unformattedString;
			this.Alignment = HorizontalTextAlignment.Left;
		}

		/// <summary>The alignment of the paragraph.</summary>
		public HorizontalTextAlignment Alignment { get; set; }

		/// <summary>The text of the paragraph.</summary>
		public string UnformattedString
		{
			get { return _unformattedString; }
			set
			{
				_unformattedString = value ?? string.Empty;
				// A run starting past the new end is dropped, and one starting exactly at the end
				// stays. Example: "Hello" becoming "Hi" drops a run at 3 and keeps one at 2.
				_runs.RemoveAll(r => r.FirstFormattedCharInOwner > _unformattedString.Length);
				_owner.OnUnformattedStringChanged();
			}
		}

		/// <summary>The index in the whole text where the paragraph starts.</summary>
		public int StartIndex
		{
			// Sums the lengths of earlier paragraphs plus one separator each: after "ab", the next
			// paragraph starts at 3.
			get { return _owner.GetParagraphStartIndex(this); }
		}

		internal void AddFormattingRun(FormattedTextRun run)
		{
			run.Owner = this;
			// Inserts after the runs with an equal or smaller start, so the list stays sorted and
			// equal starts keep the order they were added in.
			int index = _runs.FindIndex(r => r.FirstFormattedCharInOwner > run.FirstFormattedCharInOwner);
			if (index < 0)
				_runs.Add(run);
			else
				_runs.Insert(index, run);
		}

		internal List<FormattingRunBase> GetFormattingRuns(Workbook workbook)
		{
			// Returns the live list, not a copy; the workbook is not used.
			return _runs;
		}

		public override string ToString()
		{
			return _unformattedString;
		}

		#region IFormattedRunOwner

		void IFormattedRunOwner.AddRun(FormattingRunBase run)
		{
			this.AddFormattingRun((FormattedTextRun)run);
		}

		FormattingRunBase IFormattedRunOwner.CreateRun(int absoluteStartIndex)
		{
			// Example: absolute index 7 in a paragraph starting at 3 gives offset 4; the run is
			// not added to the list here.
			return new FormattedTextRun(this, absoluteStartIndex - this.StartIndex);
		}

		List<FormattingRunBase> IFormattedRunOwner.GetFormattingRuns(Workbook workbook)
		{
			return _runs;
		}

		void IFormattedRunOwner.InsertRun(int runIndex, FormattingRunBase run)
		{
			// No order check is made: the caller picks the index, as EnsureRunAt does from a
			// sorted scan.
			run.Owner = this;
			_runs.Insert(runIndex, run);
		}

		int IFormattedRunOwner.StartIndex
		{
			get { return this.StartIndex; }
		}

		string IFormattedRunOwner.UnformattedString
		{
			get { return _unformattedString; }
		}

		#endregion // IFormattedRunOwner
	}
}
