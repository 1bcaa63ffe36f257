/*
 * Parses expression text with the ANTLR-generated lexer and parser, going from text to a character
 * stream, then tokens, then the expr rule's parse tree. ParseExpression walks that tree with
 * ExprNativeVisitor and ExprVisitorDelegate to build the node list, and wraps any failure in an
 * ExprParsedExpression with an error and a location. VisitParsedExpression runs a caller-supplied
 * delegate over the tree and returns only a success flag. ParseErrorListener records the last
 * syntax error reported.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExprNativeParser
    {
        public static ExprParsedExpression ParseExpression(String expressionText)
        {
            ICharStream inputStream = new AntlrInputStream(expressionText);
            ExprLexer lexer = new ExprLexer(inputStream);
            ITokenSource tokenSource = lexer;
            ITokenStream tokenStream = new CommonTokenStream(tokenSource);

            ExprParser parser = new ExprParser(tokenStream);
            // One listener is attached to both the lexer and the parser, so unrecognized
            // characters are reported as well as grammar errors.
            ParseErrorListener errorListener = new ParseErrorListener();
            lexer.AddErrorListener(errorListener);
            parser.AddErrorListener(errorListener);

            try
            {
                // ANTLR recovers from syntax errors and still returns a tree, so failure is
                // detected by checking the listener afterwards.
                ExprParser.ExprContext context = parser.expr();

                if (errorListener.LastErrorMessage != null)
                {
                    // Only the last reported error and its line and column are returned; earlier
                    // messages are overwritten.
                    return new ExprParsedExpression(new ReportPlusError(errorListener.LastErrorMessage), errorListener.LastErrorLocation);
                }
                else
                {
                    ExprVisitorDelegate visitorDelegate = new ExprVisitorDelegate();
                    ExprNativeVisitor nativeVisitor = new ExprNativeVisitor(visitorDelegate);
                    nativeVisitor.VisitExpr(context);
                    if (visitorDelegate.ErrorMessage != null)
                    {
                        // Errors from the visitor carry no source position, so the location is
                        // (-1, -1).
                        return new ExprParsedExpression(new ReportPlusError(visitorDelegate.ErrorMessage), new ParsingErrorLocation(-1, -1));
                    }
                    return new ExprParsedExpression(visitorDelegate.Nodes);
                }
            }
            catch (Exception e)
            {
                // Any exception during parsing or visiting becomes an error result with an unknown
                // location instead of being thrown.
                return new ExprParsedExpression(ReportPlusError.CreateError(e), new ParsingErrorLocation(-1, -1));
            }
        }

        /// <summary>
        /// Returns false on a parser syntax error or an exception, and true after the delegate has
        /// visited the whole tree.
        /// </summary>
        public static bool VisitParsedExpression(String expressionText, IExprVisitorDelegate exprVisitorDelegate)
        {
            ICharStream inputStream = new AntlrInputStream(expressionText);
            ITokenSource tokenSource = new ExprLexer(inputStream);
            ITokenStream tokenStream = new CommonTokenStream(tokenSource);

            ExprParser parser = new ExprParser(tokenStream);
            ParseErrorListener errorListener = new ParseErrorListener();
            // Only the parser gets the listener here, so lexer errors alone do not make this
            // method return false.
            parser.AddErrorListener(errorListener);

            try
            {
                ExprParser.ExprContext context = parser.expr();

                if (errorListener.LastErrorMessage != null)
                {
                    return false;
                }
                else
                {
                    ExprNativeVisitor nativeVisitor = new ExprNativeVisitor(exprVisitorDelegate);
                    nativeVisitor.VisitExpr(context);
                    return true;
                }
            }
            catch (Exception e)
            {
                // The exception is logged at debug level and reported to the caller only as false.
                LoggerFactory.Instance.GetLogger().Debug("Failed to parse {}", e);
                return false;
            }
        }

    }

    /// <summary>
    /// Implements both listener interfaces: the IToken form receives parser errors and the int form
    /// receives lexer errors.
    /// </summary>
    class ParseErrorListener : IAntlrErrorListener<IToken>, IAntlrErrorListener<int>
    {
        public string LastErrorMessage { get; set; }
        public ParsingErrorLocation LastErrorLocation { get; set; }

        public void SyntaxError(System.IO.TextWriter output, IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            // Each call overwrites the previous message, so only the last error survives.
            LastErrorMessage = msg;
            LastErrorLocation = new ParsingErrorLocation(line, charPositionInLine);
        }

        public void SyntaxError(System.IO.TextWriter output, IRecognizer recognizer, int offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            LastErrorMessage = msg;
            LastErrorLocation = new ParsingErrorLocation(line, charPositionInLine);
        }
    }
}
