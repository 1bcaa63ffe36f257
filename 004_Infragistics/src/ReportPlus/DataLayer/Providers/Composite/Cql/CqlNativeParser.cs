/*
 * Turns CQL text into an ExprParsedExpression. ANTLR lexes the text and parses it with the cql
 * rule, then CqlNativeVisitor walks the tree while CqlVisitorDelegate collects the postfix node
 * list that becomes the result. Failures come back as error results instead of exceptions: a
 * syntax error keeps its line and column, while visitor errors and caught exceptions use location
 * (-1, -1).
 */
using Antlr4.Runtime;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlNativeParser
	{
		public static ExprParsedExpression ParseExpression(string cqlStatement)
		{
			AntlrInputStream input = new AntlrInputStream(cqlStatement);
			CQLLexer lexer = new CQLLexer(input);
			CommonTokenStream tokens = new CommonTokenStream(lexer);
			CQLParser parser = new CQLParser(tokens);
			ParseErrorListener errorListener = new ParseErrorListener();
			parser.AddErrorListener(errorListener);

			try
			{
				CQLParser.CqlContext cqlContext = parser.cql();

				// The listener keeps only the latest syntax error, so with several errors the last
				// one is reported; any recorded error stops processing before the visitor runs.
				if (errorListener.LastErrorMessage != null)
				{
					return new ExprParsedExpression(new ReportPlusError(errorListener.LastErrorMessage), errorListener.LastErrorLocation);
				}

				CqlVisitorDelegate visitorDelegate = new CqlVisitorDelegate();
				CqlNativeVisitor visitor = new CqlNativeVisitor(visitorDelegate);
				visitor.VisitCql(cqlContext);

				if (visitorDelegate.ErrorMessage != null)
				{
					return new ExprParsedExpression(new ReportPlusError(visitorDelegate.ErrorMessage), new ParsingErrorLocation(-1, -1));
				}

				return new ExprParsedExpression(visitorDelegate.Nodes);
			}
			catch (System.Exception ex)
			{
				return new ExprParsedExpression(ReportPlusError.CreateError(ex), new ParsingErrorLocation(-1, -1));
			}
		}
	}

	/// <summary>
	/// Records syntax errors reported by the parser; each report overwrites the previous message
	/// and location.
	/// </summary>
	internal class ParseErrorListener : IAntlrErrorListener<IToken>
	{
		public string LastErrorMessage { get; set; }

		public ParsingErrorLocation LastErrorLocation { get; set; }

		public void SyntaxError(System.IO.TextWriter output, IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
		{
			LastErrorMessage = msg;
			LastErrorLocation = new ParsingErrorLocation(line, charPositionInLine);
		}
	}
}
