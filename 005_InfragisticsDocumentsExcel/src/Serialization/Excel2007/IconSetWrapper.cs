using Infragistics.Documents.OfficeOpenXml.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Encapsulates a parsed iconSet element with its attributes. See section 18.3.1.49.
    /// </summary>
    internal class IconSetWrapper
    {
        /// <summary>
        /// Defines the default <see cref="ST_IconSetType"/> for the <see cref="Type"/> property.
        /// </summary>
        public const ST_IconSetType DefaultType = ST_IconSetType._3TrafficLights1;

        /// <summary>
        /// Defines the default value for the <see cref="ShowValue"/> property.
        /// </summary>
        public const Boolean DefaultShowValue = true;

        /// <summary>
        /// Defines the default value for the <see cref="Percentile"/> property.
        /// </summary>
        public const Boolean DefaultPercentile = true;

        /// <summary>
        /// Defines the default value for the <see cref="Reverse"/> property.
        /// </summary>
        public const Boolean DefaultReverse = false;

        /// <summary>
        /// Defines the default value for the <see cref="Custom"/> property.
        /// </summary>
        public const Boolean DefaultCustom = false;
        private List<IconCriterionWrapper> _criteria;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public ST_IconSetType? Type { get; set; }

        /// <summary>
        /// Gets or sets the percentile.
        /// </summary>
        /// <value>
        /// The percentile.
        /// </value>
        public Boolean? Percentile { get; set; }

        /// <summary>
        /// Gets or sets the reverse.
        /// </summary>
        /// <value>
        /// The reverse.
        /// </value>
        public Boolean? Reverse { get; set; }

        /// <summary>
        /// Gets or sets the show value.
        /// </summary>
        /// <value>
        /// The show value.
        /// </value>
        public Boolean? ShowValue { get; set; }

        /// <summary>
        /// Gets or sets a flag representing the fact that Custom icons are in use or not
        /// </summary>
        /// <value>
        /// The Custom icons flag.
        /// </value>
        public Boolean? Custom { get; set; }

        /// <summary>
        /// Gets the criteria.
        /// </summary>
        /// <value>
        /// The criteria.
        /// </value>
        public List<IconCriterionWrapper> Criteria
        {
            get
            {
                if (_criteria == null)
                {
                    _criteria = new List<IconCriterionWrapper>();
                }
                return _criteria;
            }
        }

        /// <summary>
        /// Resolves the specified rule.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <returns>The resolved <see cref="IconSetWrapper"/> from the specified <see cref="CfRuleInfo"/>, accounting for missing
        /// values and proper fallback.</returns>
        public static IconSetWrapper Resolve(CfRuleInfo rule)
        {
            // The x14 source is the attached X14Rule's icon set, or this rule's own set when the
            // rule itself is x14. In that second case x14 and strict point to the same object.
            IconSetWrapper x14 = rule.X14Rule != null ? rule.X14Rule.IconSet : rule.IsX14 ? rule.IconSet : null;
            IconSetWrapper strict = rule.IconSet;

            // Each property is resolved on its own: x14 value first, then strict, then default.
            // Example: x14 sets only Reverse to true and strict sets only Type. The result takes
            // strict's Type and x14's Reverse, and Percentile and ShowValue default to true.
            IconSetWrapper toReturn = new IconSetWrapper();
            if(x14 != null && x14.Type != null)
            {
                toReturn.Type = x14.Type;
            }
            else if(strict != null && strict.Type != null)
            {
                toReturn.Type = strict.Type;
            }
            else
            {
                toReturn.Type = DefaultType;
            }

            if (x14 != null && x14.Percentile != null)
            {
                toReturn.Percentile = x14.Percentile;
            }
            else if (strict != null && strict.Percentile != null)
            {
                toReturn.Percentile = strict.Percentile;
            }
            else
            {
                toReturn.Percentile = DefaultPercentile;
            }

            if (x14 != null && x14.Reverse != null)
            {
                toReturn.Reverse = x14.Reverse;
            }
            else if (strict != null && strict.Reverse != null)
            {
                toReturn.Reverse = strict.Reverse;
            }
            else
            {
                toReturn.Reverse = DefaultReverse;
            }

            if (x14 != null && x14.ShowValue != null)
            {
                toReturn.ShowValue = x14.ShowValue;
            }
            else if (strict != null && strict.ShowValue != null)
            {
                toReturn.ShowValue = strict.ShowValue;
            }
            else
            {
                toReturn.ShowValue = DefaultShowValue;
            }

            // Custom is read only from the x14 source; the strict set is never consulted.
            toReturn.Custom = x14 != null && x14.Custom != null ? x14.Custom.Value : DefaultCustom;

            return toReturn;
        }

        /// <summary>
        /// Resolves the icon criteria collection.
        /// </summary>
        /// <param name="rule">The rule to use as content.</param>
        /// <param name="condition">The destination condition to populate.</param>
        public void ResolveIconCriteriaCollection(CfRuleInfo rule, Excel.ConditionalFormatting.IconSetConditionalFormat condition)
        {
            // Explicit criteria exist only for x14 rules; other rules fall through to plain cfvo
            // initialization.
            var instanceToUse = rule.X14Rule != null ? rule.X14Rule : rule.IsX14 ? rule : null;
            var collectionToPopulate = condition.IconCriteria;

            if (instanceToUse != null)
            {
                int criteriaCount = instanceToUse.IconSet.Criteria.Count;
                int valuesCount = rule.Values.Count;

                // When x14 gave no criteria and the icons are not custom, one criterion per
                // threshold of the condition's icon set is generated, with Ids counting from 0.
                if (criteriaCount == 0)
                {
                    if (instanceToUse.IconSet.Custom != true)
                    {
                        int count = Excel.ConditionalFormatting.IconCriterion.GetThresholdCount(condition.IconSet);
                        for (int i = 0; i < count; ++i)
                        {
                            IconCriterionWrapper Icw = new IconCriterionWrapper();
                            // Type.Value relies on this instance having Type set, which Resolve
                            // always does.
                            Icw.IconSet = this.Type.Value;
                            Icw.Id = i;
                            instanceToUse.IconSet.Criteria.Add(Icw);
                        }
                    }
                }

                // The loop runs over the cfvo values, not over the criteria count.
                for (int i = 0; i < valuesCount; ++i)
                {
                    collectionToPopulate[i].InitializeFrom(instanceToUse.IconSet.Criteria[i], rule.Values[i]);
                }

                return;
            }

            // Non-x14 rules build their criteria from the cfvo values alone.
            condition.IconCriteria.InitializeFromWrapper(rule.Values, condition.Worksheet);
        }
    }
}
