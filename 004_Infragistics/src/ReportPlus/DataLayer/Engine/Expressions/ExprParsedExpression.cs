using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// Where a syntax error was found: line and column as the parser reports them, or (-1, -1)
    /// when there is no position.
    /// </summary>
    public class ParsingErrorLocation
    {
        public ParsingErrorLocation(int line, int column)
        {
            this.Line = line;
            this.Column = column;
        }

        public int Line { get; private set; }

        public int Column { get; private set; }
    }

    /// <summary>
    /// The result of parsing: either the node list or an error with its location.
    /// </summary>
    public class ExprParsedExpression
    {
        public ExprParsedExpression(List<object> nodes)
        {
            this.Nodes = nodes;
        }

        public ExprParsedExpression(ReportPlusError error, ParsingErrorLocation errorLocation)
        {
            this.Error = error;
            this.ErrorLocation = errorLocation;
        }

        public List<object> Nodes { get; private set; }

        public ReportPlusError Error { get; private set; }

        public ParsingErrorLocation ErrorLocation { get; private set; }
    }
}
