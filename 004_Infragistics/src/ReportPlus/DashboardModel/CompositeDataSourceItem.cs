using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Represents the data source item for a composite data source.
	/// </summary>
	public class CompositeDataSourceItem : BaseDataSourceItem, IDashboardModelObject, IJSONSerializable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeDataSourceItem"/> class.
		/// </summary>
		public CompositeDataSourceItem()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeDataSourceItem"/> class from another 
		/// instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public CompositeDataSourceItem(CompositeDataSourceItem other) : base(other)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeDataSourceItem"/> class from its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public CompositeDataSourceItem(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public virtual Object Clone()
		{
			// Subclasses must override this. Otherwise cloning one of them yields a plain
			// CompositeDataSourceItem and loses the derived type.
			return new CompositeDataSourceItem(this);
		}

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public override Dictionary<string, object> ToJson()
		{
			// The base output is not reused, so each base field to be kept must be written here
			// under the key the base JSON constructor reads. "_type" holds the class name returned
			// for this instance.
			var json = new Dictionary<string, object>();

			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "Id", Id);
			JsonUtility.SaveObject(json, "Title", Title);
			JsonUtility.SaveObject(json, "Description", Description);
			JsonUtility.SaveObject(json, "Subtitle", Subtitle);
			JsonUtility.SaveObject(json, "DataSourceId", DataSourceId);
			JsonUtility.SaveBool(json, "HasTabularData", HasTabularData);
			JsonUtility.SaveBool(json, "HasAsset", HasAsset);
			JsonUtility.SaveContainer(json, "Properties", Properties);
			JsonUtility.SaveContainer(json, "Settings", Settings);
			JsonUtility.SaveContainer(json, "Parameters", Parameters);
			// ResourceItem is written as a nested JSON object, not as a plain value.
			JsonUtility.SaveJsonObject(json, "ResourceItem", ResourceItem);
			return json;
		}
	}

	/// <summary>
	/// Represents a composite data source that joins several data sets.
	/// </summary>
	public class CompositeDataSource : BaseDataSource, IDashboardModelObject, IJSONSerializable
	{
		/// <summary>
		/// Gets or sets the join expression.
		/// </summary>
		/// <value>The join expression.</value>
		public String JoinExpression
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the data set items as described in the <see cref="DataSetItem"/> class.
		/// </summary>
		/// <value>The data set items.</value>
		public List<DataSetItem> DataSetItems
		{
			get;
			set;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeDataSource"/> class.
		/// </summary>
		public CompositeDataSource()
			: base()
		{
			// DataSetItems starts empty, never null, so DataSetItemForAlias can scan it right
			// away.
			DataSetItems = new List<DataSetItem>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeDataSource"/> class from another 
		/// instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public CompositeDataSource(CompositeDataSource other) : base(other)
		{
			// Strings are immutable, so the copy may share JoinExpression with the source. Setting
			// the property on one object later does not change the other.
			JoinExpression = other.JoinExpression;
			DataSetItems = CloneListUtils.CloneList(other.DataSetItems, new List<DataSetItem>());
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeDataSource"/> class from its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public CompositeDataSource(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			JoinExpression = JsonUtility.LoadString(json, "JoinExpression");
			DataSetItems = new List<DataSetItem>();
			// A missing "DataSetItems" key gives an empty list. Stored items keep their order, and
			// DataSetItemForAlias depends on that order when aliases repeat.
			if (JsonUtility.ContainsKey(json, "DataSetItems"))
			{
				var list = NativeDataLayerUtility.GetJsonList(json, "DataSetItems");
				for (int i = 0, n = list.Count; i < n; i++)
				{
					DataSetItems.Add(new DataSetItem(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}
		}

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public virtual Object Clone()
		{
			return new CompositeDataSource(this);
		}

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();

			// As in the data source item, base fields are written here by hand. Their keys, like
			// "JoinExpression" and "DataSetItems", must match those the JSON constructors read.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "Id", Id);
			JsonUtility.SaveObject(json, "Provider", Provider);
			JsonUtility.SaveObject(json, "Description", Description);
			JsonUtility.SaveObject(json, "Subtitle", Subtitle);
			JsonUtility.SaveContainer(json, "Properties", Properties);
			JsonUtility.SaveContainer(json, "Settings", Settings);
			JsonUtility.SaveObject(json, "JoinExpression", JoinExpression);
			JsonUtility.SaveContainer(json, "DataSetItems", DataSetItems);
			return json;
		}

		/// <summary>
		/// Gets the data set item for alias.
		/// </summary>
		/// <returns>The data set item for alias.</returns>
		/// <param name="alias">Alias.</param>
		public DataSetItem DataSetItemForAlias(string alias)
		{
			// This is a linear scan with ordinal, case-sensitive string equality. If aliases
			// repeat, the first item in list order wins. A null alias matches an item whose Alias
			// is null.
			foreach(var dataSetItem in DataSetItems)
			{
				if (dataSetItem.Alias == alias) return dataSetItem;
			}
			// Returns null when no item has the alias, which includes an empty list.
			return null;
		}
	}

	/// <summary>
	/// Represents a single range for the conditional formatting.
	/// </summary>
	public class ConditionalFormattingBand : BandBase, IDashboardModelObject, IJSONSerializable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingBand"/> class.
		/// </summary>
		public ConditionalFormattingBand()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingBand"/> class from another 
		/// instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public ConditionalFormattingBand(ConditionalFormattingBand other)
			: base(other)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingBand"/> class from its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public ConditionalFormattingBand(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public virtual Object Clone()
		{
			// Subclasses must override this, since it always builds a plain
			// ConditionalFormattingBand.
			return new ConditionalFormattingBand(this);
		}

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();

			// Enum properties are stored through the dashboard enum writers, not as raw enum
			// values.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "Type", DashboardEnumSerialization.WriteBandType(Type));
			JsonUtility.SaveObject(json, "Color", DashboardEnumSerialization.WriteBandColorType(Color));
			JsonUtility.SaveOptionalDouble(json, "Value", Value);
			JsonUtility.SaveObject(json, "Shape", DashboardEnumSerialization.WriteShapeType(Shape));

			return json;
		}
	}

	/// <summary>
	/// A base class for conditional formatting definitions.
	/// </summary>
	public abstract class ConditionalFormattingDefinition : IDashboardModelObject, IJSONSerializable
	{

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public abstract Object Clone();

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingDefinition"/> class.
		/// </summary>
		protected ConditionalFormattingDefinition()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingDefinition"/> class from 
		/// another instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		protected ConditionalFormattingDefinition(ConditionalFormattingDefinition other)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingDefinition"/> class from 
		/// its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		protected ConditionalFormattingDefinition(IReadOnlyDictionary<string, object> json)
		{
		}

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public virtual Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();

			// Every rule's ToJson starts from this dictionary through base.ToJson, so each saved
			// rule carries the "_type" entry for its own class.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));

			return json;
		}
	}

	/// <summary>
	/// A class that holds the parameters that define a single conditional formatting rule.
	/// </summary>
	public class ConditionalFormattingRuleDefinition : ConditionalFormattingDefinition
	{
		/// <summary>
		/// Gets or sets the background color to use when the rule is true.
		/// </summary>
		/// <value>The background color to use when the rule is true.</value>
		public string BackgroundColor 
		{
			get;
			set; 
		}

		/// <summary>
		/// Gets or sets the foreground color to use when the rule is true.
		/// </summary>
		/// <value>The foreground color to use when the rule is true.</value>
		public string ForegroundColor 
		{
			get;
			set; 
		}

		/// <summary>
		/// Gets or sets the icon color to use when the rule is true.
		/// </summary>
		/// <value>The icon color to use when the rule is true.</value>
		public string IconColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the shape type for the icon to use when the rule is true.
		/// </summary>
		/// <value>The shape type to use when the rule is true.</value>
		public DashboardShapeType Icon
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether the font is bold when the rule is true.
		/// </summary>
		/// <value>Whether the font is bold when the rule is true.</value>
		public bool Bold
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether the font is italic when the rule is true.
		/// </summary>
		/// <value>Whether the font is italic when the rule is true.</value>
		public bool Italic
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets whether the font is strike through when the rule is true.
		/// </summary>
		/// <value>Whether the font is strike through when the rule is true.</value>
		public bool Strikethrough 
		{
			get;
			set; 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingRuleDefinition"/> class.
		/// </summary>
		public ConditionalFormattingRuleDefinition()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingRuleDefinition"/> class from 
		/// another instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public ConditionalFormattingRuleDefinition(ConditionalFormattingRuleDefinition other)
			: base(other)
		{
			// Every field copied here is a bool, an enum or an immutable string, so plain
			// assignment leaves the copy with no state shared with the source.
			BackgroundColor = other.BackgroundColor;
			ForegroundColor = other.ForegroundColor;
			IconColor = other.IconColor;
			Icon = other.Icon;
			Bold = other.Bold;
			Italic = other.Italic;
			Strikethrough = other.Strikethrough;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingRuleDefinition"/> class from 
		/// its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public ConditionalFormattingRuleDefinition(IReadOnlyDictionary<string, object> json) : base(json)
		{
			BackgroundColor = JsonUtility.LoadString(json, "BackgroundColor");
			ForegroundColor = JsonUtility.LoadString(json, "ForegroundColor");
			IconColor = JsonUtility.LoadString(json, "IconColor");
			// The icon is stored as text and mapped through ReadShapeType, which must stay paired
			// with WriteShapeType in ToJson.
			Icon = DashboardEnumDeserialization.ReadShapeType(JsonUtility.LoadString(json, "Icon"));
			Bold = JsonUtility.LoadBool(json, "Bold");
			Italic = JsonUtility.LoadBool(json, "Italic");
			Strikethrough = JsonUtility.LoadBool(json, "Strikethrough");
		}

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public override Object Clone()
		{
			return new ConditionalFormattingRuleDefinition(this);
		}

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public override Dictionary<string, object> ToJson()
		{
			// The base fields go in first, and this class adds its own keys to the dictionary the
			// base returns.
			var json = base.ToJson();

			JsonUtility.SaveObject(json, "BackgroundColor", BackgroundColor);
			JsonUtility.SaveObject(json, "ForegroundColor", ForegroundColor);
			JsonUtility.SaveObject(json, "IconColor", IconColor);
			JsonUtility.SaveObject(json, "Icon", DashboardEnumSerialization.WriteShapeType(Icon));
			JsonUtility.SaveBool(json, "Bold", Bold);
			JsonUtility.SaveBool(json, "Italic", Italic);
			JsonUtility.SaveBool(json, "Strikethrough", Strikethrough);

			return json;
		}
	}

	/// <summary>
	/// A class that holds the parameters required to define a numeric conditional formatting rule.
	/// </summary>
	public class ConditionalFormattingNumberRuleDefinition : ConditionalFormattingRuleDefinition
	{
		/// <summary>
		/// Gets or sets the band to use when evaluating the condition.
		/// </summary>
		/// <value>The band color to use when evaluating the condition.</value>
		/// <remarks>If null or None and BandType is also null, this conditional format rule is not checked for applicability.
		/// If both BandType AND BandColorType are non-null, this conditional format rule is checked only when the current
		/// set of bands matches the specified values.</remarks>
		[Obsolete("This rule is no longer used or saved. It is for backwards compatibility of deserialiation only.")]
		public DashboardBandColorType LegacyBandColorType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the rule operator to use when evaluating the condition.
		/// </summary>
		/// <value>The rule operator to use when evaluating the condition.</value>
		public DashboardNumericRuleOperator ComparisonOperator
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the value with which to compare when evaluating the condition, or null to indicated that there is no defined value to evaluate.
		/// </summary>
		/// <value>The value with which to compare.</value>
		public double? Value
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingNumberRuleDefinition"/> class.
		/// </summary>
		public ConditionalFormattingNumberRuleDefinition()
			: base()
		{
			// The legacy band color defaults to None. After construction it changes only when
			// loaded from JSON, copied or set directly.
			LegacyBandColorType = DashboardBandColorType.None;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingNumberRuleDefinition"/> class from 
		/// another instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public ConditionalFormattingNumberRuleDefinition(ConditionalFormattingNumberRuleDefinition other)
			: base(other)
		{
			ComparisonOperator = other.ComparisonOperator;
			Value = other.Value;
			LegacyBandColorType = other.LegacyBandColorType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingNumberRuleDefinition"/> class from 
		/// its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public ConditionalFormattingNumberRuleDefinition(IReadOnlyDictionary<string, object> json) : base(json)
		{
			// The operator is stored as text. This reader must stay paired with
			// WriteDashboardNumericRuleOperator in ToJson.
			ComparisonOperator = DashboardEnumDeserialization.ReadDashboardNumericRuleOperator(JsonUtility.LoadString(json, "ComparisonOperator"));
			// Value is nullable, with null meaning no value to compare against, so it goes through
			// the optional double helpers instead of a plain number.
			Value = JsonUtility.LoadOptionalDouble(json, "Value");
			LegacyBandColorType = DashboardEnumDeserialization.ReadBandColorType(JsonUtility.LoadString(json, "LegacyBandColorType"));
		}

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public override Object Clone()
		{
			return new ConditionalFormattingNumberRuleDefinition(this);
		}
		
		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public override Dictionary<string, object> ToJson()
		{
			var json = base.ToJson();

			JsonUtility.SaveObject(json, "ComparisonOperator", DashboardEnumSerialization.WriteDashboardNumericRuleOperator(ComparisonOperator));
			JsonUtility.SaveOptionalDouble(json, "Value", Value);
			// The legacy band color is written back as well, so loading a saved rule restores the
			// same value.
			JsonUtility.SaveObject(json, "LegacyBandColorType", DashboardEnumSerialization.WriteBandColorType(LegacyBandColorType));

			return json;
		}

		/// <summary>
		/// Converts the given JSON representation into an instance.
		/// </summary>
		/// <param name="json">The object containing the JSON representation of the instance.</param>
		/// <returns>The object with the initialized data.</returns>
		public static ConditionalFormattingNumberRuleDefinition FromJson(IReadOnlyDictionary<string, object> json)
		{
			// Gives the same result as the JSON constructor, in a form usable where a factory
			// method is needed.
			return new ConditionalFormattingNumberRuleDefinition(json);
		}
	}

    /// <summary>
    /// A class that holds the parameters for a single string based conditional formatting rule
    /// </summary>
    public class ConditionalFormattingStringRuleDefinition : ConditionalFormattingRuleDefinition
    {
		/// <summary>
		/// Gets or sets the rule operator to use when evaluating the condition.
		/// </summary>
		/// <value>The rule operator to use when evaluating the condition.</value>
        public DashboardStringRuleOperator ComparisonOperator
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets the string value with which to compare when evaluating the condition, or null to indicated that there is no defined value to evaluate.
		/// </summary>
		/// <value>The value with which to compare.</value>
        public string Value
        {
            get;
            set;
        }


		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingStringRuleDefinition"/> class.
		/// </summary>
        public ConditionalFormattingStringRuleDefinition()
			: base()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingStringRuleDefinition"/> class from 
		/// another instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
        public ConditionalFormattingStringRuleDefinition(ConditionalFormattingStringRuleDefinition other)
            : base(other)
        {
            // Only an enum and a string are added here, so plain assignment is enough.
            ComparisonOperator = other.ComparisonOperator;
            Value = other.Value;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingStringRuleDefinition"/> class from 
		/// its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
        public ConditionalFormattingStringRuleDefinition(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // The operator is stored as text. This reader must stay paired with
            // WriteDashboardStringRuleOperator in ToJson.
            ComparisonOperator = DashboardEnumDeserialization.ReadDashboardStringRuleOperator(JsonUtility.LoadString(json, "ComparisonOperator"));
            // A null Value means no value to compare against. It is saved with SaveObject and read
            // back as text.
            Value = JsonUtility.LoadString(json, "Value");
        }

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
        public override Object Clone()
        {
            return new ConditionalFormattingStringRuleDefinition(this);
        }

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();

            JsonUtility.SaveObject(json, "ComparisonOperator", DashboardEnumSerialization.WriteDashboardStringRuleOperator(ComparisonOperator));
            JsonUtility.SaveObject(json, "Value", Value);

            return json;
        }

		/// <summary>
		/// Converts the given JSON representation into an instance.
		/// </summary>
		/// <param name="json">The object containing the JSON representation of the instance.</param>
		/// <returns>The object with the initialized data.</returns>
        public static ConditionalFormattingStringRuleDefinition FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new ConditionalFormattingStringRuleDefinition(json);
        }
    }

	/// <summary>
	/// A class that holds the parameters for a single date based conditional formatting rule.
	/// </summary>
	public class ConditionalFormattingDateRuleDefinition : ConditionalFormattingRuleDefinition
    {
		/// <summary>
		/// Gets or sets the date range type to use when evaluating the condition.
		/// </summary>
		/// <value>The date rage type to use when evaluating the condition.</value>
        public DashboardDateRuleType RuleType
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets the DateRange defining the start and end member for a range when RuleType is set to CustomRange.
		/// </summary>
		/// <value>The date range defining the start and end member for a range.</value>
        public DateRange CustomDateRange
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets the DateRule defining the level and level name of the member when RuleType is set to CustomRange.
		/// </summary>
		/// <value>The date rule defining the level and level name of the member.</value>
        public DateRule CustomRule
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets whether the current date should be included in the range when RuleType is set to Last or Last Relative.
		/// </summary>
		/// <value>Whether the current date should be included.</value>
        public bool IncludeToday
        {
            get;
            set;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingDateRuleDefinition"/> class.
		/// </summary>
		public ConditionalFormattingDateRuleDefinition()
			: base()
        {
            // These defaults apply only to this constructor. The JSON constructor takes RuleType
            // and IncludeToday from the stored data, and CustomRule and CustomDateRange start out
            // null here.
            RuleType = DashboardDateRuleType.AllTime;
            IncludeToday = true;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingDateRuleDefinition"/> class from 
		/// another instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public ConditionalFormattingDateRuleDefinition(ConditionalFormattingDateRuleDefinition other)
			: base(other)
        {
            RuleType = other.RuleType;
            // These two are reference types, unlike the other fields, so they go through the clone
            // helper. Plain assignment would let both rules share one DateRule or DateRange and
            // see each other's changes.
            CustomRule = (DateRule)CloneUtils.CloneObject(other.CustomRule);
            CustomDateRange = (DateRange)CloneUtils.CloneObject(other.CustomDateRange);
            IncludeToday = other.IncludeToday;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.ConditionalFormattingDateRuleDefinition"/> class from 
		/// its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public ConditionalFormattingDateRuleDefinition(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // RuleType is read first because the custom range check below depends on it.
            RuleType = DashboardEnumDeserialization.ReadDateRuleType(JsonUtility.LoadString(json, "RuleType"));

            // Without a "CustomRule" key the custom rule stays null.
            if (JsonUtility.ContainsKey(json, "CustomRule"))
            {
                CustomRule = new DateRule(NativeDataLayerUtility.GetJsonObject(json["CustomRule"]));
            }

            // Without a "CustomDateRange" key the range stays null, unless the rule type is
            // CustomRange.
            if (JsonUtility.ContainsKey(json, "CustomDateRange"))
            {
                CustomDateRange = new DateRange(NativeDataLayerUtility.GetJsonObject(json["CustomDateRange"]));
            }

			// A custom range rule always needs a date range, even when none was saved
            if (RuleType == DashboardDateRuleType.CustomRange && CustomDateRange == null)
            {
                CustomDateRange = new DateRange();
            }
            // IncludeToday comes straight from the stored flag. The default of true from the
            // parameterless constructor does not apply on this path.
            IncludeToday = JsonUtility.LoadBool(json, "IncludeToday");
        }

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
        public override Object Clone()
        {
            return new ConditionalFormattingDateRuleDefinition(this);
        }

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();

            // RuleType and IncludeToday are always written. CustomRule and CustomDateRange are
            // written as nested JSON objects.
            JsonUtility.SaveObject(json, "RuleType", DashboardEnumSerialization.WriteDateRuleType(RuleType));
            JsonUtility.SaveJsonObject(json, "CustomRule", CustomRule);
            JsonUtility.SaveJsonObject(json, "CustomDateRange", CustomDateRange);
            JsonUtility.SaveBool(json, "IncludeToday", IncludeToday);

            return json;
        }

		/// <summary>
		/// Converts the given JSON representation into an instance.
		/// </summary>
		/// <param name="json">The object containing the JSON representation of the instance.</param>
		/// <returns>The object with the initialized data.</returns>
        public static ConditionalFormattingDateRuleDefinition FromJson(IReadOnlyDictionary<string, object> json)
        {
            // Gives the same result as the JSON constructor, in a form usable where a factory
            // method is needed.
            return new ConditionalFormattingDateRuleDefinition(json);
        }
    }
}
