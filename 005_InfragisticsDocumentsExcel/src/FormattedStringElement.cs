/*
 * Keeps a string's UTF-8 text, inherited from StringElement, together with a list of formatting
 * runs that is created only when first needed. Runs enter the list through the IFormattedRunOwner
 * members, which accept only FormattedStringRun instances and report a start index of 0, so run
 * positions count from the start of this string. Equality compares the decoded text first and then
 * each run in order. The hash is the text hash plus the run count. Changing the text trims the
 * runs through Utilities.TrimFormattingRuns, and ClearFormatting unroots each run's font before
 * dropping the list.
 */
#region Using directives
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;
#endregion // Using directives

namespace Infragistics.Documents.Excel
{
    internal class FormattedStringElement : StringElement,
        IFormattedRunOwner
    {
        #region Constructors

        public FormattedStringElement()
            : this( StringElement.EmptyStringUTF8 )
        {
        }

        public FormattedStringElement( byte[] unformattedStringUTF8 )
            : base( unformattedStringUTF8 )
        {
        }

        public FormattedStringElement( string unformattedString )
            : base( unformattedString )
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Reading this creates an empty list when none exists. An empty list still counts as no
        /// formatting, so code that must not allocate checks HasFormatting or the field instead.
        /// </summary>
        public List<FormattingRunBase> FormattingRuns
        {
            get
            {
                if ( this.formattingRuns == null )
                    this.formattingRuns = new List<FormattingRunBase>();

                return this.formattingRuns;
            }
        }

        public override bool HasFormatting
        {
            get { return this.formattingRuns != null && this.formattingRuns.Count > 0; }
        }

        private List<FormattingRunBase> formattingRuns;

        #endregion Properties

        #region Methods
        /// <summary>
        /// Sends visitors to the formatted-string handler instead of the base VisitStringElement.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IStringElementVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitFormattedStringElement(this, argument);
        }
        #region Public

        #region Object

        /// <summary>
        /// Each run is cloned against the new element so its owner is the clone. The text bytes are
        /// copied, so setting the clone's text in place leaves this element unchanged.
        /// </summary>
        public override object Clone( Workbook workbook )
        {
            FormattedStringElement clonedElement = new FormattedStringElement( (byte[])this.UnformattedStringUTF8.Clone() );

			// The HasFormatting guard keeps the clone from getting an empty list through the
			// FormattingRuns getter when this element has no runs.
			if ( HasFormatting )
			{
				foreach ( FormattingRunBase run in this.FormattingRuns )
					clonedElement.FormattingRuns.Add( run.Clone( workbook, clonedElement ) );
			}

            return clonedElement;
        }

        /// <summary>
        /// The base Equals calls the HasSameData override below, so both the text and the runs are
        /// compared.
        /// </summary>
        public override bool Equals( object obj )
        {
            return base.Equals( obj );
        }

        /// <summary>
        /// Overridden to do nothing, so formatted elements are not put into the per-thread pool
        /// that StringElement.Free fills for GetOrCreate.
        /// </summary>
        internal override void Free()
        {
            // do nothing
        }

        /// <summary>
        /// Equal elements have the same text and the same run count, so their hashes match. For
        /// example, "ab" with 2 runs hashes to "ab".GetHashCode() + 2.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = this.UnformattedString.GetHashCode();

            if ( this.HasFormatting )
                hashCode += formattingRuns.Count;

            return hashCode;
        }

        public override bool HasSameData( GenericCacheElement otherElement )
        {
            if ( object.ReferenceEquals( this, otherElement ) )
                return true;

            FormattedStringElement otherFormattedStringElement = otherElement as FormattedStringElement;

            if ( otherFormattedStringElement == null )
                return false;

            if ( otherFormattedStringElement.UnformattedString != this.UnformattedString )
                return false;

            // A count of 0 is used when there is no formatting, so the comparison never creates an
            // empty list on either element.
            int thisRunCount = !this.HasFormatting 
                ? 0 : this.FormattingRuns.Count;
            
            int otherRunCount = !otherFormattedStringElement.HasFormatting 
                ? 0 : otherFormattedStringElement.FormattingRuns.Count;

            if ( thisRunCount != otherRunCount )
                return false;

            if ( thisRunCount > 0 ) // both will be the same count now
            {
                for ( int i = 0; i < thisRunCount; i++ )
                {
                    // Let the runs determine if they are equal - it handles matching
                    // fonts with and without fonts (assumes that fonts without their
                    // own font are using the default font).
                    if (false == this.FormattingRuns[i].Equals(otherFormattedStringElement.FormattingRuns[i]))
                        return false;
                }
            }

            return true;
        }

        #endregion Object

        #endregion Public

        #region Internal

        /// <summary>
        /// Before the list is discarded, each run that has a font tells that font it is no longer
        /// rooted. Setting the field to null returns the element to the unformatted state.
        /// </summary>
        internal void ClearFormatting()
        {
            if (false == this.HasFormatting)
                return;

            for (int i = 0; i < this.formattingRuns.Count; i++)
            {
                FormattingRunBase run = this.formattingRuns[i];

                if (run.HasFont)
                    run.GetFontInternal().OnUnrooted();			
            }

            this.formattingRuns = null;
        }

        #endregion Internal

        #region Protected


		/// <summary>
		/// Called when the unformatted text in a FormattedStringElement is changed.
		/// </summary>
		protected override void OnUnformattedStringChanged()
		{
			// Runs are trimmed only when some exist. An unformatted element skips this step.
			if ( this.HasFormatting )
				Utilities.TrimFormattingRuns( this );
		}

		#endregion Protected

		#region IFormattedRunOwner Members

		/// <summary>
		/// Runs of any other type are ignored without error, so every entry in the list is a
		/// FormattedStringRun.
		/// </summary>
		void IFormattedRunOwner.AddRun( FormattingRunBase run )
		{
			if ( run as FormattedStringRun == null )
				return;

			this.FormattingRuns.Add( run );
		}

		/// <summary>
		/// The new run points to this element but is not added to the list. The caller adds it
		/// through AddRun or InsertRun.
		/// </summary>
		FormattingRunBase IFormattedRunOwner.CreateRun( int absoluteStartIndex )
		{
			return new FormattedStringRun( this, absoluteStartIndex );
		}

		/// <summary>
		/// Returns the live list, creating it if it is absent. Changes the caller makes to it
		/// change this element.
		/// </summary>
		List<FormattingRunBase> IFormattedRunOwner.GetFormattingRuns(Workbook workbook)
		{
			return this.FormattingRuns;
		}

		void IFormattedRunOwner.InsertRun( int runIndex, FormattingRunBase run )
		{
			if ( run as FormattedStringRun == null )
				return;

			this.FormattingRuns.Insert( runIndex, run );
		}

		/// <summary>
		/// Zero, because run indexes in a single string are already counted from the start of that
		/// string.
		/// </summary>
		int IFormattedRunOwner.StartIndex
		{
			get { return 0; }
		}

		#endregion

		#region Private

        /// <summary>
        /// Passes the source's byte array without copying it, and carries no runs. A later
        /// same-length text set writes into that shared array.
        /// </summary>
        internal static FormattedStringElement Create(StringElement element)
        {
            return new FormattedStringElement(element.UnformattedStringUTF8);
        }

        #endregion Private

        #endregion Methods
    }
}
