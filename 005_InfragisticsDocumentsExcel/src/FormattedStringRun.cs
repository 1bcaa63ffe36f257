/*
 * Represents a formatting run inside a FormattedStringElement. Its absolute start equals its start
 * within the owner, because that owner starts at 0. The font proxy is cached in a field that the
 * base GetFontInternal(workbook, ref font) fills. Equality compares the start index and that
 * cached field.
 */
using System;

namespace Infragistics.Documents.Excel
{
	internal class FormattedStringRun : FormattingRunBase, IComparable<FormattedStringRun>
	{
		public FormattedStringRun( FormattedStringElement formattedString, int firstFormattedChar )
			: base( formattedString, firstFormattedChar )
		{
		}

        WorkbookFontProxy font;
		public override WorkbookFontProxy GetFontInternal( Workbook workbook )
		{
            return this.GetFontInternal(workbook, ref this.font);
		}

		public override bool HasFont
		{
			get
			{
                // We determine if we really have a font or not by referring
                // to our cached local member.
                return this.font != null || 0 == this.FirstFormattedCharAbsolute;
			}
		}
        public override IWorkbookFont GetFont(Workbook workbook)
        {
            return this.GetFontInternal(workbook);
        }

        /// <summary>
        /// Orders runs by start index. For example, starts of 3 and 7 give -4.
        /// </summary>
        public int CompareTo(FormattedStringRun other)
        {
            return this.FirstFormattedCharInOwner - other.FirstFormattedCharInOwner;
        }

		public override int GetHashCode()
        {
			return this.GetFontInternal().GetHashCode() + this.FirstFormattedCharAbsolute;
        }

		public override bool Equals(object obj)
		{
			FormattedStringRun run = obj as FormattedStringRun;

			if (null == run)
				return false;

			if (this.FirstFormattedCharInOwner != run.FirstFormattedCharInOwner)
				return false;

            // Compares the cached proxy fields, not fonts resolved now. A run that has cached its
            // proxy is therefore unequal to one that has not.
            if (!object.Equals(this.font, run.font))
                return false;

			return true;
		}

        /// <summary>
        /// Both directions map to the owner-relative index, since a string owner starts at 0.
        /// </summary>
        public override int FirstFormattedCharAbsolute
        {
            get
            {
                return this.FirstFormattedCharInOwner;
            }
            set
            {
                this.FirstFormattedCharInOwner = value;
            }
        }
    }
}
