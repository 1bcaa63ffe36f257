/*
 * Centralises the names of the expression functions and aggregation functions that queries and
 * formulas use, as string constants, and maps them to result types. Aggregation names are produced
 * from the DashboardAggregationType enum by the dashboard model's serializer, so they match what
 * dashboards write, and GetAggregateFunction, GetDashboardAggregationType and IsAggregateFunction
 * translate between enum values and those names. The scalar function names are registered by the
 * static constructor into allFunctions and into a private registry that maps each name either to a
 * fixed return type or to a helper object that infers it, and GetFunctionReturnTypeMapping reads
 * that registry.
 */
using System;
using System.Collections.Generic;
using Reveal.Sdk;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core
{
    /// <summary>
    /// All members are static; everything is set up once, by the field initializers and then the
    /// static constructor, on first use of the class.
    /// </summary>
    public class Functions
    {
        /// <summary>
        /// Each aggregation name is whatever WriteAggregationType produces for the enum value, not
        /// a literal written here, and GetDashboardAggregationType relies on ReadAggregationType
        /// reading that same text back.
        /// </summary>
        public static readonly string AGG_COUNT = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.CountRows);
        public static readonly string AGG_COUNT_NON_EMPTY = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.CountNonEmpty);
        public static readonly string AGG_COUNT_DISTINCT = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.CountDistinct);
        public static readonly string AGG_MIN = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.Min);
        public static readonly string AGG_MAX = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.Max);
        public static readonly string AGG_SUM = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.Sum);
        public static readonly string AGG_AVERAGE = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.Avg);
        public static readonly string AGG_STD_DEV = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.StDev);
        public static readonly string AGG_VARIANCE = DashboardEnumSerialization.WriteAggregationType(DashboardAggregationType.Variance);
        
        /// <summary>
        /// Static field initializers run in textual order, so this list must stay below the AGG_
        /// constants it holds; placed above them, it would be filled with nulls. It covers the same
        /// nine aggregations as the switch in GetAggregateFunction.
        /// </summary>
        static readonly List<string> AGGREGATE_FUNCTIONS = new List<string>()
        { 
            AGG_COUNT,
            AGG_COUNT_NON_EMPTY,
            AGG_COUNT_DISTINCT,
            AGG_MIN,
            AGG_MAX,
            AGG_SUM,
            AGG_AVERAGE,
            AGG_STD_DEV,
            AGG_VARIANCE
        };

        /// <summary>
        /// Maps the enum to its serialized name by switching over the nine supported values and
        /// returning the matching cached constant, for example Sum gives AGG_SUM.
        /// </summary>
        internal static string GetAggregateFunction(DashboardAggregationType aggregationType)
        {
            switch (aggregationType)
            {
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.CountRows: return AGG_COUNT;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.CountNonEmpty: return AGG_COUNT_NON_EMPTY;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.CountDistinct: return AGG_COUNT_DISTINCT;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.Min: return AGG_MIN;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.Max: return AGG_MAX;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.Sum: return AGG_SUM;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.Avg:  return AGG_AVERAGE;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.StDev: return AGG_STD_DEV;
                case Infragistics.ReportPlus.DashboardModel.DashboardAggregationType.Variance: return AGG_VARIANCE;
                // Any enum value without a case here, including an undefined integer cast to the
                // enum, throws, so supporting another aggregation needs a case here and an entry
                // in AGGREGATE_FUNCTIONS.
                default: throw new Exception("Unknown aggregation type " + aggregationType);
            }
        }

        /// <summary>
        /// Reverse of GetAggregateFunction, delegated to the model's deserializer; it does not
        /// consult AGGREGATE_FUNCTIONS, so which names are accepted and what happens on unknown
        /// text are decided by ReadAggregationType.
        /// </summary>
        internal static DashboardAggregationType GetDashboardAggregationType(string function)
        {
            return DashboardEnumDeserialization.ReadAggregationType(function);
        }


        /// <summary>
        /// A linear search with default string equality, so the match is exact and case-sensitive:
        /// only the serialized aggregation names held in AGGREGATE_FUNCTIONS count.
        /// </summary>
        internal static bool IsAggregateFunction(string name)
        {
            return AGGREGATE_FUNCTIONS.IndexOf(name) >= 0;
        }
        
        /// <summary>
        /// TRUE and FALSE are treated as function names too and are registered below with a Boolean
        /// return type, like the logical functions.
        /// </summary>
        public static readonly string TRUE  = "TRUE";
        public static readonly string FALSE = "FALSE";

        /// <summary>
        /// Scalar function names in upper case; each one is passed to RegisterFunction in the
        /// static constructor, which is what puts it in allFunctions and gives it a return-type
        /// mapping.
        /// </summary>
        public static readonly string IF = "IF";
		public static readonly string NOT  = "NOT";
		public static readonly string AND = "AND";
		public static readonly string OR = "OR";
		public static readonly string DATETRUNC     = "DATETRUNC";
		public static readonly string DATEDIFF      = "DATEDIFF";
		public static readonly string DATEADD       = "DATEADD";
		public static readonly string ENDOFMONTH    = "ENDOFMONTH";
		public static readonly string DATE = "DATE";
		public static readonly string TIME = "TIME";
		public static readonly string HOUR = "HOUR";
		public static readonly string MINUTE = "MINUTE";
		public static readonly string SECOND = "SECOND";
		public static readonly string MILLISECOND = "MILLISECOND";
		public static readonly string DAY = "DAY"; 
		public static readonly string MONTH         = "MONTH";
		public static readonly string YEAR = "YEAR";
        public static readonly string QUARTER = "QUARTER";
        public static readonly string SEMESTER = "SEMESTER";
		public static readonly string WEEKDAY       = "WEEKDAY";
		public static readonly string WEEKNUM       = "WEEKNUM";
		public static readonly string NOW           = "NOW";		
		public static readonly string TODAY         = "TODAY";
		public static readonly string FYEAR         = "FYEAR";
		public static readonly string FYEAR2        = "FYEAR2";
		public static readonly string FQUARTER      = "FQUARTER";
		public static readonly string FSEMESTER     = "FSEMESTER";
		public static readonly string FMONTH2       = "FMONTH2";
		public static readonly string MONTHNAME = "MONTHNAME";
		public static readonly string MONTHSHORTNAME = "MONTHSHORTNAME";
		public static readonly string APPLYTIMEZONE = "APPLYTIMEZONE";
		public static readonly string CURRENTTIMEZONE = "CURRENTTIMEZONE";
		public static readonly string DATEVALUE = "DATEVALUE";
		public static readonly string FORMATDATE = "FORMATDATE";
		public static readonly string DATETIMEFROMUNIXTS = "DATETIMEFROMUNIXTS";
		public static readonly string EMPTY = "EMPTY";
		public static readonly string ISEMPTY = "ISEMPTY";
		public static readonly string ISDATETIME = "ISDATETIME";
		public static readonly string ISDATE = "ISDATE";
		public static readonly string ISTIME = "ISTIME";
		public static readonly string ISNUMBER = "ISNUMBER";
		public static readonly string ISTEXT = "ISTEXT";
		public static readonly string TRIM = "TRIM";
		public static readonly string UPPER = "UPPER";
		public static readonly string LOWER = "LOWER";
		public static readonly string LEN = "LEN";
		public static readonly string FIND = "FIND";
		public static readonly string MID = "MID";
		public static readonly string REPLACE = "REPLACE";
		public static readonly string CONCATENATE = "CONCATENATE";
		public static readonly string SORTINTERVAL = "SORTINTERVAL";
		public static readonly string ABS = "ABS";
		public static readonly string EXP = "EXP";
		public static readonly string LOG = "LOG";
		public static readonly string LOG10 = "LOG10";
		public static readonly string SIGN = "SIGN";
		public static readonly string SQRT = "SQRT";
		public static readonly string TRUNC = "TRUNC";
		public static readonly string MOD = "MOD";
        public static readonly string RAND = "RAND";
        public static readonly string RANDBETWEEN = "RANDBETWEEN";

        /// <summary>
        /// Names of every registered scalar function, filled by RegisterFunction; the AGG_
        /// aggregation names are never added here.
        /// </summary>
        public static readonly CPReadOnlyList allFunctions = new CPReadOnlyList();

        /// <summary>
        /// The static constructor body runs after all static field initializers, including
        /// functionRegistry's even though it is declared further down, so both collections exist
        /// before the first RegisterFunction call.
        /// </summary>
        static Functions()
        {
            RegisterFunction(ABS, DashboardDataType.Number);
            RegisterFunction(AND, DashboardDataType.Boolean);
            RegisterFunction(APPLYTIMEZONE, DashboardDataType.DateTime);
            RegisterFunction(CURRENTTIMEZONE, DashboardDataType.String);
            RegisterFunction(CONCATENATE, DashboardDataType.String);
            RegisterFunction(DATE, DashboardDataType.DateTime);
            RegisterFunction(DATEADD, DashboardDataType.DateTime);
            RegisterFunction(DATEDIFF, DashboardDataType.Number);
            RegisterFunction(DATETIMEFROMUNIXTS, DashboardDataType.DateTime);
            RegisterFunction(DATETRUNC, DashboardDataType.DateTime);
            RegisterFunction(DATEVALUE, DashboardDataType.DateTime);
            RegisterFunction(DAY, DashboardDataType.Number);
            // EMPTY maps to a null nullable type, so its registry entry is null and
            // GetFunctionReturnTypeMapping returns null rather than a type for it.
            RegisterFunction(EMPTY, default(DashboardDataType?));
            RegisterFunction(ENDOFMONTH, DashboardDataType.DateTime);
            RegisterFunction(EXP, DashboardDataType.Number);
            RegisterFunction(FALSE, DashboardDataType.Boolean);
            RegisterFunction(FIND, DashboardDataType.Number);
            RegisterFunction(FMONTH2, DashboardDataType.Number);
            RegisterFunction(FORMATDATE, DashboardDataType.String);
            RegisterFunction(FQUARTER, DashboardDataType.Number);
            RegisterFunction(FSEMESTER, DashboardDataType.Number);
            // FYEAR is mapped to String, while FYEAR2 below is mapped to Number.
            RegisterFunction(FYEAR, DashboardDataType.String);
            RegisterFunction(FYEAR2, DashboardDataType.Number);
            RegisterFunction(HOUR, DashboardDataType.Number);
            RegisterFunction(ISEMPTY, DashboardDataType.Boolean);
            // IF is the only function registered with an inference helper instead of a fixed type,
            // so its mapping is an IDashboardDataTypeInferable object that has to be handled apart
            // from a DashboardDataType value.
            RegisterFunction(IF, new IfDataTypeInferenceHelper());
            RegisterFunction(ISDATE, DashboardDataType.Boolean);
            RegisterFunction(ISDATETIME, DashboardDataType.Boolean);
            RegisterFunction(ISNUMBER, DashboardDataType.Boolean);
            RegisterFunction(ISTEXT, DashboardDataType.Boolean);
            RegisterFunction(ISTIME, DashboardDataType.Boolean);
            RegisterFunction(LEN, DashboardDataType.Number);
            RegisterFunction(LOG, DashboardDataType.Number);
            RegisterFunction(LOG10, DashboardDataType.Number);
            RegisterFunction(LOWER, DashboardDataType.String);
            RegisterFunction(MID, DashboardDataType.String);
            RegisterFunction(MILLISECOND, DashboardDataType.Number);
            RegisterFunction(MINUTE, DashboardDataType.Number);
            RegisterFunction(MOD, DashboardDataType.Number);
            RegisterFunction(MONTH, DashboardDataType.Number);
            RegisterFunction(MONTHNAME, DashboardDataType.String);
            RegisterFunction(MONTHSHORTNAME, DashboardDataType.String);
            RegisterFunction(NOT, DashboardDataType.Boolean);
            RegisterFunction(NOW, DashboardDataType.DateTime);
            RegisterFunction(OR, DashboardDataType.Boolean);
            RegisterFunction(QUARTER, DashboardDataType.Number);
            RegisterFunction(RAND, DashboardDataType.Number);
            RegisterFunction(RANDBETWEEN, DashboardDataType.Number);
            RegisterFunction(REPLACE, DashboardDataType.String);
            RegisterFunction(SECOND, DashboardDataType.Number);
            RegisterFunction(SEMESTER, DashboardDataType.Number);
            RegisterFunction(SIGN, DashboardDataType.Number);
            RegisterFunction(SORTINTERVAL, DashboardDataType.String);
            RegisterFunction(SQRT, DashboardDataType.Number);
            RegisterFunction(TIME, DashboardDataType.Time);
            RegisterFunction(TODAY, DashboardDataType.Date);
            RegisterFunction(TRIM, DashboardDataType.String);
            RegisterFunction(TRUE, DashboardDataType.Boolean);
            RegisterFunction(TRUNC, DashboardDataType.Number);
            RegisterFunction(UPPER, DashboardDataType.String);
            RegisterFunction(WEEKDAY, DashboardDataType.Number);
            RegisterFunction(WEEKNUM, DashboardDataType.Number);
            RegisterFunction(YEAR, DashboardDataType.Number);
        }

        /// <summary>
        /// Functions DashboardDataType mapping by name;
        /// May be a DashboardDataType or a Infragistics.Reveal.Core.Query.IDashboardDataTypeInferable(e.g. IfDataTypeInferenceHelper)
        /// </summary>
        private static readonly CPDictionary functionRegistry = new CPDictionary();

        /// <summary>
        /// Overload for a function whose result type is worked out by a helper; both overloads add
        /// the name to allFunctions and store the mapping under that name, differing only in the
        /// stored value.
        /// </summary>
        private static void RegisterFunction(string functionName, IDashboardDataTypeInferable typeInferenceHelper)
        {
            allFunctions.Add(functionName);
            functionRegistry[functionName] = typeInferenceHelper;
        }

        /// <summary>
        /// Stores the nullable type in an object-valued registry, so a value becomes a boxed
        /// DashboardDataType and null stays a null entry.
        /// </summary>
        private static void RegisterFunction(string functionName, DashboardDataType? returnType)
        {
            allFunctions.Add(functionName);
            functionRegistry[functionName] = returnType;
        }

        /// <summary>
        /// Returns the raw registry entry: a boxed DashboardDataType, an
        /// IDashboardDataTypeInferable for IF, or null for EMPTY. Aggregation names are not
        /// registered, so they are recognised through IsAggregateFunction instead.
        /// </summary>
        internal static object GetFunctionReturnTypeMapping(string functionName)
        {
            return functionRegistry[functionName];
        }

        /// <summary>
        /// Lower-case date part names, unlike the upper-case function names above; these are plain
        /// static fields, not readonly.
        /// </summary>
        public static string DATE_TRUNC_DATE_PART_YEAR = "year";
        public static string DATE_TRUNC_DATE_PART_SEMESTER = "semester";
        public static string DATE_TRUNC_DATE_PART_QUARTER = "quarter";
        public static string DATE_TRUNC_DATE_PART_MONTH = "month";
        public static string DATE_TRUNC_DATE_PART_WEEK = "week";
        public static string DATE_TRUNC_DATE_PART_DAY = "day";
        public static string DATE_TRUNC_DATE_PART_HOUR = "hour";
        public static string DATE_TRUNC_DATE_PART_MINUTE = "minute";

    }
}
