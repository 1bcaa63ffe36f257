using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The start of a stretch of text with one font; the stretch ends where the next run starts.
	/// </summary>
	internal abstract class FormattingRunBase
	{
		private IFormattedRunOwner owner;
		private int firstFormattedCharInOwner;

		protected FormattingRunBase(IFormattedRunOwner owner, int firstFormattedChar)
		{
			this.owner = owner;
			this.firstFormattedCharInOwner = firstFormattedChar;
		}

		public IFormattedRunOwner Owner
		{
			get { return this.owner; }
			internal set { this.owner = value; }
		}

		public int FirstFormattedCharInOwner
		{
			get { return this.firstFormattedCharInOwner; }
			set { this.firstFormattedCharInOwner = value; }
		}

		public virtual int FirstFormattedCharAbsolute
		{
			get { return (this.owner == null ? 0 : this.owner.StartIndex) + this.firstFormattedCharInOwner; }
			set { this.firstFormattedCharInOwner = value - (this.owner == null ? 0 : this.owner.StartIndex); }
		}

		public abstract bool HasFont { get; }

		public abstract WorkbookFontProxy GetFontInternal(Workbook workbook);

		public WorkbookFontProxy GetFontInternal()
		{
			return this.GetFontInternal(null);
		}

		// The font of the run, made (not yet in a font collection) when first asked for.
		protected WorkbookFontProxy GetFontInternal(Workbook workbook, ref WorkbookFontProxy font)
		{
			if (font == null)
				font = new WorkbookFontProxy(new WorkbookFontData(workbook), null);
			return font;
		}

		public abstract IWorkbookFont GetFont(Workbook workbook);

		// The text of the run: up to the start of the next run of the owner.
		public string UnformattedString
		{
			get
			{
				if (this.owner == null)
					return string.Empty;

				string text = this.owner.UnformattedString ?? string.Empty;
				int start = Math.Min(this.firstFormattedCharInOwner, text.Length);
				int end = text.Length;
				foreach (FormattingRunBase run in this.owner.GetFormattingRuns(null))
				{
					if (run.firstFormattedCharInOwner > this.firstFormattedCharInOwner && run.firstFormattedCharInOwner < end)
						end = Math.Min(run.firstFormattedCharInOwner, text.Length);
				}
				return text.Substring(start, Math.Max(0, end - start));
			}
		}

		// A copy of the run for another owner.
		public virtual FormattingRunBase Clone(Workbook workbook, IFormattedRunOwner newOwner)
		{
			FormattingRunBase clone = newOwner.CreateRun(this.FirstFormattedCharAbsolute);
			clone.InitializeFrom(this, workbook);
			return clone;
		}

		// Takes the font of the other run.
		internal void InitializeFrom(FormattingRunBase source, Workbook workbook)
		{
			if (source.HasFont)
				this.GetFontInternal(workbook).SetFontFormatting(source.GetFontInternal(workbook));
		}
	}
}
