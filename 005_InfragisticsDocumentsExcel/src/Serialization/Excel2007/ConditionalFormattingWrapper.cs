/*
 * Groups conditional formats by a shared set of worksheet regions. The base class holds the
 * read-only region list and flags for pivot-table and non-x14 content. Two subclasses each add a
 * condition list: one holds plain condition objects, and the other holds ConditionX14Wrapper
 * entries that carry an id per condition. Regions are set once in the constructor and can't be
 * replaced afterwards. The condition lists start empty and are filled by callers. MakeKey combines
 * a regions string with the pivot flag so that callers can tell groups apart by both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    #region ConditionalFormattingWrapper Class

    /// <summary>
    /// A locally used class for storing a Conditional Formatting and its associated regions
    /// </summary>
    internal class ConditionalFormattingWrapper : ConditionalFormattingWrapperBase
    {
        #region Constructors

        public ConditionalFormattingWrapper( ReadOnlyCollection<WorksheetRegion> regions )
            : base( regions )
        {
            Conditions = new List<Excel.ConditionalFormatting.ConditionBase>( );
        }

        #endregion Constructors

        #region Properties

        public List<Excel.ConditionalFormatting.ConditionBase> Conditions { get; private set; }

        #endregion Properties
    }

    #endregion ConditionalFormattingWrapper Class

    #region ConditionalFormattingX14Wrapper Class

    /// <summary>
    /// A locally used class for storing a Conditional Formatting and its associated regions
    /// </summary>
    internal class ConditionalFormattingX14Wrapper : ConditionalFormattingWrapperBase
    {
        #region Constructors

        public ConditionalFormattingX14Wrapper( ReadOnlyCollection<WorksheetRegion> regions )
            : base( regions )
        {
            // The list starts empty, so an x14 group with no conditions added has an empty list
            // rather than null.
            Conditions = new List<ConditionX14Wrapper>( );
        }

        #endregion Constructors

        #region Properties

        public List<ConditionX14Wrapper> Conditions { get; private set; }

        #endregion Properties
    }

    #endregion ConditionalFormattingX14Wrapper Class

    #region ConditionalFormattingWrapperBase Class

    /// <summary>
    /// A locally used class for storing a Conditional Formatting and its associated regions
    /// </summary>
    internal class ConditionalFormattingWrapperBase
    {
        #region Constructors

        public ConditionalFormattingWrapperBase( ReadOnlyCollection<WorksheetRegion> regions )
        {
            this.Regions = regions;
        }

        #endregion Constructors

        #region Properties

        public bool HasNonX14Content { get; set; }

        public bool IsPivotTable { get; set; }

        public ReadOnlyCollection<WorksheetRegion> Regions { get; private set; }        

        #endregion Properties

        #region Methods

        /// <summary>
        /// For example, MakeKey("A1:B2", true) yields "A1:B2_True", because a bool formats as True
        /// or False. Two groups with the same regions but different pivot flags therefore get
        /// distinct keys.
        /// </summary>
        public static string MakeKey( string regions, bool isPivotTable )
        {
            return String.Format( "{0}_{1}", regions, isPivotTable );
        }

        #endregion Methods
    }

    #endregion ConditionalFormattingWrapperBase Class
}
