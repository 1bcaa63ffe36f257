namespace Infragistics.Documents.Excel
{
	#region Using directives

	using System.Collections.Generic;


#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel.Serialization;

#endregion // Infragistics Source Cleanup Region



#endregion Using directives

	/// <summary>
	/// Allows setting formatting on a range of unformatted characters.
	/// </summary>
	public class FormattedStringFont : FormattedFontBase
	{
		#region Constructor

		internal FormattedStringFont( FormattedString formattedString, int startIndex, int length )
			: base( formattedString, startIndex, length )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region AllowDefaultValues

		/// <summary>
		/// Defaults are allowed only when the string has an owner and that owner allows them. A
		/// detached string never allows them.
		/// </summary>
		internal override bool AllowDefaultValues
		{
			get
			{
				IFormattedStringOwner owner = this.FormattedString.Owner;

				return owner != null && owner.AllowDefaultValues;
			}
		}

		#endregion // AllowDefaultValues

		#region GetFontDefaultsResolver

		internal override IWorkbookFontDefaultsResolver GetFontDefaultsResolver( Workbook workbook )
		{
			IFormattedStringOwner owner = this.FormattedString.Owner;

			if ( owner != null )
				return owner.GetFontDefaultsResolver( );

			return null;
		}

		#endregion // GetFontDefaultsResolver

		#region GetRunsInRange

		/// <summary>
		/// Collects runs from the element within the range. If none was found and the owner
		/// disallows defaults, StartingRun is reported as the last run so the caller still has one
		/// to apply.
		/// </summary>
		internal override void GetRunsInRange( Workbook workbook, List<FormattingRunBase> runs, int firstCharacterAfterFont, IWorkbookFontDefaultsResolver fontDefaultsResolver, out FormattingRunBase lastRunEnumerated )
		{
			lastRunEnumerated = null;

			FormattedString formattedString = this.FormattedString;
			FormattedStringElement formattedElement = formattedString.Element as FormattedStringElement;

			if ( formattedElement != null )
				this.GetRunsFromOwnerInRange( formattedElement, workbook, runs, firstCharacterAfterFont, fontDefaultsResolver, ref lastRunEnumerated );

			if ( null == lastRunEnumerated )
			{
				IFormattedStringOwner owner= formattedString.Owner;

				if ( null != owner )
				{
					if ( false == owner.AllowDefaultValues )
					{
						lastRunEnumerated = this.StartingRun;
					}
				}
			}
		}

		#endregion GetRunsInRange

		#region StartingRun

		/// <summary>
		/// Returns the run controlling StartIndex if one exists. Otherwise it returns a new
		/// placeholder run with the owner's default font, or null when there is no owner or no
		/// default font.
		/// </summary>
		internal override FormattingRunBase StartingRun
		{
			get
			{
				FormattedString formattedString = this.FormattedString;
				FormattedStringElement formattedElement = formattedString.Element as FormattedStringElement;

				if ( formattedElement != null && formattedElement.HasFormatting == true )
				{
					List<FormattingRunBase> runList = formattedElement.FormattingRuns;

                    // Let the default implementation determine the starting run.
                    FormattingRunBase run = this.TryGetFirstRunControllingCharacter(runList, this.StartIndex);

                    if (null != run)
                        return run;
				}

                IFormattedStringOwner owner = formattedString.Owner;
                IWorkbookFont font = owner != null
                    ? owner.GetDefaultFont()
                    : null;

                if (null != font)
                    return new CellFormattingRunPlaceholder(formattedString.Element, font);

				return null;
			}
		}

		#endregion // StartingRun

		#region Sheet

		internal override Sheet Sheet
		{
			get
			{
				FormattedString formattedString = this.FormattedString;

				if ( formattedString != null )
					return formattedString.Sheet;

				return null;
			}
		}

		#endregion // Sheet

		#region Workbook

		internal override Workbook Workbook
		{
			get
			{
				FormattedString formattedString = this.FormattedString;

				if ( formattedString != null )
					return formattedString.Workbook;

				return null;
			}
		}

		#endregion // Workbook

        #region AfterSet
        /// <summary>
        /// The key is captured before owningString.AfterSet, which can swap the element. If the key
        /// changed, the cell's row is handed the new element. The base AfterSet runs last.
        /// </summary>
        internal override void AfterSet()
        {
            FormattedString owningString = this.FormattedString;

            uint oldKey = owningString.Element.Key;
			owningString.AfterSet();

            // When setting the formatting, we don't do a complete set on the FormattedString,
            // so the WorksheetRow will not get new information about the cell. We need to find
            // out if we need to do this and make sure the row is calling UpdateFormattedStringElementOnCell.
            WorksheetCell cell = owningString.Owner as WorksheetCell;

			// Added a null check on the Row as well since part of the UpdateFormattedStringElementOnCell
			// which is called later on can mirror what is done here.
			if (cell != null && cell.Row != null)
            {
            	if ( oldKey != owningString.Element.Key )
					cell.Row.UpdateFormattedStringElementOnCell( cell.ColumnIndexInternal, owningString.Element );
            }

			base.AfterSet();
        }
        #endregion //AfterSet

        #region BeforeSet

        /// <summary>
        /// Forwarded so the owning string prepares before the font change is applied.
        /// </summary>
        internal override void BeforeSet()
        {
            this.FormattedString.BeforeSet();
        } 

        #endregion BeforeSet
        #endregion // Base Class Overrides

        #region Properties

		#region Public Properties

		#region FormattedString

		/// <summary>
		/// Gets the FormattedString that owns this font.
		/// </summary>
		public FormattedString FormattedString
		{
			get { return (FormattedString)this.FormattedItem; }
		} 

		#endregion // FormattedString 
    
		#endregion // Public Properties

		#endregion // Properties
	}
}
