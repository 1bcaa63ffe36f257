/*
 * Abstract base for column specs. It declares the column members that subclasses implement and
 * holds TabularField and Location itself. ColumnReferenceCaption chooses a column's caption from
 * its location, type, aggregation and captions. FromJson chooses DimensionColumnSpec,
 * MeasureColumnSpec or TabularColumnSpec from the "_type" key. ApplyColumn copies display and
 * aggregation settings from another column. The protected constructors do nothing, leaving all
 * state to subclasses.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class BaseColumnSpec: IJSONSerializable
    {
        public Field TabularField { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Defaults to null and false; subclasses may override them, and IsXmla feeds into
        /// ColumnReferenceCaption.
        /// </summary>
        public virtual FormattingSpec MetadataFormatting => null;
        public virtual bool IsXmla => false;
        /// <summary>
        /// For a Number or String column that is neither calculated nor XMLA, sits outside the rows
        /// and label sections, and has a blank UserCaption, the caption is DisplayCaption passed
        /// through GetAggregationLabel. In every other case a non-blank UserCaption wins, with
        /// DisplayCaption as the fallback. For example, an uncaptioned Number column gets the
        /// aggregation label in a section other than rows or label, but plain DisplayCaption in
        /// RowsSection.
        /// </summary>
        public string ColumnReferenceCaption
        {
            get
            {
                // Calls Equals on Location, so Location must be set before this property is read
                // or a NullReferenceException follows.
                if (!Location.Equals(VisualizationDataSpec.RowsSection) && !Location.Equals(VisualizationDataSpec.LabelSection) && !IsCalculated && !IsXmla)
                {
                    if (Type == DashboardDataType.Number || Type == DashboardDataType.String)
                    {
                        if(NativeStringUtility.IsNullOrWhiteSpace(UserCaption))
                        {
                            return DashboardModelUtils.GetAggregationLabel(DisplayCaption, Aggregation);
                        }
                    }
                }

                // Reached for rows or label columns, calculated or XMLA columns, other data types,
                // and Number or String columns that have a user caption.
                if (NativeStringUtility.IsNullOrWhiteSpace(UserCaption))
                {
                    return DisplayCaption;
                }

                return UserCaption;
            }
        }

        public abstract string Identifier { get; }
        public abstract string Name { get; }
        public abstract string Label { get; set; }
        public abstract string Description { get; }
        public abstract DashboardDataType Type { get; set; }
        public abstract DashboardDataType DisplayType { get; }
        public abstract DashboardAggregationType Aggregation { get; set; }
        public abstract DashboardDateAggregationType DateAggregation { get; set; }
        public abstract int DateFiscalYearStartMonth { get; set; }
        public abstract DashboardSortingType Sorting { get; set; }
        public abstract string SortByField { get; set; }
        public abstract Filter Filter { get; set; }
        public abstract FormattingSpec Formatting { get; set; }
        public abstract ConditionalFormattingSpec ConditionalFormatting { get; set; }
        public abstract bool IsHidden { get; set; }
        public abstract bool IsCalculated { get; set; }
        public abstract string Expression { get; set; }
        public abstract bool SortByCaption { get; set; }
        public abstract string UserCaption { get; set; }
        public abstract string DisplayCaption { get; }
        public abstract ColumnAxisSpec Axis { get; set; }

        protected BaseColumnSpec() { }

        protected BaseColumnSpec(BaseColumnSpec other) { }

        protected BaseColumnSpec(IReadOnlyDictionary<string, object> json) { }

        public static BaseColumnSpec FromJson(IReadOnlyDictionary<string, object> json)
        {
            // Same dispatch as BandBase.FromJson: a missing or unrecognized "_type" returns null,
            // and a non-string value makes the cast throw.
            string _type = json.ContainsKey("_type") ? (string)json["_type"] : null;
            if(_type == "DimensionColumnSpecType")
            {
                return new DimensionColumnSpec(json);
            }

            if(_type == "MeasureColumnSpecType")
            {
                return new MeasureColumnSpec(json);
            }

            if(_type == "TabularColumnSpecType")
            {
                return new TabularColumnSpec(json);
            }
            return null;
        }

        public abstract Dictionary<string, object> ToJson();

        /// <summary>
        /// Copies axis, aggregation, formatting, conditional formatting, filter, date aggregation,
        /// fiscal-year start month and user caption, assigning the references as they are.
        /// TabularField, Location, Type, sorting, hidden, calculated and expression settings are
        /// left untouched. A null other changes nothing.
        /// </summary>
        public virtual void ApplyColumn(BaseColumnSpec other)
        {
            if (other != null)
            {
                Axis = other.Axis;
                Aggregation = other.Aggregation;
                Formatting = other.Formatting;
                ConditionalFormatting = other.ConditionalFormatting;
                Filter = other.Filter;
                DateAggregation = other.DateAggregation;
                DateFiscalYearStartMonth = other.DateFiscalYearStartMonth;
                UserCaption = other.UserCaption;
            }
        }

        /// <summary>
        /// Wraps string.IsNullOrEmpty, so a whitespace-only string counts as non-empty here, unlike
        /// NativeStringUtility.IsNullOrWhiteSpace used in ColumnReferenceCaption.
        /// </summary>
        public static bool StringIsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
