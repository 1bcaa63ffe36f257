using System;

namespace Infragistics.Reveal.Core.Sql
{
    /// <summary>
    /// builder for SQL dialects
    /// </summary>
    public class SqlDialectBuilder
    {
        /// <summary>
        /// Defaults used when a setter is not called: double-quote identifiers, OFFSET keyword,
        /// ORDER BY expressions allowed, positional parameters. Any flag left unset is false.
        /// </summary>
        Infragistics.ReportPlus.DataLayer.Engine.Util.SqlIdentifierDelimiterType _identifierDelimiter = Infragistics.ReportPlus.DataLayer.Engine.Util.SqlIdentifierDelimiterType.DoubleQuote;
        bool _nullsFirstLast;
        NullSortingBehavior _nullSortingBehavior;
        bool _ansiSqlLimit;
        bool _supportsOffset;
        bool _collate;
        string _offsetKeyword = "OFFSET";
        bool _supportsOrderByExpressions = true;
        string _dateTimeLiteralFormat;
        Func<TimeSpan, string> _getTimeLiteralFunc;
        Func<TimeSpan, object> _getTimeParameterValueFunc;
        bool _prefersOrdinals;
        /// <summary>
        /// Build hands these same dictionary instances to the dialect. Calls made on this builder
        /// after Build therefore change the function maps of dialects already built.
        /// </summary>
        readonly CPDictionary _functions = new CPDictionary();
        readonly CPDictionary _aggregationFunctions = new CPDictionary();
        bool _supportsCTE;
        SqlParameterPlaceholderType _parameterPlaceholderType = SqlParameterPlaceholderType.Positional;

        /// <summary>
        /// default constructor
        /// </summary>
        public SqlDialectBuilder()
        {
            // Default aggregation mappings mean a new dialect supports these aggregations unless
            // they are remapped. Mapping one to null disables it in DeriveDisabilities.
            MapAggregationFunction(Functions.AGG_AVERAGE, "AVG");
            MapAggregationFunction(Functions.AGG_COUNT, "COUNT");
            // COUNT DISTINCT and COUNT non-empty both map to plain COUNT by name; telling them
            // apart is left to the SQL generator.
            MapAggregationFunction(Functions.AGG_COUNT_DISTINCT, "COUNT");
            MapAggregationFunction(Functions.AGG_COUNT_NON_EMPTY, "COUNT");
            MapAggregationFunction(Functions.AGG_MAX, "MAX");
            MapAggregationFunction(Functions.AGG_MIN, "MIN");
            MapAggregationFunction(Functions.AGG_SUM, "SUM");
            // The sample (not population) forms are the defaults for standard deviation and
            // variance.
            MapAggregationFunction(Functions.AGG_STD_DEV,"STDDEV_SAMP");
            MapAggregationFunction(Functions.AGG_VARIANCE, "VAR_SAMP");
        }

        /// <summary>
        /// Sets the character to use when delimiting SQL identifiers.  (Default Value: SqlIdentifierDelimiterType.DoubleQuote)
        /// </summary>
        public SqlDialectBuilder SetIdentifierDelimiter(Infragistics.ReportPlus.DataLayer.Engine.Util.SqlIdentifierDelimiterType identifierDelimiter)
        {
            _identifierDelimiter = identifierDelimiter;

            return this;
        }

        /// <summary>
        /// set if nulls first/last is supported for this SQL dialect.  (Default false)
        /// </summary>
        public SqlDialectBuilder SetNullsFirstLast(bool nullsFirstLast)
        {
            _nullsFirstLast = nullsFirstLast;
            return this;
        }

        /// <summary>
        /// Sets how the special NULL_AS_EMPTY_STRING sentinel value sorts.
        /// 
        /// This does not have anything to do with SQL NULL values.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public SqlDialectBuilder SetNullSortingBehavior(NullSortingBehavior value)
        {
            _nullSortingBehavior = value;
            return this;
        }

        /// <summary>
        /// True if  this SQL uses ansi sql LIMIT style
        ///  (TOP comes BEFORE the select clause, LIMIT comes after the main select clause and before the OFFSET clause)
        /// </summary>
        public SqlDialectBuilder SetAnsiSqlLimit(bool ansiSqlLimit)
        {
            _ansiSqlLimit = ansiSqlLimit;
            return this;
        }

        /// <summary>
        /// True if this syntax supports OFFSET for paging
        /// </summary>
        public SqlDialectBuilder SetSupportsOffset(bool supports)
        {
            // Setting false here after SetOffsetKeyword turns offset support back off, so call
            // order decides the result.
            _supportsOffset = supports;
            return this;
        }

        /// <summary>
        /// set if the integration supports COLLATE to ignore case
        /// </summary>
        public SqlDialectBuilder SetCollate(bool collate)
        {
            _collate = collate;
            return this;
        }

        /// <summary>
        /// Keyword to use for offset
        /// 
        /// Also marks the dialect as supporting OFFSET.
        /// </summary>
        public SqlDialectBuilder SetOffsetKeyword(string offsetKeyword)
        {
            _offsetKeyword = offsetKeyword;
            // Setting a keyword also switches offset support on; a later SetSupportsOffset(false)
            // still overrides it.
            _supportsOffset = true;
            return this;
        }

        /// <summary>
        /// True if this data source supports using the computed expressions
        /// within an "OrderBY" clause.  (Default true)
        /// </summary>
        public SqlDialectBuilder SetSupportsOrderByExpressions(bool supportsOrderByExpressions)
        {
            _supportsOrderByExpressions = supportsOrderByExpressions;
            return this;
        }
        /// <summary>
        /// set the format to use for datetime literals
        /// </summary>
        public SqlDialectBuilder SetDateTimeLiteralFormat(string dateTimeLiteralFormat)
        {
            _dateTimeLiteralFormat = dateTimeLiteralFormat;
            return this;
        }
        /// <summary>
        /// set the func to use for time literals
        /// </summary>
        public SqlDialectBuilder SetGetTimeLiteralFunc(Func<TimeSpan, string> getTimeLiteralFunc)
        {
            _getTimeLiteralFunc = getTimeLiteralFunc;
            return this;
        }
        /// <summary>
        /// Sets the function to use for generating time parameter values.
        /// 
        /// This is used when the source does not support standard SQL time literals.
        /// 
        /// If this function is supported, the SQLDialect will generate a parameter
        /// containing the result of calling this function rather than generating a literal for the time value.  
        /// </summary>
        public SqlDialectBuilder SetGetTimeParameterValueFunc(Func<TimeSpan, object> getTimeParameterValueFunc)
        {
            _getTimeParameterValueFunc = getTimeParameterValueFunc;
            return this;
        }

        /// <summary>
        /// Sets if this driver prefers Ordinals for the Group By clause and Order By clause
        /// </summary>
        public SqlDialectBuilder SetPrefersOrdinals(bool prefersOrdinals)
        {
            _prefersOrdinals = prefersOrdinals;
            return this;
        }

        /// <summary>
        /// Use to add function support.  When used the functions name will be used in the SQL
        /// </summary>
        public SqlDialectBuilder SupportsFunction(string name)
        {
            // Registers the function under its own name. Without this, DeriveDisabilities treats
            // the function as disabled.
            return this.SupportsFunction(name, name);
        }
        /// <summary>
        /// Add custom function support
        /// </summary>
        public SqlDialectBuilder SupportsFunction(string name, string customName)
        {
            // The last registration for a name wins, whether it maps to a string or a generator.
            this._functions[name] = customName;
            return this;
        }

        /// <summary>
        /// Adds custom function support that is generic to the SQL dialect
        /// </summary>
        public SqlDialectBuilder SupportsFunction(string name, ISqlExpressionGenerator function)
        {
            this._functions[name] = function;
            return this;
        }
        /// <summary>
        /// Maps an aggregation function name to the name used in the SQL
        /// </summary>
        public SqlDialectBuilder MapAggregationFunction(string name, string customName)
        {
            // Replaces any default mapping for the same name. A null customName keeps the key but
            // marks that aggregation as disabled.
            this._aggregationFunctions[name] = customName;
            return this;
        }
        /// <summary>
        /// Sets if this driver supports common table expressions.  (Default false)
        /// </summary>
        public SqlDialectBuilder SetSupportsCTE(bool supports)
        {
            _supportsCTE = supports;
            return this;
        }

        /// <summary>
        /// Controls how this SQL needs to represent parameter placeholders.
        /// </summary>
        public SqlDialectBuilder SetParameterPlaceholderType(SqlParameterPlaceholderType parameterPlaceholderType)
        {
            this._parameterPlaceholderType = parameterPlaceholderType;
            return this;
        }

        /// <summary>
        /// Get the SQL dialect from the configured settings
        /// </summary>
        /// <returns>The new SQL dialect</returns>
        public SqlDialect Build()
        {
            return new SqlDialect(_identifierDelimiter,
                                _nullsFirstLast,
                                _nullSortingBehavior,
                                _ansiSqlLimit,
                                _supportsOffset,
                                _collate,
                                _offsetKeyword,
                                _supportsOrderByExpressions,
                                _dateTimeLiteralFormat,
                                _getTimeLiteralFunc, 
                                _getTimeParameterValueFunc,
                                _prefersOrdinals,
                                _functions,
                                _aggregationFunctions,
                                _supportsCTE,
                                _parameterPlaceholderType);
        }
    }
}
