namespace Infragistics.Documents.Excel
{
	using System.Collections.Generic;

	public class FormattedTextFont : FormattedFontBase
	{
		#region Constructor

		internal FormattedTextFont( FormattedText formattedString, int startIndex, int length )
			: base(formattedString, startIndex, length)
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region GetRunsInRange
		/// <summary>
		/// Walks the paragraphs in order and stops once the last run found starts at or after
		/// firstCharacterAfterFont, since later paragraphs lie beyond the range.
		/// </summary>
		internal override void GetRunsInRange( Workbook workbook, List<FormattingRunBase> runs, int firstCharacterAfterFont, IWorkbookFontDefaultsResolver fontDefaultsResolver, out FormattingRunBase lastRunEnumerated )
		{
			lastRunEnumerated = null;

			FormattedText formattedText = this.FormattedText;
			int paragraphCount = formattedText.Paragraphs.Count;

			for ( int i = 0; i < paragraphCount; i++ )
			{
				FormattedTextParagraph paragraph = formattedText.Paragraphs[i];

				this.GetRunsFromOwnerInRange( paragraph, workbook, runs, firstCharacterAfterFont, fontDefaultsResolver, ref lastRunEnumerated );

				if ( lastRunEnumerated != null &&
					firstCharacterAfterFont <= lastRunEnumerated.FirstFormattedCharAbsolute )
					break;
			}
		}
		#endregion // GetRunsInRange

		#region StartingRun
		internal override FormattingRunBase StartingRun
		{
			get
			{
				FormattedText formattedText = this.FormattedText;
				Workbook workbook = formattedText.Workbook;

				// remember the runs on previous paragraphs so if we find a run on one that meets the requirements, we can check to 
				// make sure it doesn't cross over into the next paragraph. In that case we should return the first run we found on the 
				// previous paragraph that we checked
				List<FormattingRunBase> prevParagraphRuns = null;
				// Searches from the last paragraph back, so the first hit is in the latest
				// paragraph that has a run controlling StartIndex.
				for ( int i = formattedText.Paragraphs.Count - 1; i >= 0; i-- )
				{
					FormattedTextParagraph paragraph = formattedText.Paragraphs[i];
					List<FormattingRunBase> paragraphRuns = paragraph.GetFormattingRuns(workbook);
					FormattingRunBase startingRun = this.TryGetFirstRunControllingCharacter( paragraphRuns, this.StartIndex );
					if ( startingRun != null )
					{
						// if the run ends at the end of the paragraph (not crossing over into the next para)
						if ( paragraph.StartIndex + paragraph.UnformattedString.Length <= this.StartIndex )
						{
							// then return the first run on the previous paragraph if it existed
							if ( prevParagraphRuns != null && prevParagraphRuns.Count != 0 )
								return prevParagraphRuns[0];
						}
						return startingRun;
					}
					// Kept for the next pass, which examines the preceding paragraph.
					prevParagraphRuns = paragraphRuns;
				}
				return null;
			}
		}
		#endregion // StartingRun

		#region Workbook

		internal override Workbook Workbook
		{
			get
			{
				FormattedText formattedText = this.FormattedText;

				if ( null != formattedText )
					return formattedText.Workbook;

				return null;
			}
		} 
		#endregion // Workbook

		#region Sheet
		internal override Sheet Sheet
		{
			get
			{
				FormattedText formattedText = this.FormattedText;

				if ( null != formattedText )
					return formattedText.Sheet;

				return null;
			}
		} 
		#endregion // Sheet

		#endregion // Base Class Overrides

		#region Properties

		#region Public Properties

		#region FormattedText
		/// <summary>
		/// Gets the FormattedText object being formatted.
		/// </summary>
		public FormattedText FormattedText
		{
			get { return (FormattedText)this.FormattedItem; }
		} 
		#endregion // FormattedText

		#endregion // Public Properties

		#endregion // Properties
	}
}
