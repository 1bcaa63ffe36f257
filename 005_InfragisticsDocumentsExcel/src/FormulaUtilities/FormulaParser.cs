/*
 * Turns formula text that starts with '=' into a postfix list of formula tokens by recursive
 * descent, one method per level of operator binding. Each level first parses its tighter operand
 * level and then appends its operator token, so operands always come before their operator in the
 * shared token list. All methods share one cursor into the text. Lookahead methods save the cursor
 * and restore it when the text does not match, which lets a digit or a name be tried as a
 * reference, then a function, then a name. The static helpers also check defined names and sheet
 * names against the same reference syntax.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities.Constants;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Reads the text of a formula, such as =SUM(A1:B2)*2, into a formula's tokens in postfix order.
	/// </summary>
	/// <remarks>
	/// The operators bind, from tightest to loosest: the reference operators (range ':', then
	/// intersection ' ', then union, which needs parentheses inside argument lists), negation,
	/// percent, '^', '*' and '/', '+' and '-', '&amp;', and the comparisons. Lists in function calls
	/// and array constants use the culture's separators: ',' and ';', or ';' and '\' when the
	/// decimal separator is a comma.
	/// </remarks>
	internal sealed class FormulaParser
	{
		#region Member Variables

		/// <summary>
		/// The full formula text, including the leading '='; every read indexes into it through
		/// _position.
		/// </summary>
		private readonly string _text;
		private readonly FormulaContext _context;
		/// <summary>
		/// Copied from the context; it picks whether references are read as A1 (with an R1C1 retry)
		/// or only as R1C1.
		/// </summary>
		private readonly CellReferenceMode _mode;
		private readonly CultureInfo _culture;
		/// <summary>
		/// External workbooks looked up by number when a sheet prefix is written as [n]; may be
		/// null.
		/// </summary>
		private readonly IList<WorkbookReferenceBase> _indexedReferences;
		/// <summary>
		/// Separates function arguments and acts as the union operator inside parentheses.
		/// </summary>
		private readonly char _argumentSeparator;
		private readonly char _decimalSeparator;
		/// <summary>
		/// The postfix output that every parse method appends to; ParseFormula copies it into the
		/// formula at the end.
		/// </summary>
		private readonly List<FormulaToken> _tokens = new List<FormulaToken>();
		/// <summary>
		/// Cursor into _text; starts at 1 to skip the '='.
		/// </summary>
		private int _position;

		/// <summary>
		/// The only error literals accepted after '#', matched as prefixes without regard to case.
		/// </summary>
		private static readonly string[] ErrorTexts = new string[] { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };

		#endregion // Member Variables

		#region Constructor

		private FormulaParser(string text, FormulaContext context, CultureInfo culture, IList<WorkbookReferenceBase> indexedReferences)
		{
			this._text = text;
			this._context = context;
			this._mode = context.CellReferenceMode;
			// The fallback is needed because a null culture reaches here when both the argument
			// and the context's culture are null.
			this._culture = culture ?? CultureInfo.CurrentCulture;
			this._indexedReferences = indexedReferences;

			string decimalSeparator = this._culture.NumberFormat.NumberDecimalSeparator;
			// An empty decimal separator falls back to '.', while the argument separator is chosen
			// from the full string, so a multi-character separator gives ','.
			this._decimalSeparator = string.IsNullOrEmpty(decimalSeparator) ? '.' : decimalSeparator[0];
			this._argumentSeparator = GetUnionOperatorResolved(decimalSeparator);
		}

		#endregion // Constructor

		#region Static Members

		/// <summary>
		/// The context formulas of <paramref name="worksheet"/> are parsed in, at the cell in
		/// <paramref name="row"/> and <paramref name="columnIndex"/> (no cell when the row is null).
		/// </summary>
		public static FormulaContext CreateFormulaContext(Workbook workbook, Worksheet worksheet, WorksheetRow row, short columnIndex,
			CultureInfo culture, CellReferenceMode cellReferenceMode, FormulaType formulaType)
		{
			// The formula is created here so that the context returned always has one, with or
			// without a sheet.
			Formula formula = Formula.CreateFormula(cellReferenceMode, formulaType);
			Sheet sheet = worksheet;

			// With no worksheet, the context carries no sheet, cell or format.
			if (sheet == null)
				return new FormulaContext(formula, cellReferenceMode, culture);

			// A null row gives -1 for both row and column, meaning no owning cell; a null workbook
			// gives the Excel2007 limits.
			return new FormulaContext(sheet, row == null ? -1 : row.Index, row == null ? -1 : columnIndex,
				workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat, formula, culture, cellReferenceMode);
		}

		/// <summary>
		/// The separator of list items (function arguments and the union operator): ',' unless the
		/// decimal separator is a comma, then ';'.
		/// </summary>
		public static char GetUnionOperatorResolved(string decimalSeparator)
		{
			return decimalSeparator == "," ? ';' : ',';
		}

		public static char GetUnionOperatorResolved(CultureInfo culture)
		{
			// Same rule as the string overload, using the culture's decimal separator, with the
			// current culture when null.
			return GetUnionOperatorResolved((culture ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator);
		}

		/// <summary>
		/// The separator of the values in a row of an array constant: ',' unless the decimal
		/// separator is a comma, then '\'.
		/// </summary>
		public static char GetMatrixValueSeparatorResolved(string decimalSeparator)
		{
			return decimalSeparator == "," ? '\\' : ',';
		}

		/// <summary>
		/// Whether <paramref name="name"/> can be the name of a defined name: it starts with a letter,
		/// underscore or backslash, has only letters, digits, underscores, periods and backslashes,
		/// and cannot be read as a cell reference or a boolean.
		/// </summary>
		public static bool IsValidNamedReference(string name, WorkbookFormat format, CultureInfo culture)
		{
			// A name is 1 to 255 characters long.
			if (string.IsNullOrEmpty(name) || name.Length > 255)
				return false;

			char first = name[0];
			// The first character cannot be a digit, period or '?', though those are allowed later
			// in the name.
			if (!char.IsLetter(first) && first != '_' && first != '\\')
				return false;

			foreach (char c in name)
			{
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != '\\' && c != '?')
					return false;
			}

			if (string.Equals(name, "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "FALSE", StringComparison.OrdinalIgnoreCase))
				return false;

			// "R" and "C" need their own check: IsR1C1CellName rejects "R" because it has no 'C',
			// and "C" because it does not start with 'R'.
			if (string.Equals(name, "R", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "C", StringComparison.OrdinalIgnoreCase))
				return false;

			int row;
			short column;
			// A name spelling a cell within the format's limits, such as ABC1, is rejected, since
			// it would read as a reference.
			if (TryParseA1CellName(name, format, out row, out column))
				return false;

			if (IsR1C1CellName(name))
				return false;

			return true;
		}

		/// <summary>
		/// Whether a worksheet name must be put in single quotes in formulas.
		/// </summary>
		public static bool ShouldWorksheetNameBeQuoted(string name)
		{
			// An empty name must be quoted.
			if (string.IsNullOrEmpty(name))
				return true;

			if (char.IsDigit(name[0]))
				return true;

			foreach (char c in name)
			{
				// Any character other than a letter, digit, '_' or '.' forces quotes; for example
				// "Sheet 1" has a space.
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
					return true;
			}

			int row;
			short column;
			// Names that look like cells, such as A1 or R1C1, are quoted; the A1 test always uses
			// the Excel2007 limits.
			return TryParseA1CellName(name, WorkbookFormat.Excel2007, out row, out column) || IsR1C1CellName(name);
		}

		/// <summary>
		/// The error value written as <paramref name="text"/> (#N/A, #DIV/0! and so on), or null.
		/// </summary>
		public static ErrorValue ParseError(string text, CultureInfo culture)
		{
			// Surrounding whitespace is trimmed before matching, so " #N/A " gives the #N/A value.
			return text == null ? null : ErrorValue.FromString(text.Trim());
		}

		/// <summary>
		/// Parses <paramref name="formula"/>; relative references count from the cell at
		/// <paramref name="originRow"/> and <paramref name="originColumn"/>. On failure the error is
		/// returned in <paramref name="error"/> and the result is null.
		/// </summary>
		public static Formula ParseFormula(string formula, CellReferenceMode cellReferenceMode, FormulaType type, WorkbookFormat format,
			CultureInfo culture, IList<WorkbookReferenceBase> indexedReferences, int originRow, short originColumn, out FormulaParseException error)
		{
			Formula result = Formula.CreateFormula(cellReferenceMode, type);
			// No sheet is known here; the origin cell is still passed so relative R1C1 parts
			// resolve from it.
			FormulaContext context = new FormulaContext((Sheet)null, originRow, originColumn, format, result, culture, cellReferenceMode);
			return ParseFormula(formula, result, context, culture, indexedReferences, out error);
		}

		/// <summary>
		/// Parses <paramref name="formulaText"/> into <paramref name="formula"/> in <paramref name="context"/>.
		/// </summary>
		internal static Formula ParseFormula(string formulaText, Formula formula, FormulaContext context, CultureInfo culture,
			IList<WorkbookReferenceBase> indexedReferences, out FormulaParseException error)
		{
			error = null;

			// A missing '=' reports the error at character 0 without creating a parser.
			if (string.IsNullOrEmpty(formulaText) || formulaText[0] != '=')
			{
				error = new FormulaParseException(0, formulaText, Utilities.GetString("LE_FormulaParseException_MissingEqualsSign"));
				return null;
			}

			// The culture falls back to the context's culture, and the constructor then falls back
			// to the current culture.
			FormulaParser parser = new FormulaParser(formulaText, context, culture ?? context.Culture, indexedReferences);
			parser._position = 1;

			try
			{
				// The top level passes false, so an unparenthesized separator is not taken as a
				// union and is left as unexpected text.
				parser.ParseExpression(false);
				parser.SkipWhitespace();

				// Anything left after the expression, such as "=1 2", is an error at the first
				// unread character.
				if (parser._position < formulaText.Length)
					throw parser.CreateError("LE_FormulaParseException_UnexpectedText");

				// The result needs at least one token.
				if (parser._tokens.Count == 0)
					throw parser.CreateError("LE_FormulaParseException_Empty");
			}
			catch (FormulaParseException ex)
			{
				error = ex;
				return null;
			}

			// The formula gets its tokens only on success, so a failed parse leaves the given
			// formula untouched.
			formula.PostfixTokenList = parser._tokens.ToArray();
			return formula;
		}

		#endregion // Static Members

		#region Expressions

		/// <summary>
		/// Comparisons are the loosest level; each loop iteration makes the operators
		/// left-associative, so "1&lt;2=TRUE" gives 1, 2, &lt;, TRUE, =. allowUnion is passed down
		/// unchanged to every tighter level.
		/// </summary>
		private void ParseExpression(bool allowUnion)
		{
			this.ParseConcatenation(allowUnion);

			while (true)
			{
				this.SkipWhitespace();
				FormulaToken op;

				// Two-character operators are tried before '<' and '>', so "<=" is not read as '<'
				// followed by '='.
				if (this.TryRead("<>")) op = NEOperator.Instance;
				else if (this.TryRead("<=")) op = LEOperator.Instance;
				else if (this.TryRead(">=")) op = GEOperator.Instance;
				else if (this.TryRead("=")) op = EQOperator.Instance;
				else if (this.TryRead("<")) op = LTOperator.Instance;
				else if (this.TryRead(">")) op = GTOperator.Instance;
				else return;

				this.ParseConcatenation(allowUnion);
				this._tokens.Add(op);
			}
		}

		/// <summary>
		/// "A"&amp;"B"&amp;"C" gives "A", "B", &amp;, "C", &amp;.
		/// </summary>
		private void ParseConcatenation(bool allowUnion)
		{
			this.ParseAdditive(allowUnion);

			while (true)
			{
				this.SkipWhitespace();
				if (!this.TryRead("&"))
					return;

				this.ParseAdditive(allowUnion);
				this._tokens.Add(ConcatOperator.Instance);
			}
		}

		/// <summary>
		/// For "1+2*3" the multiplicative level runs first on both sides, giving 1, 2, 3, *, +;
		/// "1-2-3" gives 1, 2, -, 3, -.
		/// </summary>
		private void ParseAdditive(bool allowUnion)
		{
			this.ParseMultiplicative(allowUnion);

			while (true)
			{
				this.SkipWhitespace();
				FormulaToken op;

				if (this.TryRead("+")) op = AddOperator.Instance;
				else if (this.TryRead("-")) op = SubOperator.Instance;
				else return;

				this.ParseMultiplicative(allowUnion);
				this._tokens.Add(op);
			}
		}

		private void ParseMultiplicative(bool allowUnion)
		{
			this.ParsePower(allowUnion);

			while (true)
			{
				this.SkipWhitespace();
				FormulaToken op;

				if (this.TryRead("*")) op = MulOperator.Instance;
				else if (this.TryRead("/")) op = DivOperator.Instance;
				else return;

				this.ParsePower(allowUnion);
				this._tokens.Add(op);
			}
		}

		/// <summary>
		/// Left-associative like the other binary levels: "2^3^2" gives 2, 3, ^, 2, ^.
		/// </summary>
		private void ParsePower(bool allowUnion)
		{
			this.ParsePercent(allowUnion);

			while (true)
			{
				this.SkipWhitespace();
				if (!this.TryRead("^"))
					return;

				this.ParsePercent(allowUnion);
				this._tokens.Add(PowerOperator.Instance);
			}
		}

		/// <summary>
		/// A postfix operator: each '%' appends one token after its operand, so "50%%" gives 50, %,
		/// %.
		/// </summary>
		private void ParsePercent(bool allowUnion)
		{
			this.ParseUnary(allowUnion);

			while (true)
			{
				this.SkipWhitespace();
				if (!this.TryRead("%"))
					return;

				this._tokens.Add(PercentOperator.Instance);
			}
		}

		/// <summary>
		/// Signs bind tighter than '%' and '^' because this level sits under them; "-2^2" gives 2,
		/// unary minus, 2, ^, so the negation is applied before the power.
		/// </summary>
		private void ParseUnary(bool allowUnion)
		{
			this.SkipWhitespace();

			// The recursion allows repeated signs: "--1" gives 1, unary minus, unary minus.
			if (this.TryRead("-"))
			{
				this.ParseUnary(allowUnion);
				this._tokens.Add(UminusOperator.Instance);
				return;
			}

			if (this.TryRead("+"))
			{
				this.ParseUnary(allowUnion);
				this._tokens.Add(UplusOperator.Instance);
				return;
			}

			this.ParseUnion(allowUnion);
		}

		/// <summary>
		/// Only inside parentheses is allowUnion true, so in "=(A1,B1)" the separator joins A1 and
		/// B1 with a union token, while in SUM(A1,B1) it separates the arguments.
		/// </summary>
		private void ParseUnion(bool allowUnion)
		{
			this.ParseIntersection();

			if (!allowUnion)
				return;

			while (true)
			{
				this.SkipWhitespace();
				if (!this.TryRead(this._argumentSeparator.ToString()))
					return;

				this.ParseIntersection();
				this._tokens.Add(UnionOperator.Instance);
			}
		}

		/// <summary>
		/// Whitespace is the operator here, so the position before it is saved and restored when no
		/// operand follows; "A1 B1" gives A1, B1, intersection, while "A1 + B1" falls back and
		/// leaves the space for SkipWhitespace.
		/// </summary>
		private void ParseIntersection()
		{
			this.ParseRange();

			while (true)
			{
				// A space between two references intersects them.
				int start = this._position;
				// The whitespace must exist and be followed by a letter, '$', '_', a quote, '(',
				// '[' or '\'; digits are not in the list, so "1 2" is no intersection.
				if (!this.SkipWhitespace() || !this.StartsOperand())
				{
					this._position = start;
					return;
				}

				this.ParseRange();
				this._tokens.Add(IsectOperator.Instance);
			}
		}

		/// <summary>
		/// The position is saved before the whitespace so that, when no ':' follows, the space is
		/// left for ParseIntersection to see.
		/// </summary>
		private void ParseRange()
		{
			this.ParsePrimary();

			while (true)
			{
				int start = this._position;
				this.SkipWhitespace();

				if (!this.TryRead(":"))
				{
					this._position = start;
					return;
				}

				// Spaces are allowed around ':', so "A1 : B2" is a range.
				this.SkipWhitespace();
				this.ParsePrimary();
				this._tokens.Add(RangeOperator.Instance);
			}
		}

		private bool StartsOperand()
		{
			if (this._position >= this._text.Length)
				return false;

			char c = this._text[this._position];
			return char.IsLetter(c) || c == '$' || c == '_' || c == '\'' || c == '(' || c == '[' || c == '\\';
		}

		#endregion // Expressions

		#region Operands

		/// <summary>
		/// Picks the operand by its first character: parentheses, string, array, error, number,
		/// then reference, then name, function or boolean.
		/// </summary>
		private void ParsePrimary()
		{
			this.SkipWhitespace();

			if (this._position >= this._text.Length)
				throw this.CreateError("LE_FormulaParseException_MissingOperand");

			char c = this._text[this._position];

			// The inner expression may contain unions; a ParenToken goes after the inner tokens,
			// so "(1+2)" gives 1, 2, +, paren.
			if (c == '(')
			{
				this._position++;
				this.ParseExpression(true);
				this.SkipWhitespace();
				this.Expect(")");
				this._tokens.Add(new ParenToken());
				return;
			}

			if (c == '"')
			{
				this._tokens.Add(new StrToken(this.ReadString()));
				return;
			}

			if (c == '{')
			{
				this._tokens.Add(this.ReadArray());
				return;
			}

			if (c == '#')
			{
				ErrorValue error = this.ReadError();
				this._tokens.Add(new ErrToken(error));
				return;
			}

			// The digit branch tries a reference only in A1 mode, so in R1C1 mode text starting
			// with a digit is always a number.
			if (char.IsDigit(c) || c == this._decimalSeparator)
			{
				// A row range such as 1:3 reads as a reference, not as a number.
				if (this._mode == CellReferenceMode.A1 && this.TryParseReference())
					return;

				// Only digits and the decimal separator are read; the sign of "-5" has already
				// been turned into a unary minus.
				this.AddNumber(this.ReadNumber());
				return;
			}

			if (this.TryParseReference())
				return;

			// ReadName may return an empty string, which is allowed only when '[' follows for a
			// structured reference.
			string name = this.ReadName();

			// A table name, or none for the table of the formula's cell, followed by '[' is a
			// structured reference.
			if (this.Peek() == '[')
			{
				this._tokens.Add(this.ReadStructuredReference(name));
				return;
			}

			if (name.Length == 0)
				throw this.CreateError("LE_FormulaParseException_UnexpectedText");

			this.SkipWhitespace();

			// Whitespace is skipped first, so "SUM (1)" is still a function call.
			if (this._position < this._text.Length && this._text[this._position] == '(')
			{
				this._position++;
				this.ParseFunction(name);
				return;
			}

			// TRUE and FALSE are recognized only without a following '(', so TRUE() takes the
			// function branch.
			if (string.Equals(name, "TRUE", StringComparison.OrdinalIgnoreCase))
			{
				this._tokens.Add(BoolToken.TrueInstance);
				return;
			}

			if (string.Equals(name, "FALSE", StringComparison.OrdinalIgnoreCase))
			{
				this._tokens.Add(BoolToken.FalseInstance);
				return;
			}

			// Any other name becomes a reference to a defined name, resolved later through the
			// context.
			this._tokens.Add(new NameToken(name, this._context, NameType.Name, false));
		}

		/// <summary>
		/// Called after the '(' has been consumed; reads arguments up to the matching ')' and
		/// appends the function token after them.
		/// </summary>
		private void ParseFunction(string name)
		{
			string functionName = name;

			// A file prefix is removed before lookup: "_xlfn._xlws." is 12 characters, "_xlfn." 6
			// and "_xll." 5, so "_xlfn.ABC" is looked up as "ABC".
			if (functionName.StartsWith("_xlfn._xlws.", StringComparison.OrdinalIgnoreCase))
				functionName = functionName.Substring(12);
			else if (functionName.StartsWith("_xlfn.", StringComparison.OrdinalIgnoreCase))
				functionName = functionName.Substring(6);
			else if (functionName.StartsWith("_xll.", StringComparison.OrdinalIgnoreCase))
				functionName = functionName.Substring(5);

			Function function = Function.GetFunction(functionName);

			// A function the format does not know, or one it stores as an add-in, is called as an
			// add-in function: its name goes before its arguments.
			if (function == null || function.IsAddIn)
				this._tokens.Add(new NameToken(functionName, this._context, NameType.AddInFunctionName, false));

			int argumentCount = 0;
			this.SkipWhitespace();

			// "F( )" reads as a call with zero arguments.
			if (!this.TryRead(")"))
			{
				while (true)
				{
					this.SkipWhitespace();

					// An empty argument is a missing argument.
					if (this.Peek() == this._argumentSeparator || this.Peek() == ')')
						this._tokens.Add(MissArgToken.Instance);
					else
						this.ParseExpression(false);

					argumentCount++;
					this.SkipWhitespace();

					if (this.TryRead(")"))
						break;

					// After an argument, only the separator or ')' may follow.
					this.Expect(this._argumentSeparator.ToString());
				}
			}

			// An unknown function has no argument limits to check and is called through the add-in
			// function entry with its counted arguments.
			if (function == null)
			{
				this._tokens.Add(new FunctionVOperator(Function.AddInFunction, (byte)argumentCount));
				return;
			}

			// Checked after all arguments are read, so the error position is the end of the call.
			if (argumentCount < function.MinParams || argumentCount > function.MaxParams)
				throw this.CreateError("LE_FormulaParseException_WrongArgumentCount");

			// Only a non-add-in function with a fixed argument count is written without a count;
			// all others record how many arguments they got.
			if (function.MinParams == function.MaxParams && !function.IsAddIn)
				this._tokens.Add(new FunctionOperator(function));
			else
				this._tokens.Add(new FunctionVOperator(function, (byte)argumentCount));
		}

		private void AddNumber(double number)
		{
			// Whole numbers from 0 to 65535 use the smaller integer token: 5 becomes an IntToken,
			// while 2.5 and 70000 become NumberTokens.
			if (number >= 0 && number <= ushort.MaxValue && number == Math.Floor(number))
				this._tokens.Add(new IntToken((ushort)number));
			else
				this._tokens.Add(new NumberToken(number));
		}

		/// <summary>
		/// Reads digits and decimal separators, then an optional exponent, and parses the span with
		/// the parser's culture.
		/// </summary>
		private double ReadNumber()
		{
			int start = this._position;

			while (this._position < this._text.Length && (char.IsDigit(this._text[this._position]) || this._text[this._position] == this._decimalSeparator))
				this._position++;

			// An 'E' counts only if digits follow, with an optional sign; in "1E" the position
			// returns to the 'E', leaving it unread.
			if (this._position < this._text.Length && (this._text[this._position] == 'E' || this._text[this._position] == 'e'))
			{
				int exponentStart = this._position;
				this._position++;

				if (this._position < this._text.Length && (this._text[this._position] == '+' || this._text[this._position] == '-'))
					this._position++;

				if (this._position < this._text.Length && char.IsDigit(this._text[this._position]))
				{
					while (this._position < this._text.Length && char.IsDigit(this._text[this._position]))
						this._position++;
				}
				else
				{
					this._position = exponentStart;
				}
			}

			double value;
			string text = this._text.Substring(start, this._position - start);
			// A span such as "1.2.3" reads as one span and then fails here.
			if (!double.TryParse(text, NumberStyles.Float, this._culture, out value))
				throw this.CreateError("LE_FormulaParseException_InvalidNumber");

			return value;
		}

		/// <summary>
		/// Called with the position on the opening quote; a doubled quote inside the string is one
		/// quote, so "a""b" gives a"b.
		/// </summary>
		private string ReadString()
		{
			StringBuilder sb = new StringBuilder();
			this._position++;

			while (true)
			{
				// Reaching the end of the text before the closing quote is an error.
				if (this._position >= this._text.Length)
					throw this.CreateError("LE_FormulaParseException_UnterminatedString");

				char c = this._text[this._position++];

				if (c == '"')
				{
					if (this._position < this._text.Length && this._text[this._position] == '"')
					{
						sb.Append('"');
						this._position++;
						continue;
					}

					return sb.ToString();
				}

				sb.Append(c);
			}
		}

		/// <summary>
		/// Returns the matched error and moves past it; text after '#' matching none of the list is
		/// an error.
		/// </summary>
		private ErrorValue ReadError()
		{
			foreach (string errorText in ErrorTexts)
			{
				if (string.Compare(this._text, this._position, errorText, 0, errorText.Length, StringComparison.OrdinalIgnoreCase) == 0)
				{
					this._position += errorText.Length;
					return ErrorValue.FromString(errorText);
				}
			}

			throw this.CreateError("LE_FormulaParseException_InvalidError");
		}

		/// <summary>
		/// Rows are split by ';' and values within a row by ',' or, with a comma decimal separator,
		/// by '\'.
		/// </summary>
		private ArrayToken ReadArray()
		{
			char columnSeparator = GetMatrixValueSeparatorResolved(this._decimalSeparator.ToString());
			List<Constant[]> rows = new List<Constant[]>();
			List<Constant> row = new List<Constant>();

			this._position++;

			while (true)
			{
				this.SkipWhitespace();
				// Every slot must hold a constant, so "{}" or "{1,}" fails in ReadConstant.
				row.Add(this.ReadConstant());
				this.SkipWhitespace();

				if (this.TryRead("}"))
					break;

				if (this.TryRead(columnSeparator.ToString()))
					continue;

				if (this.TryRead(";"))
				{
					rows.Add(row.ToArray());
					row = new List<Constant>();
					continue;
				}

				throw this.CreateError("LE_FormulaParseException_InvalidArray");
			}

			rows.Add(row.ToArray());

			// All rows must have the width of the first row; "{1,2;3}" is an error.
			int width = rows[0].Length;
			foreach (Constant[] r in rows)
			{
				if (r.Length != width)
					throw this.CreateError("LE_FormulaParseException_InvalidArray");
			}

			// ArrayToken holds its values column by column: values[column][row].
			Constant[][] columns = new Constant[width][];
			// Transposes the rows: "{1,2;3,4}" reads as rows [1,2] and [3,4] and is stored as
			// columns [1,3] and [2,4].
			for (int c = 0; c < width; c++)
			{
				columns[c] = new Constant[rows.Count];
				for (int r = 0; r < rows.Count; r++)
					columns[c][r] = rows[r][c];
			}

			return new ArrayToken(columns);
		}

		/// <summary>
		/// Array items can only be literals: strings, errors, signed numbers and TRUE or FALSE.
		/// </summary>
		private Constant ReadConstant()
		{
			char c = this.Peek();

			if (c == '"')
				return new StringConstant(this.ReadString());

			if (c == '#')
				return new ErrorConstant(this.ReadError());

			bool negative = false;
			if (c == '-' || c == '+')
			{
				// The sign is applied to the number itself, since arrays hold no operators; "-"
				// not followed by a number falls through to the name check and fails.
				negative = c == '-';
				this._position++;
				c = this.Peek();
			}

			if (char.IsDigit(c) || c == this._decimalSeparator)
			{
				double number = this.ReadNumber();
				return new NumberConstant(negative ? -number : number);
			}

			string name = this.ReadName();
			if (string.Equals(name, "TRUE", StringComparison.OrdinalIgnoreCase))
				return new BooleanConstant(true);

			if (string.Equals(name, "FALSE", StringComparison.OrdinalIgnoreCase))
				return new BooleanConstant(false);

			throw this.CreateError("LE_FormulaParseException_InvalidArray");
		}

		/// <summary>
		/// Reads the brackets of Table1[Amount], Table1[[#Headers],[Amount]], [@Amount] and the
		/// like, where ' escapes the character after it; '@' is kept as Excel writes it in files,
		/// [#This Row]. A table not found yet (one of a file still loading) is found when used.
		/// </summary>
		private StructuredTableReference ReadStructuredReference(string tableName)
		{
			// The position moves past the opening '['; the loop below ends with it just past the
			// matching ']'.
			int start = ++this._position;

			for (int depth = 1; depth > 0; this._position++)
			{
				if (this._position >= this._text.Length)
					throw this.CreateError("LE_FormulaParseException_Expected");

				char c = this._text[this._position];
				// The quote skips the next character, so an escaped bracket does not change the
				// depth.
				if (c == '\'')
					this._position++;
				else if (c == '[')
					depth++;
				else if (c == ']')
					depth--;
			}

			// The outer brackets are removed: "Table1[Amount]" gives "Amount".
			string inner = this._text.Substring(start, this._position - 1 - start);
			if (inner.StartsWith("@", StringComparison.Ordinal))
				inner = inner.Length == 1 ? "#This Row" : "[#This Row]," + (inner[1] == '[' ? inner.Substring(1) : "[" + inner.Substring(1) + "]");

			object table = WorksheetTableCollection.FindTable(this._context.Workbook, tableName);
			if (table == null)
				table = new NamedReferenceUnconnected(tableName.Length == 0 ? null : tableName, this._context.Format, NameType.Name, false);

			return new StructuredTableReference(table, inner, null, TokenClass.Reference);
		}

		/// <summary>
		/// Reads letters, digits, '_', '.', '\' and '?'; returns an empty string when none are at
		/// the position.
		/// </summary>
		private string ReadName()
		{
			int start = this._position;

			while (this._position < this._text.Length)
			{
				char c = this._text[this._position];

				if (char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '\\' || c == '?')
					this._position++;
				else
					break;
			}

			return this._text.Substring(start, this._position - start);
		}

		#endregion // Operands

		#region References

		/// <summary>
		/// Reads a reference, with its sheet if it has one, and adds its token. The position is
		/// left unchanged when the text there is not a reference.
		/// </summary>
		private bool TryParseReference()
		{
			int start = this._position;
			WorksheetReference worksheetReference = null;
			bool hasSheet = false;

			string firstSheet, lastSheet, fileName;
			if (this.TryReadSheetPrefix(out fileName, out firstSheet, out lastSheet))
			{
				hasSheet = true;
				worksheetReference = this.GetWorksheetReference(fileName, firstSheet, lastSheet);
			}

			// Kept so a failed cell read after a sheet prefix can retry the same text as a name.
			int afterSheet = this._position;

			// #REF! after a sheet name is a reference to a deleted range.
			if (hasSheet && this.Peek() == '#')
			{
				// The error literal is read only to move past it.
				this.ReadError();
				this._tokens.Add(new RefErr3dToken(worksheetReference, new CellAddress(0, false, 0, false), TokenClass.Reference));
				return true;
			}

			CellAddress first;
			CellAddressRange range;
			// "A1B" does not count as a cell, because more name characters follow, so it is later
			// read as a name.
			if (this.TryReadCellOrRange(out first, out range))
			{
				// A name followed by '(' is a function, not a reference (LOG10 and the like).
				if (!hasSheet && this.Peek() == '(')
				{
					this._position = start;
					return false;
				}

				if (range != null)
				{
					this._tokens.Add(hasSheet
						? (FormulaToken)new Area3DToken(worksheetReference, range, TokenClass.Reference)
						: new AreaToken(range, TokenClass.Reference));
				}
				else
				{
					this._tokens.Add(hasSheet
						? (FormulaToken)new Ref3DToken(worksheetReference, first, TokenClass.Reference)
						: new RefToken(first, TokenClass.Reference));
				}

				return true;
			}

			// Without a sheet, text that is no cell is left for ParsePrimary to read as a
			// function, name or boolean.
			if (hasSheet)
			{
				// A name on another sheet or in another workbook.
				this._position = afterSheet;
				string name = this.ReadName();

				if (name.Length > 0)
				{
					// Only the first sheet is passed; a last sheet from a prefix such as
					// Sheet1:Sheet3 is not used for names.
					NameXToken nameToken = new NameXToken(fileName, firstSheet, name, this._context, NameType.Name, false);
					this._tokens.Add(nameToken);
					return true;
				}
			}

			// Restoring the position also undoes a sheet prefix that was read, so ParsePrimary
			// starts over.
			this._position = start;
			return false;
		}

		private WorksheetReference GetWorksheetReference(string fileName, string firstSheet, string lastSheet)
		{
			WorkbookReferenceBase workbookReference = null;

			if (fileName != null)
			{
				int index;
				// A file written as a number, as in "[1]Sheet1!A1", selects index 1 of the indexed
				// references when it is in range; any other file name is looked up in the
				// workbook.
				if (this._indexedReferences != null && int.TryParse(fileName, NumberStyles.None, CultureInfo.InvariantCulture, out index)
					&& index >= 0 && index < this._indexedReferences.Count)
				{
					workbookReference = this._indexedReferences[index];
				}
				else if (this._context.Workbook != null)
				{
					workbookReference = this._context.Workbook.GetWorkbookReference(fileName);
				}
			}
			else if (this._context.Workbook != null)
			{
				workbookReference = this._context.Workbook.CurrentWorkbookReference;
			}

			// With no workbook to resolve against, references are kept by their names; a last
			// sheet makes a reference spanning both sheets.
			if (workbookReference == null)
			{
				WorksheetReferenceSingle unconnected = new WorksheetReferenceSingleUnconnected(fileName, firstSheet);

				if (lastSheet == null)
					return unconnected;

				return new WorksheetReferenceMulti(unconnected, new WorksheetReferenceSingleUnconnected(fileName, lastSheet));
			}

			return workbookReference.GetWorksheetReference(firstSheet, lastSheet);
		}

		/// <summary>
		/// Reads [file]Sheet1!, 'Sheet 1'!, Sheet1:Sheet3! and the like.
		/// </summary>
		private bool TryReadSheetPrefix(out string fileName, out string firstSheet, out string lastSheet)
		{
			int start = this._position;
			fileName = null;
			firstSheet = null;
			lastSheet = null;

			// A quoted prefix may hold spaces and other characters, including the file and sheet
			// range, as in '[Book 1]Sheet 1'!.
			if (this.Peek() == '\'')
			{
				string quoted = this.ReadQuoted();

				if (quoted == null || this.Peek() != '!')
				{
					this._position = start;
					return false;
				}

				this._position++;
				SplitSheetText(quoted, out fileName, out firstSheet, out lastSheet);
				return true;
			}

			StringBuilder sb = new StringBuilder();

			if (this.Peek() == '[')
			{
				// The bracketed file part is copied with its brackets, for SplitSheetText to take
				// apart.
				int close = this._text.IndexOf(']', this._position);
				if (close < 0)
					return false;

				sb.Append(this._text, this._position, close - this._position + 1);
				this._position = close + 1;
			}

			while (this._position < this._text.Length)
			{
				char c = this._text[this._position];

				// ':' is accepted so "Sheet1:Sheet3!" reads as a sheet range; text such as "A1:B2"
				// is also consumed here but is given back when no '!' follows.
				if (char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == ':')
				{
					sb.Append(c);
					this._position++;
				}
				else
				{
					break;
				}
			}

			if (this.Peek() != '!' || sb.Length == 0)
			{
				this._position = start;
				return false;
			}

			this._position++;
			SplitSheetText(sb.ToString(), out fileName, out firstSheet, out lastSheet);
			return true;
		}

		private static void SplitSheetText(string text, out string fileName, out string firstSheet, out string lastSheet)
		{
			fileName = null;

			// "[Book1]Sheet1:Sheet3" gives file Book1, first sheet Sheet1 and last sheet Sheet3.
			if (text.StartsWith("[", StringComparison.Ordinal))
			{
				int close = text.IndexOf(']');
				fileName = text.Substring(1, close - 1);
				text = text.Substring(close + 1);
			}

			int colon = text.IndexOf(':');
			if (colon < 0)
			{
				firstSheet = text;
				lastSheet = null;
			}
			else
			{
				firstSheet = text.Substring(0, colon);
				lastSheet = text.Substring(colon + 1);
			}

			// Text such as "[Book1]" with no sheet gives a null first sheet rather than an empty
			// one.
			if (firstSheet.Length == 0 && fileName != null)
				firstSheet = null;
		}

		/// <summary>
		/// Called on the opening quote; a doubled quote is one quote, and the position stops after
		/// the closing quote. Returns null when no closing quote is found.
		/// </summary>
		private string ReadQuoted()
		{
			StringBuilder sb = new StringBuilder();
			this._position++;

			while (this._position < this._text.Length)
			{
				char c = this._text[this._position++];

				if (c == '\'')
				{
					if (this.Peek() == '\'')
					{
						sb.Append('\'');
						this._position++;
						continue;
					}

					return sb.ToString();
				}

				sb.Append(c);
			}

			return null;
		}

		/// <summary>
		/// Reads a cell (A1), a region (A1:B2), whole columns (A:B) or whole rows (1:2), in the
		/// parser's reference mode. The position is left unchanged when there is none.
		/// </summary>
		private bool TryReadCellOrRange(out CellAddress cell, out CellAddressRange range)
		{
			int start = this._position;
			cell = null;
			range = null;

			WorkbookFormat format = this._context.Format;
			// Whole-column and whole-row ranges run to these last indexes, which depend on the
			// format.
			int maxRow = Workbook.GetMaxRowCount(format) - 1;
			short maxColumn = (short)(Workbook.GetMaxColumnCount(format) - 1);

			if (this._mode == CellReferenceMode.R1C1)
				return this.TryReadR1C1(out cell, out range);

			CellAddress first = this.ReadA1Cell(format);
			if (first != null)
			{
				int afterFirst = this._position;

				if (this.TryRead(":"))
				{
					CellAddress second = this.ReadA1Cell(format);
					// A second cell followed by more name characters undoes only the ':' part, and
					// the first cell is then checked alone.
					if (second != null && !this.IsNameCharacter(this.Peek()))
					{
						range = new CellAddressRange(first, second);
						return true;
					}

					this._position = afterFirst;
				}

				// R1C1 text such as R2C3 is no A1 reference and no name, so it is read as R1C1.
				if (this.IsNameCharacter(this.Peek()))
				{
					// For "R2C3", the A1 read takes column R and row 2, and the following 'C'
					// sends the text to the R1C1 reader.
					this._position = start;
					return this.TryReadR1C1(out cell, out range);
				}

				cell = first;
				return true;
			}

			// Whole columns (A:B) or whole rows (1:3).
			int column1, column2;
			bool column1Relative, column2Relative;
			// "A:B" gives rows 0 to the last row, with both rows absolute; a '$' before a column
			// makes that column absolute.
			if (this.TryReadColumnPart(format, out column1, out column1Relative) && this.TryRead(":")
				&& this.TryReadColumnPart(format, out column2, out column2Relative) && !this.IsNameCharacter(this.Peek()))
			{
				range = new CellAddressRange(
					new CellAddress(0, false, (short)column1, column1Relative),
					new CellAddress(maxRow, false, (short)column2, column2Relative));
				return true;
			}

			this._position = start;

			int row1, row2;
			bool row1Relative, row2Relative;
			// "1:3" gives rows 0 to 2 across columns 0 to the last column.
			if (this.TryReadRowPart(format, out row1, out row1Relative) && this.TryRead(":")
				&& this.TryReadRowPart(format, out row2, out row2Relative) && !this.IsNameCharacter(this.Peek()))
			{
				range = new CellAddressRange(
					new CellAddress(row1, row1Relative, 0, false),
					new CellAddress(row2, row2Relative, maxColumn, false));
				return true;
			}

			this._position = start;
			// Text that is no A1 cell or whole range is still tried as R1C1, so even in A1 mode
			// "RC" or "R[1]C" is read as a reference.
			return this.TryReadR1C1(out cell, out range);
		}

		private CellAddress ReadA1Cell(WorkbookFormat format)
		{
			int start = this._position;
			int column, row;
			bool columnRelative, rowRelative;

			// Both parts are needed; "A" alone or "1" alone is no cell, and the position is
			// restored.
			if (this.TryReadColumnPart(format, out column, out columnRelative) && this.TryReadRowPart(format, out row, out rowRelative))
				return new CellAddress(row, rowRelative, (short)column, columnRelative);

			this._position = start;
			return null;
		}

		private bool TryReadColumnPart(WorkbookFormat format, out int column, out bool isRelative)
		{
			int start = this._position;
			// A leading '$' marks the part absolute; a bare "$" with no letters fails.
			isRelative = !this.TryRead("$");
			column = 0;
			int letters = 0;

			// Reads up to four letters, case-insensitive, as a base-26 number: "A" is 1, "Z" 26,
			// "AB" 1*26+2 = 28.
			while (this._position < this._text.Length && letters < 4)
			{
				char c = char.ToUpperInvariant(this._text[this._position]);
				if (c < 'A' || c > 'Z')
					break;

				column = column * 26 + (c - 'A' + 1);
				letters++;
				this._position++;
			}

			// Makes the index 0-based, so "AB" becomes 27.
			column--;

			if (letters == 0 || column >= Workbook.GetMaxColumnCount(format))
			{
				this._position = start;
				return false;
			}

			return true;
		}

		private bool TryReadRowPart(WorkbookFormat format, out int row, out bool isRelative)
		{
			int start = this._position;
			isRelative = !this.TryRead("$");
			row = 0;
			int digits = 0;

			// Reads up to eight digits; rows are 1-based in the text and 0-based in the result, so
			// "0" fails and "10" becomes 9.
			while (this._position < this._text.Length && char.IsDigit(this._text[this._position]) && digits < 8)
			{
				row = row * 10 + (this._text[this._position] - '0');
				digits++;
				this._position++;
			}

			row--;

			if (digits == 0 || row < 0 || row >= Workbook.GetMaxRowCount(format))
			{
				this._position = start;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same shape as the A1 read: one cell, or two joined by ':', with no name character after
		/// them.
		/// </summary>
		private bool TryReadR1C1(out CellAddress cell, out CellAddressRange range)
		{
			int start = this._position;
			cell = null;
			range = null;

			CellAddress first = this.ReadR1C1Cell();
			if (first == null || this.IsNameCharacter(this.Peek()))
			{
				this._position = start;
				return false;
			}

			int afterFirst = this._position;
			if (this.TryRead(":"))
			{
				CellAddress second = this.ReadR1C1Cell();
				if (second != null && !this.IsNameCharacter(this.Peek()))
				{
					range = new CellAddressRange(first, second);
					return true;
				}

				this._position = afterFirst;
			}

			cell = first;
			return true;
		}

		/// <summary>
		/// Reads R2C3, R[1]C[-1], RC and the like; relative parts are resolved from the owning cell.
		/// </summary>
		private CellAddress ReadR1C1Cell()
		{
			if (char.ToUpperInvariant(this.Peek()) != 'R')
				return null;

			this._position++;
			int row;
			bool rowRelative;
			// A missing or malformed row part makes the whole cell fail; the callers restore the
			// position.
			if (!this.ReadR1C1Part(this._context.OwningCellAddress.RowIndex, out row, out rowRelative))
				return null;

			if (char.ToUpperInvariant(this.Peek()) != 'C')
				return null;

			this._position++;
			int column;
			bool columnRelative;
			if (!this.ReadR1C1Part(this._context.OwningCellAddress.ColumnIndex, out column, out columnRelative))
				return null;

			return new CellAddress(row, rowRelative, (short)column, columnRelative);
		}

		/// <summary>
		/// Three forms: "[n]" is an offset from the origin, digits are an absolute 1-based index,
		/// and nothing at all means the origin itself.
		/// </summary>
		private bool ReadR1C1Part(int origin, out int index, out bool isRelative)
		{
			index = 0;
			isRelative = true;
			int offset = 0;

			if (this.TryRead("["))
			{
				// With the owning cell at row 4, "R[1]" gives row 5 and "R[-1]" row 3, still
				// marked relative.
				int sign = this.TryRead("-") ? -1 : 1;
				int digits = 0;

				while (char.IsDigit(this.Peek()))
				{
					offset = offset * 10 + (this._text[this._position++] - '0');
					digits++;
				}

				// "[]" and a missing ']' both fail.
				if (digits == 0 || !this.TryRead("]"))
					return false;

				offset *= sign;
			}
			else if (char.IsDigit(this.Peek()))
			{
				int number = 0;
				while (char.IsDigit(this.Peek()))
					number = number * 10 + (this._text[this._position++] - '0');

				isRelative = false;
				index = number - 1;
				// "R0" gives index -1 and fails.
				return index >= 0;
			}

			// An origin of -1 (no owning cell) counts from 0, so "R[2]" gives row 2.
			index = Math.Max(0, origin) + offset;
			return true;
		}

		/// <summary>
		/// Checks that the whole string is one A1 cell such as "$AB$12", which gives column 27 and
		/// row 11; trailing characters fail it.
		/// </summary>
		private static bool TryParseA1CellName(string text, WorkbookFormat format, out int row, out short column)
		{
			row = -1;
			column = -1;

			int i = 0;
			if (i < text.Length && text[i] == '$')
				i++;

			int columnValue = 0, letters = 0;
			while (i < text.Length && char.IsLetter(text[i]) && letters < 4)
			{
				char c = char.ToUpperInvariant(text[i]);
				if (c < 'A' || c > 'Z')
					return false;

				columnValue = columnValue * 26 + (c - 'A' + 1);
				letters++;
				i++;
			}

			if (letters == 0)
				return false;

			if (i < text.Length && text[i] == '$')
				i++;

			int rowValue = 0, digits = 0;
			while (i < text.Length && char.IsDigit(text[i]) && digits < 8)
			{
				rowValue = rowValue * 10 + (text[i] - '0');
				digits++;
				i++;
			}

			if (digits == 0 || i != text.Length)
				return false;

			// The column is compared while still 1-based, so a column equal to the count is
			// allowed and one past it is not.
			if (columnValue > Workbook.GetMaxColumnCount(format) || rowValue < 1 || rowValue > Workbook.GetMaxRowCount(format))
				return false;

			row = rowValue - 1;
			column = (short)(columnValue - 1);
			return true;
		}

		/// <summary>
		/// True for text that starts with 'R', has a 'C', and has only digits elsewhere: "R1C1",
		/// "RC" and "RC2" count, "R12" does not.
		/// </summary>
		private static bool IsR1C1CellName(string text)
		{
			string upper = text.ToUpperInvariant();

			if (!upper.StartsWith("R", StringComparison.Ordinal))
				return false;

			int c = upper.IndexOf('C');
			if (c < 0)
				return false;

			for (int i = 1; i < upper.Length; i++)
			{
				if (i == c)
					continue;

				if (!char.IsDigit(upper[i]))
					return false;
			}

			return true;
		}

		#endregion // References

		#region Helpers

		/// <summary>
		/// The error records the current position as the index of the offending character, with the
		/// full formula text.
		/// </summary>
		private FormulaParseException CreateError(string resourceName)
		{
			return new FormulaParseException(this._position, this._text, Utilities.GetString(resourceName));
		}

		private void Expect(string text)
		{
			if (!this.TryRead(text))
				throw this.CreateError("LE_FormulaParseException_Expected");
		}

		/// <summary>
		/// Used after a reference to make sure it is not the start of a longer name.
		/// </summary>
		private bool IsNameCharacter(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '\\' || c == '?';
		}

		private char Peek()
		{
			// Returns '\0' at the end of the text, which matches no character the callers test
			// for.
			return this._position < this._text.Length ? this._text[this._position] : '\0';
		}

		/// <summary>
		/// Skips spaces and line breaks; returns whether there were any.
		/// </summary>
		private bool SkipWhitespace()
		{
			int start = this._position;

			while (this._position < this._text.Length && char.IsWhiteSpace(this._text[this._position]))
				this._position++;

			return this._position > start;
		}

		/// <summary>
		/// Matches exactly and with case, and moves past the text only on a match.
		/// </summary>
		private bool TryRead(string text)
		{
			if (string.Compare(this._text, this._position, text, 0, text.Length, StringComparison.Ordinal) != 0)
				return false;

			// Also fails when the match would run past the end of the text.
			if (this._position + text.Length > this._text.Length)
				return false;

			this._position += text.Length;
			return true;
		}

		#endregion // Helpers
	}
}
