/*
 * Holds a conditional-formatting setup: optional Minimum and Maximum bounds, how rule values are
 * read (RuleInputType), a FormattingStyle, and an ordered list of rule definitions. It can be
 * built empty, copied from another spec, or read from JSON. The JSON reader accepts two layouts.
 * The older "Bands" layout is turned into three numeric rules through ResolveRuleFromBand. The
 * newer "Definitions" layout builds one typed rule per entry, with the type chosen by
 * RuleInputType. ToJson writes only the newer layout, so a spec loaded from bands is saved back as
 * definitions.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;









namespace Infragistics.ReportPlus.DashboardModel
{
	public class ConditionalFormattingSpec : IDashboardModelObject, IJSONSerializable
	{
		public Bound Minimum { get; set; }

		public Bound Maximum { get; set; }

		public ConditionalFormattingInputType RuleInputType { get; set; }

		public List<ConditionalFormattingDefinition> Definitions { get; set; }

		public ConditionalFormattingStyle FormattingStyle { get; set; }

		/// <summary>
		/// A new spec starts with no bounds, no rules and percentage input.
		/// </summary>
		public ConditionalFormattingSpec()
		{
			this.Definitions = new List<ConditionalFormattingDefinition>();
			this.RuleInputType = ConditionalFormattingInputType.Percentage;
		}

		/// <summary>
		/// Bounds are copied through CloneUtils and the rule list through CloneListUtils into a new
		/// list, so the copy does not share those containers with the source.
		/// </summary>
		public ConditionalFormattingSpec(ConditionalFormattingSpec other)
		{
			this.Minimum = (Bound)CloneUtils.CloneObject(other.Minimum);
			this.Maximum = (Bound)CloneUtils.CloneObject(other.Maximum);
			this.RuleInputType = other.RuleInputType;
			this.FormattingStyle = other.FormattingStyle;
			this.Definitions = CloneListUtils.CloneList<ConditionalFormattingDefinition>(other.Definitions, new List<ConditionalFormattingDefinition>());
		}

		public ConditionalFormattingSpec(IReadOnlyDictionary<string, object> json)
		{
			if (JsonUtility.ContainsKey(json, "Minimum"))
			{
				this.Minimum = new Bound(NativeDataLayerUtility.GetJsonObject(json["Minimum"]));
			}

			if (JsonUtility.ContainsKey(json, "Maximum"))
			{
				this.Maximum = new Bound(NativeDataLayerUtility.GetJsonObject(json["Maximum"]));
			}

			// This value is read first and may be replaced below by the band branch.
			this.RuleInputType = DashboardEnumDeserialization.ReadConditionalFormattingInputType(JsonUtility.LoadString(json, "RuleInputType"));

			// Legacy band layout: the array holds the bands in the order low, high, middle. They
			// become numeric rules, and the style is always Rules.
			if (JsonUtility.ContainsKey(json, "Bands"))
			{
				var bandsJSON = NativeDataLayerUtility.GetJsonList(json, "Bands");

				this.FormattingStyle = ConditionalFormattingStyle.Rules;
				this.Definitions = new List<ConditionalFormattingDefinition>();
				if (bandsJSON.Count > 0)
				{
					ConditionalFormattingBand lowBand = new ConditionalFormattingBand(NativeDataLayerUtility.GetJsonObject(bandsJSON[0]));
					ConditionalFormattingBand highBand = new ConditionalFormattingBand(NativeDataLayerUtility.GetJsonObject(bandsJSON[1]));
					ConditionalFormattingBand middleBand = new ConditionalFormattingBand(NativeDataLayerUtility.GetJsonObject(bandsJSON[2]));

					// The input type comes only from the low band, so Percentage when that band is
					// a percentage band and NumberValue otherwise.
					this.RuleInputType = (lowBand.Type == DashboardBandType.Percentage) ? ConditionalFormattingInputType.Percentage : ConditionalFormattingInputType.NumberValue;

					// For example, a low band of 30 and a high band of 70 produce the rules >=30,
					// >=70 and <70, in that order. The middle band uses the high band's value with
					// LessThan.
					this.Definitions.Add(ResolveRuleFromBand(lowBand, DashboardNumericRuleOperator.GreaterThanOrEqual, lowBand.Value));
					this.Definitions.Add(ResolveRuleFromBand(highBand, DashboardNumericRuleOperator.GreaterThanOrEqual, highBand.Value));
					this.Definitions.Add(ResolveRuleFromBand(middleBand, DashboardNumericRuleOperator.LessThan, highBand.Value));
				}
				else
				{
					// An empty band array leaves no rules and switches the input to NumberValue.
					this.RuleInputType = ConditionalFormattingInputType.NumberValue;
				}
			}
			else
			{
				this.FormattingStyle = ConditionalFormattingStyle.Rules;
				this.Definitions = new List<ConditionalFormattingDefinition>();
				if (JsonUtility.ContainsKey(json, "Definitions"))
				{
					var defsJSON = NativeDataLayerUtility.GetJsonList(json, "Definitions");

					for (int i = 0, n = defsJSON.Count; i < n; i++)
					{
						if (this.FormattingStyle == ConditionalFormattingStyle.Rules)
						{
							// Each entry is built as the rule class that matches RuleInputType;
							// any type other than string or date gets a numeric rule.
							if (this.RuleInputType == ConditionalFormattingInputType.StringValue)
								this.Definitions.Add(new ConditionalFormattingStringRuleDefinition(NativeDataLayerUtility.GetJsonObject(defsJSON[i])));
							else if (this.RuleInputType == ConditionalFormattingInputType.DateValue)
								this.Definitions.Add(new ConditionalFormattingDateRuleDefinition(NativeDataLayerUtility.GetJsonObject(defsJSON[i])));
							else
								this.Definitions.Add(new ConditionalFormattingNumberRuleDefinition(NativeDataLayerUtility.GetJsonObject(defsJSON[i])));
						}
					}
				}
				// The saved style is applied once the rules are read; a spec saved without one
				// stays Rules.
				this.FormattingStyle = DashboardEnumDeserialization.ReadConditionalFormattingStyle(JsonUtility.LoadString(json, "FormattingStyle", "Rules"));
			}
		}

		public virtual object Clone()
		{
			return new ConditionalFormattingSpec(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveJsonObject(json, "Minimum", this.Minimum);
			JsonUtility.SaveJsonObject(json, "Maximum", this.Maximum);
			JsonUtility.SaveObject(json, "RuleInputType", DashboardEnumSerialization.WriteConditionalFormattingInputType(this.RuleInputType));
			JsonUtility.SaveObject(json, "FormattingStyle", DashboardEnumSerialization.WriteConditionalFormattingStyle(this.FormattingStyle));
			JsonUtility.SaveContainer<ConditionalFormattingDefinition>(json, "Definitions", this.Definitions);

			return json;
		}

		public static ConditionalFormattingSpec FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new ConditionalFormattingSpec(json);
		}

		/// <summary>
		/// Builds a numeric rule from one legacy band: the band's shape becomes the Icon and its
		/// color is kept as LegacyBandColorType, while the value and operator come from the caller.
		/// </summary>
		public static ConditionalFormattingNumberRuleDefinition ResolveRuleFromBand(ConditionalFormattingBand band, DashboardNumericRuleOperator ruleOperator, double? bandValue)
		{
			return new ConditionalFormattingNumberRuleDefinition()
			{
				Value = bandValue,
				Icon = band.Shape,
				ComparisonOperator = ruleOperator,
				LegacyBandColorType = band.Color
			};
		}
	}
}
