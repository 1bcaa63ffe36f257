using System;

namespace Infragistics.Reveal.Core.Sql
{
    /// <summary>
    /// definition for a dialect of SQL.
    /// 
    /// specifically used for configuring how query expressions get generated.
    /// </summary>
    public class SqlDialect        
    {
        /// <summary>
        /// creates the SQLDialect
        /// </summary>
        public SqlDialect(Infragistics.ReportPlus.DataLayer.Engine.Util.SqlIdentifierDelimiterType identifierDelimiter,
                            bool nullsFirstLast, 
                            NullSortingBehavior nullSortsFirst,
                            bool ansiSqlLimit,
                            bool supportsOffset,
                            bool collate,
                            string offsetKeyword,
                            bool supportsOrderByExpressions,
                            string dateTimeLiteralFormat,
                            Func<TimeSpan, string> getTimeLiteralFunc,
                            Func<TimeSpan, object> getTimeParameterValueFunc,
                            bool prefersOrdinals,
                            CPDictionary functions,
                            CPDictionary aggregationFunctions,
                            bool supportsCTE,
                            SqlParameterPlaceholderType parameterPlaceholderType)
        {
            IdentifierDelimiter = identifierDelimiter;
            NullsFirstLast = nullsFirstLast;
            NullSortingBehavior = nullSortsFirst;
            AnsiSqlLimit = ansiSqlLimit;
            SupportsOffset = supportsOffset;
            Collate = collate;
            OffsetKeyword = offsetKeyword;
            SupportsOrderByExpressions = supportsOrderByExpressions;
            DateTimeLiteralFormat = dateTimeLiteralFormat;
            GetTimeLiteralFunc = getTimeLiteralFunc;
            GetTimeParameterValueFunc = getTimeParameterValueFunc;
            PrefersOrdinals = prefersOrdinals;
            Functions = functions;
            AggregationFunctions = aggregationFunctions;
            SupportsCTE = supportsCTE;
            ParameterPlaceholderType = parameterPlaceholderType;
        }

        /// <summary>
        /// The character to be used to delimit SQL identifiers (like table names and column names).
        /// </summary>
        public Infragistics.ReportPlus.DataLayer.Engine.Util.SqlIdentifierDelimiterType IdentifierDelimiter { get; private set; }

        /// <summary>
        /// True if this SQL supports the NULLS FIRST and NULLS LAST orderings
        /// </summary>
        public bool NullsFirstLast { get; private set; }

        /// <summary>
        /// This does not have anything to do with SQL NULL values, but rather controls the way that special NULL_AS_EMPTY_STRING sentinel value sorts in the index table.
        /// </summary>
        public NullSortingBehavior NullSortingBehavior { get; private set; }

        /// <summary>
        /// True if  this SQL uses ansi sql LIMIT style
        ///  (TOP comes BEFORE the select clause, LIMIT comes after the main select clause and before the OFFSET clause)
        /// </summary>
        public bool AnsiSqlLimit { get; private set; }
        /// <summary>
        /// True if this syntax supports OFFSET for paging
        /// </summary>
        public bool SupportsOffset { get; private set; }
        /// <summary>
        /// True if this SQL supports COLLATE to force case insensitivity
        /// </summary>
        public bool Collate { get; private set; }
        /// <summary>
        /// Keyword to use for offset
        /// 
        /// Only valid for SQLDialectBuilders where SupportsOffset=true
        /// </summary>
        public string OffsetKeyword { get; private set; }
        /// <summary>
        /// True if this data source supports using the computed expressions
        /// within an "OrderBY" clause.
        /// </summary>
        public bool SupportsOrderByExpressions { get; private set; }
        /// <summary>
        /// the format to use for datetime literals
        /// </summary>
        public string DateTimeLiteralFormat { get; private set; }
        /// <summary>
        /// function for constructing a literal for time
        /// </summary>
        public Func<TimeSpan, string> GetTimeLiteralFunc { get; private set; }
        /// <summary>
        /// function for generating time parameter values.
        /// 
        /// This is used when the source does not support standard SQL time literals.
        /// 
        /// If this function is supported, the SQLDialect will generate a parameter
        /// containing the result of calling this function rather than generating a literal for the time value.  
        /// </summary>
        public Func<TimeSpan, object> GetTimeParameterValueFunc { get; private set; }
        /// <summary>
        /// This would be true if a source prefers to use Ordinals for the Group By clause and Order By clause
        /// </summary>
        public bool PrefersOrdinals { get; private set; }
        /// <summary>
        /// custom functions... name => newname
        /// 
        /// Only accessed through the builder. Which sets functions
        /// </summary>
        public CPDictionary Functions { get; private set; }
        /// <summary>
        /// custom aggregation functions
        /// </summary>
        public CPDictionary AggregationFunctions { get; private set; }
        /// <summary>
        /// If true, this driver supports common table expressions (WITH... functions).
        /// </summary>
        public bool SupportsCTE { get; private set; }
        /// <summary>
        /// Controls how this SQL needs to represent parameter placeholders.
        /// </summary>
        public SqlParameterPlaceholderType ParameterPlaceholderType { get; private set; }

        /// <summary>
        /// Lists what this dialect cannot do. Post-summarization filters are always disabled. Any
        /// function in the global list with no entry in Functions is disabled too, so a function
        /// must be registered explicitly to be usable.
        /// </summary>
        internal CPDictionary DeriveDisabilities()
        {
            CPDictionary disabilities = new CPDictionary();

            Disabilities.AddDisability(disabilities, Disabilities.PostSummarizationFilters);

            if (!Collate)
            {
                Disabilities.AddDisability(disabilities, Disabilities.NoCaseCollation);
            }

            // Only presence of the key matters here; the mapped value, whether a name or a
            // generator, is not checked.
            for (var i = 0; i < Infragistics.Reveal.Core.Functions.allFunctions.Count; i++)
            {
                string functionName = (string)Infragistics.Reveal.Core.Functions.allFunctions[i];
                if (!this.Functions.ContainsKey(functionName))
                {
                    Disabilities.AddDisability(disabilities, functionName);
                }
            }
            // Aggregations are the reverse case: a key is disabled only when its mapping is
            // explicitly null. Absent keys are not disabled, and the builder maps the standard set
            // by default.
            var aggregationFunctions = NativeDictionaryUtility.GetKeys(AggregationFunctions);
            for (var i = 0; i < aggregationFunctions.Count; i++)
            {
                string functionName = (string)aggregationFunctions[i];
                if (AggregationFunctions[functionName] == null) // if mapping is null, then it's disabled
                {
                    // The name is converted to an aggregation type, so the disability is recorded
                    // per aggregation type rather than per name.
                    Disabilities.AddAggregationTypeDisability(disabilities, Infragistics.Reveal.Core.Functions.GetDashboardAggregationType(functionName));
                }
            }

            return disabilities;
        }
    }
}
