using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Describes a worksheet function as formulas know it: its id in the binary format, its name,
	/// its argument counts and the token classes of its result and arguments.
	/// </summary>
	/// <remarks>
	/// Functions that the binary format has no id for (those added in Excel 2007 and later, and
	/// those of the analysis add-in) are add-in functions: they are saved under id
	/// <see cref="AddInFunctionId"/> with their name.
	/// </remarks>
	internal sealed class Function
	{
		#region Constants

		/// <summary>The id under which add-in functions are saved.</summary>
		public const ushort AddInFunctionId = 255;

		private const byte VariableArguments = 255;

		#endregion // Constants

		#region Table

		// Each entry: id, name, minimum and maximum argument count, return class, argument classes
		// (the last repeats for further arguments), and flags: v = volatile, d = may create references
		// while calculating, s = selector whose unused arguments are skipped, f = needs the future
		// function prefix in .xlsx, x = an add-in function built into Excel 2007 and later, b = named with the
		// future function prefix in .xls (as is every f).
		// Classes: V value, R reference, A array.
		private static readonly string[] Table = new string[]
		{
			"0|COUNT|0|255|V|R", "1|IF|2|3|R|VR", "2|ISNA|1|1|V|V", "3|ISERROR|1|1|V|V", "4|SUM|0|255|V|R",
			"5|AVERAGE|1|255|V|R", "6|MIN|1|255|V|R", "7|MAX|1|255|V|R", "8|ROW|0|1|V|R", "9|COLUMN|0|1|V|R",
			"10|NA|0|0|V|V", "11|NPV|2|255|V|VR", "12|STDEV|1|255|V|R", "13|DOLLAR|1|2|V|V", "14|FIXED|1|3|V|V",
			"15|SIN|1|1|V|V", "16|COS|1|1|V|V", "17|TAN|1|1|V|V", "18|ATAN|1|1|V|V", "19|PI|0|0|V|V",
			"20|SQRT|1|1|V|V", "21|EXP|1|1|V|V", "22|LN|1|1|V|V", "23|LOG10|1|1|V|V", "24|ABS|1|1|V|V",
			"25|INT|1|1|V|V", "26|SIGN|1|1|V|V", "27|ROUND|2|2|V|V", "28|LOOKUP|2|3|V|VR|d", "29|INDEX|2|4|R|RV|d",
			"30|REPT|2|2|V|V", "31|MID|3|3|V|V", "32|LEN|1|1|V|V", "33|VALUE|1|1|V|V", "34|TRUE|0|0|V|V",
			"35|FALSE|0|0|V|V", "36|AND|1|255|V|R", "37|OR|1|255|V|R", "38|NOT|1|1|V|V", "39|MOD|2|2|V|V",
			"40|DCOUNT|3|3|V|R", "41|DSUM|3|3|V|R", "42|DAVERAGE|3|3|V|R", "43|DMIN|3|3|V|R", "44|DMAX|3|3|V|R",
			"45|DSTDEV|3|3|V|R", "46|VAR|1|255|V|R", "47|DVAR|3|3|V|R", "48|TEXT|2|2|V|V", "49|LINEST|1|4|A|RRV",
			"50|TREND|1|4|A|RRRV", "51|LOGEST|1|4|A|RRV", "52|GROWTH|1|4|A|RRRV", "56|PV|3|5|V|V", "57|FV|3|5|V|V",
			"58|NPER|3|5|V|V", "59|PMT|3|5|V|V", "60|RATE|3|6|V|V", "61|MIRR|3|3|V|RV", "62|IRR|1|2|V|RV",
			"63|RAND|0|0|V|V|v", "64|MATCH|2|3|V|VRR|d", "65|DATE|3|3|V|V", "66|TIME|3|3|V|V", "67|DAY|1|1|V|V",
			"68|MONTH|1|1|V|V", "69|YEAR|1|1|V|V", "70|WEEKDAY|1|2|V|V", "71|HOUR|1|1|V|V", "72|MINUTE|1|1|V|V",
			"73|SECOND|1|1|V|V", "74|NOW|0|0|V|V|v", "75|AREAS|1|1|V|R", "76|ROWS|1|1|V|R", "77|COLUMNS|1|1|V|R",
			"78|OFFSET|3|5|R|RV|vd", "82|SEARCH|2|3|V|V", "83|TRANSPOSE|1|1|A|A", "86|TYPE|1|1|V|V", "97|ATAN2|2|2|V|V",
			"98|ASIN|1|1|V|V", "99|ACOS|1|1|V|V", "100|CHOOSE|2|255|R|VR|s", "101|HLOOKUP|3|4|V|VRRV|d", "102|VLOOKUP|3|4|V|VRRV|d",
			"105|ISREF|1|1|V|R", "109|LOG|1|2|V|V", "111|CHAR|1|1|V|V", "112|LOWER|1|1|V|V", "113|UPPER|1|1|V|V",
			"114|PROPER|1|1|V|V", "115|LEFT|1|2|V|V", "116|RIGHT|1|2|V|V", "117|EXACT|2|2|V|V", "118|TRIM|1|1|V|V",
			"119|REPLACE|4|4|V|V", "120|SUBSTITUTE|3|4|V|V", "121|CODE|1|1|V|V", "124|FIND|2|3|V|V", "125|CELL|1|2|V|VR|v",
			"126|ISERR|1|1|V|V", "127|ISTEXT|1|1|V|V", "128|ISNUMBER|1|1|V|V", "129|ISBLANK|1|1|V|V", "130|T|1|1|V|R",
			"131|N|1|1|V|R", "140|DATEVALUE|1|1|V|V", "141|TIMEVALUE|1|1|V|V", "142|SLN|3|3|V|V", "143|SYD|4|4|V|V",
			"144|DDB|4|5|V|V", "148|INDIRECT|1|2|R|V|vd", "162|CLEAN|1|1|V|V", "163|MDETERM|1|1|V|A", "164|MINVERSE|1|1|A|A",
			"165|MMULT|2|2|A|A", "167|IPMT|4|6|V|V", "168|PPMT|4|6|V|V", "169|COUNTA|0|255|V|R", "183|PRODUCT|0|255|V|R",
			"184|FACT|1|1|V|V", "189|DPRODUCT|3|3|V|R", "190|ISNONTEXT|1|1|V|V", "193|STDEVP|1|255|V|R", "194|VARP|1|255|V|R",
			"195|DSTDEVP|3|3|V|R", "196|DVARP|3|3|V|R", "197|TRUNC|1|2|V|V", "198|ISLOGICAL|1|1|V|V", "199|DCOUNTA|3|3|V|R",
			"205|FINDB|2|3|V|V", "206|SEARCHB|2|3|V|V", "207|REPLACEB|4|4|V|V", "208|LEFTB|1|2|V|V", "209|RIGHTB|1|2|V|V",
			"210|MIDB|3|3|V|V", "211|LENB|1|1|V|V", "212|ROUNDUP|2|2|V|V", "213|ROUNDDOWN|2|2|V|V", "214|ASC|1|1|V|V",
			"215|DBCS|1|1|V|V", "216|RANK|2|3|V|VRV", "219|ADDRESS|2|5|V|V", "220|DAYS360|2|3|V|V", "221|TODAY|0|0|V|V|v",
			"222|VDB|5|7|V|V", "227|MEDIAN|1|255|V|R", "228|SUMPRODUCT|1|255|V|A", "229|SINH|1|1|V|V", "230|COSH|1|1|V|V",
			"231|TANH|1|1|V|V", "232|ASINH|1|1|V|V", "233|ACOSH|1|1|V|V", "234|ATANH|1|1|V|V", "235|DGET|3|3|V|R",
			"244|INFO|1|1|V|V|v", "247|DB|4|5|V|V", "252|FREQUENCY|2|2|A|R", "261|ERROR.TYPE|1|1|V|V", "269|AVEDEV|1|255|V|R",
			"270|BETADIST|3|5|V|V", "271|GAMMALN|1|1|V|V", "272|BETAINV|3|5|V|V", "273|BINOMDIST|4|4|V|V", "274|CHIDIST|2|2|V|V",
			"275|CHIINV|2|2|V|V", "276|COMBIN|2|2|V|V", "277|CONFIDENCE|3|3|V|V", "278|CRITBINOM|3|3|V|V", "279|EVEN|1|1|V|V",
			"280|EXPONDIST|3|3|V|V", "281|FDIST|3|3|V|V", "282|FINV|3|3|V|V", "283|FISHER|1|1|V|V", "284|FISHERINV|1|1|V|V",
			"285|FLOOR|2|2|V|V", "286|GAMMADIST|4|4|V|V", "287|GAMMAINV|3|3|V|V", "288|CEILING|2|2|V|V", "289|HYPGEOMDIST|4|4|V|V",
			"290|LOGNORMDIST|3|3|V|V", "291|LOGINV|3|3|V|V", "292|NEGBINOMDIST|3|3|V|V", "293|NORMDIST|4|4|V|V", "294|NORMSDIST|1|1|V|V",
			"295|NORMINV|3|3|V|V", "296|NORMSINV|1|1|V|V", "297|STANDARDIZE|3|3|V|V", "298|ODD|1|1|V|V", "299|PERMUT|2|2|V|V",
			"300|POISSON|3|3|V|V", "301|TDIST|3|3|V|V", "302|WEIBULL|4|4|V|V", "303|SUMXMY2|2|2|V|A", "304|SUMX2MY2|2|2|V|A",
			"305|SUMX2PY2|2|2|V|A", "306|CHITEST|2|2|V|A", "307|CORREL|2|2|V|A", "308|COVAR|2|2|V|A", "309|FORECAST|3|3|V|VA",
			"310|FTEST|2|2|V|A", "311|INTERCEPT|2|2|V|A", "312|PEARSON|2|2|V|A", "313|RSQ|2|2|V|A", "314|STEYX|2|2|V|A",
			"315|SLOPE|2|2|V|A", "316|TTEST|4|4|V|AAV", "317|PROB|3|4|V|AAV", "318|DEVSQ|1|255|V|R", "319|GEOMEAN|1|255|V|R",
			"320|HARMEAN|1|255|V|R", "321|SUMSQ|0|255|V|R", "322|KURT|1|255|V|R", "323|SKEW|1|255|V|R", "324|ZTEST|2|3|V|RV",
			"325|LARGE|2|2|V|RV", "326|SMALL|2|2|V|RV", "327|QUARTILE|2|2|V|RV", "328|PERCENTILE|2|2|V|RV", "329|PERCENTRANK|2|3|V|RV",
			"330|MODE|1|255|V|A", "331|TRIMMEAN|2|2|V|RV", "332|TINV|2|2|V|V", "336|CONCATENATE|1|255|V|V", "337|POWER|2|2|V|V",
			"342|RADIANS|1|1|V|V", "343|DEGREES|1|1|V|V", "344|SUBTOTAL|2|255|V|VR", "345|SUMIF|2|3|V|RVR", "346|COUNTIF|2|2|V|RV",
			"347|COUNTBLANK|1|1|V|R", "350|ISPMT|4|4|V|V", "351|DATEDIF|3|3|V|V", "354|ROMAN|1|2|V|V", "359|HYPERLINK|1|2|V|V",
			"360|PHONETIC|1|1|V|R", "361|AVERAGEA|1|255|V|R", "362|MAXA|1|255|V|R", "363|MINA|1|255|V|R", "364|STDEVPA|1|255|V|R",
			"365|VARPA|1|255|V|R", "366|STDEVA|1|255|V|R", "367|VARA|1|255|V|R",

			// Built into Excel 2007 and later; add-in functions in the binary format.
			"255|IFERROR|2|2|V|V|xb", "255|SUMIFS|3|255|V|RRV|xb", "255|COUNTIFS|2|255|V|RV|xb", "255|AVERAGEIF|2|3|V|RVR|xb",
			"255|AVERAGEIFS|3|255|V|RRV|xb", "255|EDATE|2|2|V|V|x", "255|EOMONTH|2|2|V|V|x", "255|NETWORKDAYS|2|3|V|VVR|x",
			"255|WORKDAY|2|3|V|VVR|x", "255|WEEKNUM|1|2|V|V|x", "255|YEARFRAC|2|3|V|V|x", "255|CONVERT|3|3|V|V|x",
			"255|RANDBETWEEN|2|2|V|V|vx", "255|MROUND|2|2|V|V|x", "255|QUOTIENT|2|2|V|V|x", "255|GCD|1|255|V|R|x",
			"255|LCM|1|255|V|R|x", "255|MULTINOMIAL|1|255|V|R|x", "255|SERIESSUM|4|4|V|VVVR|x", "255|SQRTPI|1|1|V|V|x",
			"255|ISEVEN|1|1|V|V|x", "255|ISODD|1|1|V|V|x", "255|FACTDOUBLE|1|1|V|V|x", "255|DELTA|1|2|V|V|x",
			"255|GESTEP|1|2|V|V|x", "255|ERF|1|2|V|V|x", "255|ERFC|1|1|V|V|x", "255|DOLLARDE|2|2|V|V|x", "255|DOLLARFR|2|2|V|V|x",
			"255|EFFECT|2|2|V|V|x", "255|NOMINAL|2|2|V|V|x", "255|XIRR|2|3|V|RRV|x", "255|XNPV|3|3|V|VRR|x",
			"255|BIN2DEC|1|1|V|V|x", "255|BIN2HEX|1|2|V|V|x", "255|BIN2OCT|1|2|V|V|x", "255|DEC2BIN|1|2|V|V|x",
			"255|DEC2HEX|1|2|V|V|x", "255|DEC2OCT|1|2|V|V|x", "255|HEX2BIN|1|2|V|V|x", "255|HEX2DEC|1|1|V|V|x",
			"255|HEX2OCT|1|2|V|V|x", "255|OCT2BIN|1|2|V|V|x", "255|OCT2DEC|1|1|V|V|x", "255|OCT2HEX|1|2|V|V|x",
			"255|COMPLEX|2|3|V|V|x", "255|IMABS|1|1|V|V|x", "255|IMAGINARY|1|1|V|V|x", "255|IMARGUMENT|1|1|V|V|x",
			"255|IMCONJUGATE|1|1|V|V|x", "255|IMCOS|1|1|V|V|x", "255|IMDIV|2|2|V|V|x", "255|IMEXP|1|1|V|V|x",
			"255|IMLN|1|1|V|V|x", "255|IMLOG10|1|1|V|V|x", "255|IMLOG2|1|1|V|V|x", "255|IMPOWER|2|2|V|V|x",
			"255|IMPRODUCT|1|255|V|R|x", "255|IMREAL|1|1|V|V|x", "255|IMSIN|1|1|V|V|x", "255|IMSQRT|1|1|V|V|x",
			"255|IMSUB|2|2|V|V|x", "255|IMSUM|1|255|V|R|x", "255|INTRATE|4|5|V|V|x",

			// Added in Excel 2010 and later; written with the future function prefix in .xlsx.
			"255|IFNA|2|2|V|V|xf", "255|IFS|2|255|V|V|xf", "255|SWITCH|3|255|V|V|xf", "255|MAXIFS|3|255|V|RRV|xf",
			"255|MINIFS|3|255|V|RRV|xf", "255|CONCAT|1|255|V|R|xf", "255|TEXTJOIN|3|255|V|VVR|xf", "255|XOR|1|255|V|R|xf",
			"255|DAYS|2|2|V|V|xf", "255|ISOWEEKNUM|1|1|V|V|xf", "255|SHEET|0|1|V|R|xf", "255|SHEETS|0|1|V|R|xf",
			"255|FORMULATEXT|1|1|V|R|xf", "255|ISFORMULA|1|1|V|R|xf", "255|BITAND|2|2|V|V|xf", "255|BITOR|2|2|V|V|xf",
			"255|BITXOR|2|2|V|V|xf", "255|BITLSHIFT|2|2|V|V|xf", "255|BITRSHIFT|2|2|V|V|xf", "255|COMBINA|2|2|V|V|xf",
			"255|ACOT|1|1|V|V|xf", "255|ACOTH|1|1|V|V|xf", "255|COT|1|1|V|V|xf", "255|COTH|1|1|V|V|xf", "255|CSC|1|1|V|V|xf",
			"255|CSCH|1|1|V|V|xf", "255|SEC|1|1|V|V|xf", "255|SECH|1|1|V|V|xf", "255|NUMBERVALUE|1|3|V|V|xf",
			"255|UNICHAR|1|1|V|V|xf", "255|UNICODE|1|1|V|V|xf", "255|GAMMA|1|1|V|V|xf", "255|GAUSS|1|1|V|V|xf",
			"255|PHI|1|1|V|V|xf", "255|PDURATION|3|3|V|V|xf", "255|RRI|3|3|V|V|xf", "255|AGGREGATE|3|255|V|VVR|xf",
			"255|NETWORKDAYS.INTL|2|4|V|VVVR|xf", "255|WORKDAY.INTL|2|4|V|VVVR|xf", "255|CEILING.MATH|1|3|V|V|xf",
			"255|FLOOR.MATH|1|3|V|V|xf", "255|ERF.PRECISE|1|1|V|V|xf", "255|ERFC.PRECISE|1|1|V|V|xf",
			"255|STDEV.S|1|255|V|R|xf", "255|STDEV.P|1|255|V|R|xf", "255|VAR.S|1|255|V|R|xf", "255|VAR.P|1|255|V|R|xf",
			"255|SKEW.P|1|255|V|R|xf", "255|MODE.SNGL|1|255|V|A|xf", "255|MODE.MULT|1|255|A|A|xf",
			"255|COVARIANCE.P|2|2|V|A|xf", "255|COVARIANCE.S|2|2|V|A|xf", "255|PERCENTILE.INC|2|2|V|RV|xf",
			"255|PERCENTILE.EXC|2|2|V|RV|xf", "255|PERCENTRANK.INC|2|3|V|RV|xf", "255|PERCENTRANK.EXC|2|3|V|RV|xf",
			"255|QUARTILE.INC|2|2|V|RV|xf", "255|QUARTILE.EXC|2|2|V|RV|xf", "255|RANK.EQ|2|3|V|VRV|xf",
			"255|RANK.AVG|2|3|V|VRV|xf", "255|BINOM.DIST|4|4|V|V|xf", "255|BINOM.DIST.RANGE|3|4|V|V|xf",
			"255|BINOM.INV|3|3|V|V|xf", "255|EXPON.DIST|3|3|V|V|xf", "255|POISSON.DIST|3|3|V|V|xf",
			"255|WEIBULL.DIST|4|4|V|V|xf", "255|PERMUTATIONA|2|2|V|V|xf", "255|CEILING.PRECISE|1|2|V|V|xf",
			"255|FLOOR.PRECISE|1|2|V|V|xf", "255|ISO.CEILING|1|2|V|V|x", "255|ARABIC|1|1|V|V|xf",
			"255|BASE|2|3|V|V|xf", "255|DECIMAL|2|2|V|V|xf",
		};

		#endregion // Table

		#region Member Variables

		private static readonly Dictionary<string, Function> FunctionsByName = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<int, Function> FunctionsById = new Dictionary<int, Function>();

		private readonly ushort _id;
		private string _name;
		private readonly byte _minParams;
		private readonly byte _maxParams;
		private readonly TokenClass _returnClass;
		private readonly TokenClass[] _parameterClasses;
		private readonly bool _isVolatile;
		private readonly bool _mayUseDynamicReferences;
		private readonly bool _isOptimizableSelector;
		private readonly bool _needsFutureFunctionPrefix;
		private readonly bool _isExcel2007OnlyFunction;
		private readonly bool _needsFutureFunctionPrefixInXls;

		/// <summary>The placeholder for a call of a user-defined add-in function; the name is given by the name token before its arguments.</summary>
		public static readonly Function AddInFunction;

		/// <summary>ERROR.TYPE.</summary>
		public static readonly Function ERROR_TYPE;

		/// <summary>SUM.</summary>
		public static readonly Function SUM;

		#endregion // Member Variables

		#region Constructors

		static Function()
		{
			foreach (string entry in Table)
			{
				Function function = Parse(entry);

				FunctionsByName[function._name] = function;

				if (function._id != AddInFunctionId)
					FunctionsById[function._id] = function;
			}

			AddInFunction = new Function(AddInFunctionId, string.Empty, 0, VariableArguments, TokenClass.Reference, new TokenClass[] { TokenClass.Reference }, true, false, false, false, false, false);
			FunctionsById[AddInFunctionId] = AddInFunction;

			ERROR_TYPE = FunctionsByName["ERROR.TYPE"];
			SUM = FunctionsByName["SUM"];
		}

		private Function(ushort id, string name, byte minParams, byte maxParams, TokenClass returnClass, TokenClass[] parameterClasses,
			bool isVolatile, bool mayUseDynamicReferences, bool isOptimizableSelector, bool needsFutureFunctionPrefix, bool isExcel2007OnlyFunction, bool needsFutureFunctionPrefixInXls)
		{
			this._id = id;
			this._name = name;
			this._minParams = minParams;
			this._maxParams = maxParams;
			this._returnClass = returnClass;
			this._parameterClasses = parameterClasses;
			this._isVolatile = isVolatile;
			this._mayUseDynamicReferences = mayUseDynamicReferences;
			this._isOptimizableSelector = isOptimizableSelector;
			this._needsFutureFunctionPrefix = needsFutureFunctionPrefix;
			this._isExcel2007OnlyFunction = isExcel2007OnlyFunction;
			this._needsFutureFunctionPrefixInXls = needsFutureFunctionPrefixInXls;
		}

		private static Function Parse(string entry)
		{
			string[] parts = entry.Split('|');
			string flags = parts.Length > 6 ? parts[6] : string.Empty;

			TokenClass[] parameterClasses = new TokenClass[parts[5].Length];
			for (int i = 0; i < parameterClasses.Length; i++)
				parameterClasses[i] = ToTokenClass(parts[5][i]);

			return new Function(
				ushort.Parse(parts[0]),
				parts[1],
				byte.Parse(parts[2]),
				byte.Parse(parts[3]),
				ToTokenClass(parts[4][0]),
				parameterClasses,
				flags.IndexOf('v') >= 0,
				flags.IndexOf('d') >= 0,
				flags.IndexOf('s') >= 0 || parts[1] == "IF",
				flags.IndexOf('f') >= 0,
				flags.IndexOf('x') >= 0,
				flags.IndexOf('f') >= 0 || flags.IndexOf('b') >= 0);
		}

		private static TokenClass ToTokenClass(char c)
		{
			switch (c)
			{
				case 'R':
					return TokenClass.Reference;
				case 'A':
					return TokenClass.Array;
				default:
					return TokenClass.Value;
			}
		}

		#endregion // Constructors

		#region Methods

		/// <summary>
		/// The function with the id <paramref name="id"/> of the binary format, or null when there is none.
		/// </summary>
		public static Function GetFunction(int id)
		{
			Function function;
			FunctionsById.TryGetValue(id, out function);
			return function;
		}

		/// <summary>
		/// The built-in function named <paramref name="name"/> (in any case), or null when there is none.
		/// </summary>
		public static Function GetFunction(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;

			Function function;
			FunctionsByName.TryGetValue(name, out function);
			return function;
		}

		/// <summary>
		/// The token class the argument at <paramref name="index"/> is expected in.
		/// </summary>
		public TokenClass GetExpectedParameterClass(int index)
		{
			if (this._parameterClasses.Length == 0)
				return TokenClass.Value;

			// Past the list the last class repeats; a list ending in a range and a value (the
			// criteria pairs of SUMIFS, COUNTIFS, AVERAGEIFS) repeats that pair.
			int last = this._parameterClasses.Length - 1;
			if (index > last && last > 0 && this._parameterClasses[last] == TokenClass.Value && this._parameterClasses[last - 1] == TokenClass.Reference)
				return this._parameterClasses[last - 1 + (index - last + 1) % 2];

			return this._parameterClasses[Math.Min(index, last)];
		}

		public override string ToString()
		{
			return this._name;
		}

		#endregion // Methods

		#region Properties

		/// <summary>The id in the binary format; <see cref="AddInFunctionId"/> for add-in functions.</summary>
		public ushort ID
		{
			get { return this._id; }
		}

		/// <summary>Whether the function is saved as an add-in function in the binary format.</summary>
		public bool IsAddIn
		{
			get { return this._id == AddInFunctionId; }
		}

		/// <summary>Whether the function is an add-in function in the binary format but built into Excel 2007 and later.</summary>
		public bool IsExcel2007OnlyFunction
		{
			get { return this._isExcel2007OnlyFunction; }
		}

		/// <summary>Whether unused arguments of the function (IF, CHOOSE) are skipped.</summary>
		public bool IsOptimizableSelector
		{
			get { return this._isOptimizableSelector; }
		}

		/// <summary>Whether the function gives a new value each time it is calculated.</summary>
		public bool IsVolatile
		{
			get { return this._isVolatile; }
		}

		/// <summary>The largest number of arguments.</summary>
		public byte MaxParams
		{
			get { return this._maxParams; }
		}

		/// <summary>Whether the function can produce references while calculating (OFFSET, INDIRECT, lookups).</summary>
		public bool MayUseDynamicReferences
		{
			get { return this._mayUseDynamicReferences; }
		}

		/// <summary>The smallest number of arguments.</summary>
		public byte MinParams
		{
			get { return this._minParams; }
		}

		/// <summary>The name of the function in upper case.</summary>
		public string Name
		{
			get { return this._name; }
			internal set { this._name = value; }
		}

		/// <summary>Whether the name of a future function is also the name of an older one, so it needs the conflict prefix.</summary>
		public bool NeedsConflictFunctionPrefix
		{
			get { return false; }
		}

		/// <summary>Whether .xlsx files name the function with the future function prefix.</summary>
		public bool NeedsFutureFunctionPrefix
		{
			get { return this._needsFutureFunctionPrefix; }
		}

		/// <summary>Whether .xls files name the function with the future function prefix.</summary>
		public bool NeedsFutureFunctionPrefixInXls
		{
			get { return this._needsFutureFunctionPrefixInXls; }
		}

		/// <summary>The token class of the function's result.</summary>
		public TokenClass ReturnClass
		{
			get { return this._returnClass; }
		}

		#endregion // Properties
	}
}
