/*
 * Implements the sum built-in. Evaluate keeps a running total in a local that a delegate captures.
 * CalcFunctionUtilities.CalculateItems feeds each double taken from the arguments into that
 * delegate. Evaluate then returns either the error CalculateItems reports or the total.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSum : BuiltInFunctionBase
    {
        #region Methods
        #region Protected

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            double sum = 0;

            // The anonymous method captures sum itself, not a copy, so additions made while
            // CalculateItems iterates are visible once it returns. For items 1, 2.5 and 4 the
            // total becomes 7.5.
            Action<double> argumentIterationAction = delegate(double d)
                                                         {
                                                             sum += d;
                                                         };

            // The argument flags are computed from the stack plus three false switches, and their
            // meaning is decided inside GetCalculateArgumentFlags. Changing any of the three
            // booleans changes how CalculateItems treats the arguments.
            ExcelCalcValue error = CalcFunctionUtilities.CalculateItems(numberStack, argumentCount,
                                                                        CalcFunctionUtilities.
                                                                            GetCalculateArgumentFlags(
                                                                            numberStack, false, false, false),
                                                                        argumentIterationAction);

            // A non-null result from CalculateItems is an error, and it wins over any partial
            // total already built. Only a null result lets the total through, and if no double
            // reached the delegate that total is 0.
            return error ?? new ExcelCalcValue(sum);
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }
        #endregion // Protected
        #endregion // Methods

        #region Properties
        #region Public

        public override string Name
        {
            get { return "sum"; }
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
        /// Intermediate result arrays are accepted only for parameters that were not created from a
        /// region reference, the same rule the average built-in uses.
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
