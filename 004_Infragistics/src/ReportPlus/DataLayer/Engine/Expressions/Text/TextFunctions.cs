using System;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;

// The text functions of the formula language. Positions are 1-based, as in spreadsheets, and a
// missing text counts as empty text.
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Text
{
    public abstract class ExprTextFunctionNode : ExprFunctionNode
    {
        protected static string TextArg(object[] args, int index)
        {
            return ToText(Arg(args, index)) ?? "";
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.String;
        }
    }

    public class ExprFunctionNodeConcatenate : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                builder.Append(TextArg(args, i));
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// The position of the first findText in withinText at or after startNum (1 by default), or
    /// nothing when it isn't there. The search is case-sensitive.
    /// </summary>
    public class ExprFunctionNodeFind : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            string findText = ToText(args[0]) ?? "";
            string withinText = ToText(args[1]) ?? "";
            int start = IsMissing(Arg(args, 2)) ? 1 : (int)ToDouble(args[2]);
            if (start < 1 || start > withinText.Length + 1)
            {
                return null;
            }
            int index = withinText.IndexOf(findText, start - 1, StringComparison.Ordinal);
            return index < 0 ? null : Number(index + 1);
        }
    }

    public class ExprFunctionNodeLen : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return Number((ToText(args[0]) ?? "").Length);
        }
    }

    public class ExprFunctionNodeLower : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return TextArg(args, 0).ToLowerInvariant();
        }
    }

    public class ExprFunctionNodeUpper : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return TextArg(args, 0).ToUpperInvariant();
        }
    }

    public class ExprFunctionNodeTrim : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return TextArg(args, 0).Trim();
        }
    }

    /// <summary>
    /// numChars characters from startNum on, fewer where the text ends first.
    /// </summary>
    public class ExprFunctionNodeMid : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            string text = TextArg(args, 0);
            int start = (int)ToDouble(args[1]);
            int count = (int)ToDouble(args[2]);
            if (start < 1 || count < 0)
            {
                return null;
            }
            if (start > text.Length)
            {
                return "";
            }
            return text.Substring(start - 1, System.Math.Min(count, text.Length - start + 1));
        }
    }

    /// <summary>
    /// oldText with numChars characters from startNum on replaced by newText.
    /// </summary>
    public class ExprFunctionNodeReplace : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            string text = TextArg(args, 0);
            int start = (int)ToDouble(args[1]);
            int count = (int)ToDouble(args[2]);
            if (start < 1 || count < 0)
            {
                return null;
            }
            int from = System.Math.Min(start - 1, text.Length);
            int removed = System.Math.Min(count, text.Length - from);
            return text.Substring(0, from) + TextArg(args, 3) + text.Substring(from + removed);
        }
    }
    /// <summary>
    /// SORTINTERVAL(value, limit1, limit2, ...): the label of the interval the value falls in,
    /// with its index first so the labels sort in order, such as "0[<, 10]", "1[10, 20]" and
    /// "[>20]". The limits must be ascending.
    /// </summary>
    public class ExprFunctionNodeSortinterval : ExprTextFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            if (IsMissing(args[0]))
            {
                return null;
            }
            double value = ToDouble(args[0]);
            string previous = "<";
            for (int i = 1; i < args.Length; i++)
            {
                string limit = ToText(args[i]);
                if (value <= ToDouble(args[i]))
                {
                    return (i - 1) + "[" + previous + ", " + limit + "]";
                }
                previous = limit;
            }
            return "[>" + previous + "]";
        }
    }
}
