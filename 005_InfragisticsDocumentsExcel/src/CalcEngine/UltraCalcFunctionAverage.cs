/*
 * Implements the average built-in over one or more arguments. The stack-based Evaluate hands every
 * argument to CalcFunctionUtilities.Calculate with normal argument flags, and passes the static
 * list overload as the callback. That callback turns the collected numbers into a result, or into
 * a Div error when the list is empty.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionAverage : BuiltInFunctionBase
    {
        #region Methods
        #region Protected

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.Calculate(numberStack, argumentCount,
                                                   CalcArgumentFlags.Normal,
                                                   Evaluate);
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }
        #endregion // Protected
        #region Internal

        /// <summary>
        /// The callback given to Calculate: it receives the plain doubles collected from all
        /// arguments and decides the final value from them alone.
        /// </summary>
        internal static ExcelCalcValue Evaluate(List<double> values)
        {
            // An empty list would mean dividing by a count of zero, so the Div error is returned
            // instead; only a non-empty list reaches CalcFunctionUtilities.Average.
            if (values.Count == 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

            return new ExcelCalcValue(CalcFunctionUtilities.Average(values));
        }

        #endregion // Internal
        #endregion // Methods

        #region Properties
        #region Public

        public override string Name
        {
            get { return "average"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
        #endregion // Public
        #region Protected

        /// <summary>
        /// Unlike the abs built-in, this accepts intermediate result arrays only for parameters
        /// that were not created from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex,
            bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
        #endregion // Protected
        #endregion // Properties
    }
}
