/*
 * Gathers the numeric functions under one base that turns every argument into a double before a
 * subclass computes the result. A subclass sees one plain number per argument of the call, and its
 * double result is wrapped back into a formula value.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

// The math functions of the formula language. A missing argument gives a missing result.
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Mathandtrig
{
    public abstract class ExprMathFunctionNode : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            double[] numbers = new double[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // The first missing argument ends the call with null, so ABS of a NaN number gives
                // a missing value rather than NaN.
                if (IsMissing(args[i]))
                {
                    return null;
                }
                numbers[i] = ToDouble(args[i]);
            }
            return Number(this.Calculate(numbers));
        }

        protected abstract double Calculate(double[] numbers);
    }

    public class ExprFunctionNodeAbs : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            return System.Math.Abs(numbers[0]);
        }
    }

    public class ExprFunctionNodeExp : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            return System.Math.Exp(numbers[0]);
        }
    }

    /// <summary>
    /// The base is 10 unless given.
    /// </summary>
    public class ExprFunctionNodeLog : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            // The array is as long as the call's argument list, so a LOG call with one argument
            // uses base 10.
            return NativeExprUtility.GetLog(numbers[0], numbers.Length > 1 ? numbers[1] : 10);
        }
    }

    public class ExprFunctionNodeLog10 : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            return System.Math.Log10(numbers[0]);
        }
    }

    /// <summary>
    /// The remainder has the sign of the divisor, so MOD(-3, 2) is 1.
    /// </summary>
    public class ExprFunctionNodeMod : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            // Floor rounds toward minus infinity, which gives the divisor's sign: MOD(3, -2) is 3
            // - (-2) * Floor(-1.5) = 3 - (-2)(-2) = -1. A divisor of 0 makes the product NaN, so
            // the result is NaN.
            return numbers[0] - numbers[1] * System.Math.Floor(numbers[0] / numbers[1]);
        }
    }

    public class ExprFunctionNodeRand : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            // The numbers are not read; any arguments only have to pass the missing check in the
            // base.
            return NativeExprUtility.GetRandom();
        }
    }

    public class ExprFunctionNodeRandbetween : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            return NativeExprUtility.GetRandomBetween(numbers[0], numbers[1]);
        }
    }

    public class ExprFunctionNodeSign : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            // Math.Sign throws for NaN, which the base's missing check keeps out; the int result,
            // -1, 0 or 1, becomes a double.
            return System.Math.Sign(numbers[0]);
        }
    }

    public class ExprFunctionNodeSqrt : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            return System.Math.Sqrt(numbers[0]);
        }
    }

    public class ExprFunctionNodeTrunc : ExprMathFunctionNode
    {
        protected override double Calculate(double[] numbers)
        {
            return NativeExprUtility.GetTrunc(numbers[0]);
        }
    }
}
