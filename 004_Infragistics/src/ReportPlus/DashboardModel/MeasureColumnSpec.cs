/*
 * Describes a numeric report column backed by either an XMLA measure or a summarization value
 * field over a tabular field. Most overridden properties forward to the measure first and the
 * summarization field second, while Identifier and Sorting check the summarization field first.
 * The two-argument and three-argument constructors each set one backer, leaving the other null so
 * that forwarding picks it. The copy constructor passes both backers through CloneUtils but
 * assigns Axis directly, and JSON loading and ToJson handle the Axis, SummarizationField and
 * XmlaMeasure keys. Date aggregation, fiscal start month, Type, SortByField and SortByCaption
 * return fixed values, and their setters do nothing.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    #region XmlaColumnSpec

    /// <summary>
    /// Defines the details of a column sourced from an XMLA Measure.
    /// </summary>
    public class MeasureColumnSpec : BaseColumnSpec
    {
        
        #region Properties

        #region Public

        /// <summary>
        /// Null means no axis was assigned; the Axis getter then returns a new default
        /// ColumnAxisSpec on every read, so changes made to that returned object are not kept.
        /// </summary>
        private ColumnAxisSpec _axis;

        public SummarizationValueField SummarizationField { get; set; }

        public XmlaMeasure XmlaMeasure { get; set; }

        #endregion // Public
        #endregion // Properties
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureColumnSpec"/> class.
        /// </summary>
        public MeasureColumnSpec()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureColumnSpec"/>
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="MeasureColumnSpec" /> to copy.</param>
        public MeasureColumnSpec(MeasureColumnSpec other)
            : base(other)
        {
            // Reads through the Axis getter, so a source with no axis gives this copy a new
            // default ColumnAxisSpec, and a source with an axis shares that same instance with the
            // copy.
            this.Axis = other.Axis;
            this.SummarizationField = (SummarizationValueField)CloneUtils.CloneObject(other.SummarizationField);
            this.XmlaMeasure = (XmlaMeasure)CloneUtils.CloneObject(other.XmlaMeasure);
            // Copies Location from the source after the base constructor has run.
            CopyAdditionalProperties(other);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureColumnSpec"/> class.
        /// </summary>
        /// <param name="json">The json.</param>
        public MeasureColumnSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // Each of the three keys is optional; a missing key leaves its property null, and a
            // missing Axis makes the getter fall back to a default axis.
            if (JsonUtility.ContainsKey(json, "Axis"))
            {
                // Axis is built through the ColumnAxisSpec.FromJson factory, while the other two
                // keys use their types' JSON constructors.
                this.Axis = ColumnAxisSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["Axis"]));
            }
            if (JsonUtility.ContainsKey(json, "SummarizationField"))
            {
                this.SummarizationField = new SummarizationValueField(NativeDataLayerUtility.GetJsonObject(json["SummarizationField"]));
            }
            if (JsonUtility.ContainsKey(json, "XmlaMeasure"))
            {
                this.XmlaMeasure = new XmlaMeasure(NativeDataLayerUtility.GetJsonObject(json["XmlaMeasure"]));
            }
        }

        #endregion // Constructors
        #region Cloning

        /// <summary>
        /// Creates a new instance of the <see cref="MeasureColumnSpec"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public virtual object Clone()
        {
            return new MeasureColumnSpec(this);
        }

        #endregion // Cloning
        #region Serialization

        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this MeasureColumnSpec/</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));
            // The Axis getter never returns null, so this check always passes and an Axis entry is
            // written even when no axis was ever assigned.
            if (this.Axis != null)
            {
                JsonUtility.SaveObject(toReturn, "Axis", this.Axis.ToJson());
            }
            JsonUtility.SaveJsonObject(toReturn, "SummarizationField", this.SummarizationField);
            JsonUtility.SaveJsonObject(toReturn, "XmlaMeasure", this.XmlaMeasure);

            return toReturn;
        }

        #endregion // Serialization


        #region Measure specific constructors

        /// <summary>
        /// Construct an instance of the <see cref="MeasureColumnSpec"/>
        /// class from a <paramref name="measure"/> XMLA measure,
        /// located in the dimension indicated by the <paramref name="location"/> argument.
        /// </summary>
        /// <param name="location">The location indicates the dimension where this column is located.</param>
        /// <param name="measure">The XMLA measure object for this measure.</param>
        public MeasureColumnSpec(string location, XmlaMeasure measure)
            : this()
        {
            // XMLA path: SummarizationField stays null, so every forwarding property below reads
            // and writes the measure.
            this.Location = location;
            this.XmlaMeasure = measure;
        }

        /// <summary>
        /// Constructs an instance of the <see cref="MeasureColumnSpec"/> 
        /// class from a <paramref name="field"/> of the table,
        /// a <paramref name="valueField"/> where this field will be summarized in the report,
        /// located in the dimension indicated by the <paramref name="location"/> argument.
        /// </summary>
        /// <param name="location">Indicates where this column is located.</param>
        /// <param name="field">The field that be summarized in this column.</param>
        /// <param name="valueField">The summary information for the field.</param>
        public MeasureColumnSpec(string location, Field field, SummarizationValueField valueField)
            : this()
        {
            // Tabular path: XmlaMeasure stays null, so forwarding goes to valueField, and
            // TabularField also feeds DisplayType and the last fallback of DisplayCaption.
            this.Location = location;
            this.TabularField = field;
            this.SummarizationField = valueField;
        }

        #region private copy constructor

        /// <summary>
        /// Copies only the attributes specifically related to an <see cref="MeasureColumnSpec"/>
        /// </summary>
        /// <param name="other">MeasureColumnSpec to copy attributes from.</param>
        private void CopyAdditionalProperties(MeasureColumnSpec other)
        {
            this.Location = other.Location;
        }

        #endregion // private copy constructor

        #endregion // Xmla Measure specific constructors

        /// <summary>
        /// Measure caption first, then the summarization field name, and null when neither backer
        /// is set.
        /// </summary>
        public override string Name
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.Caption;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.FieldName;
                }

                return null;
            }
        }

        /// <summary>
        /// The getter returns the measure's DisplayCaption, but the setter writes the measure's
        /// UserCaption; for a tabular column both sides use FieldLabel.
        /// </summary>
        public override string Label
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.DisplayCaption;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.FieldLabel;
                }

                return null;
            }

            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.UserCaption = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.FieldLabel = value;
                }
            }
        }

        /// <summary>
        /// An XMLA measure's metadata description wins only when metadata exists and its
        /// description is not blank; otherwise the measure's own Description is returned.
        /// </summary>
        public override string Description 
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    if (this.XmlaMeasure.Metadata == null ||
                        CPStringUtility.IsBlank(this.XmlaMeasure.Metadata.Description))
                    {
                        return this.XmlaMeasure.Description;
                    }
                    else
                    {
                        return this.XmlaMeasure.Metadata.Description;
                    }
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.Description;
                }

                return null;
            }
        }

        /// <summary>
        /// Always Number for this column kind; assigned values are dropped.
        /// </summary>
        public override DashboardDataType Type
        {
            get
            {
                return DashboardDataType.Number;
            }
            set
            {
            }
        }

        /// <summary>
        /// Type of the field change possible due to different transformation being applied
        /// </summary>
        public override DashboardDataType DisplayType
        {
            // A tabular column reports the underlying field's type, so a measure over a date field
            // gives a date DisplayType while Type still gives Number.
            get
            {
                if (this.TabularField != null)
                {
                    return this.TabularField.FieldType;
                }

                return DashboardDataType.Number;
            }
        }

        /// <summary>
        /// Unlike Name, the summarization field is checked first, so a spec with both backers takes
        /// its Name from the measure caption but its Identifier from FieldName.
        /// </summary>
        public override string Identifier
        {
            get
            {
                if (this.SummarizationField != null)
                {
                    return this.SummarizationField.FieldName;
                }
                else if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.UniqueName;
                }

                return null;
            }
        }

        /// <summary>
        /// XMLA-only columns always report Auto, and the setter changes nothing unless a
        /// summarization field exists.
        /// </summary>
        public override DashboardAggregationType Aggregation
        {
            get
            {
                if (this.SummarizationField != null)
                {
                    return this.SummarizationField.AggregationType;
                }
                else
                {
                    return DashboardAggregationType.Auto;
                }
            }
            set
            {
                if (this.SummarizationField != null)
                {
                    this.SummarizationField.AggregationType = value;
                }
            }
        }

        public override ColumnAxisSpec Axis 
        {
            get
            {
                // Returns the stored axis when one has been assigned.
                if (_axis != null)
                    return _axis;

                // A fresh instance is created on each read with no stored axis, so two reads
                // return different objects.
                return new ColumnAxisSpec();
            }
            set
            {
                _axis = value;
            }
        }

        /// <summary>
        /// Fixed at Year; assignments are dropped.
        /// </summary>
        public override DashboardDateAggregationType DateAggregation
        {
            get
            {
                return DashboardDateAggregationType.Year;
            }
            set
            {
            }
        }

        /// <summary>
        /// Fixed at 0; assignments are dropped.
        /// </summary>
        public override int DateFiscalYearStartMonth
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Only the summarization field carries a filter; an XMLA-only column reads null and drops
        /// assignments.
        /// </summary>
        public override Filter Filter
        {
            get
            {
                if (this.SummarizationField != null)
                {
                    return this.SummarizationField.Filter;
                }

                return null;
            }
            set
            {
                if (this.SummarizationField != null)
                {
                    this.SummarizationField.Filter = value;
                }
            }
        }

        /// <summary>
        /// Getter and setter use the same order, summarization field then measure, so a value
        /// written is read back from the same backer; None is returned when neither is set.
        /// </summary>
        public override DashboardSortingType Sorting
        {
            get
            {
                if (this.SummarizationField != null)
                {
                    return this.SummarizationField.Sorting;
                }
                else if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.Sorting;
                }

                return DashboardSortingType.None;
            }
            set
            {
                if (this.SummarizationField != null)
                {
                    this.SummarizationField.Sorting = value;
                }
                else if(this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.Sorting = value;
                }
            }
        }

        /// <summary>
        /// Always null; assignments are dropped.
        /// </summary>
        public override string SortByField
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Measure first, then summarization field; with neither backer the getter gives null and
        /// the setter does nothing.
        /// </summary>
        public override FormattingSpec Formatting
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.Formatting;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.Formatting;
                }

                return null;
            }
            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.Formatting = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.Formatting = value;
                }
            }
        }

        public override FormattingSpec MetadataFormatting
        {
            get
            {
                // When a measure is present but its Metadata is null, the else-if below is skipped
                // and null is returned without consulting the summarization field.
                if (this.XmlaMeasure != null)
                {
                    if (this.XmlaMeasure.Metadata != null)
                    {
                        return this.XmlaMeasure.Metadata.Formatting;
                    }
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.MetadataFormatting;
                }

                return null;
            }
        }

        /// <summary>
        /// Same forwarding order as Formatting; a write with no backer set is lost.
        /// </summary>
        public override ConditionalFormattingSpec ConditionalFormatting
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.ConditionalFormatting;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.ConditionalFormatting;
                }

                return null;
            }
            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.ConditionalFormatting = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.ConditionalFormatting = value;
                }
            }
        }

        /// <summary>
        /// False when neither backer is set; the setter targets the same backer the getter reads.
        /// </summary>
        public override bool IsHidden
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.IsHidden;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.IsHidden;
                }

                return false;
            }
            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.IsHidden = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.IsHidden = value;
                }
            }
        }

        /// <summary>
        /// False when neither backer is set; the setter targets the same backer the getter reads.
        /// </summary>
        public override bool IsCalculated
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.IsCalculated;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.IsCalculated;
                }

                return false;
            }
            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.IsCalculated = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.IsCalculated = value;
                }
            }
        }
        
        /// <summary>
        /// Null when neither backer is set, and writes are lost in that case.
        /// </summary>
        public override string Expression
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.Expression;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.Expression;
                }

                return null;
            }
            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.Expression = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.Expression = value;
                }
            }
        }

        /// <summary>
        /// Always false; assignments are dropped.
        /// </summary>
        public override bool SortByCaption
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Stored on whichever backer is present, measure first, so it survives cloning and
        /// serialization only through that backer.
        /// </summary>
        public override string UserCaption
        {
            get
            {
                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.UserCaption;
                }
                else if (this.SummarizationField != null)
                {
                    return this.SummarizationField.UserCaption;
                }

                return null;
            }
            set
            {
                if (this.XmlaMeasure != null)
                {
                    this.XmlaMeasure.UserCaption = value;
                }
                else if (this.SummarizationField != null)
                {
                    this.SummarizationField.UserCaption = value;
                }
            }
        }

        /// <summary>
        /// Resolution order: a non-blank UserCaption, then the measure's DisplayCaption, then a
        /// non-blank FieldLabel, then the tabular field's display name. For example, a tabular
        /// column whose UserCaption is "  " and whose FieldLabel is empty falls through to
        /// GetFieldDisplayName(TabularField), and it gives null only if TabularField is also null.
        /// </summary>
        public override string DisplayCaption
        {
            get
            {
                if (this.UserCaption != null && !CPStringUtility.IsBlank(this.UserCaption))
                {
                    return this.UserCaption;
                }

                if (this.XmlaMeasure != null)
                {
                    return this.XmlaMeasure.DisplayCaption;
                }
                else if (this.SummarizationField != null && !CPStringUtility.IsBlank(this.SummarizationField.FieldLabel))
                {
                    return this.SummarizationField.FieldLabel;
                }
                else if (this.TabularField != null)
                {
                    return DashboardModelUtils.GetFieldDisplayName(this.TabularField);
                }

                return null;
            }
        }

        /// <summary>
        /// True whenever a measure is set, even when a summarization field is also present.
        /// </summary>
        public override bool IsXmla
        {
            get
            {
                return this.XmlaMeasure != null;
            }
        }
    }

    #endregion // XmlaColumnSpec
}
