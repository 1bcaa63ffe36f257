namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Defines a Green contribution using a percentage.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML green element.
    /// </remarks>
    internal  class ColorTransform_Green : CT_Percentage, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This routes to VisitColorTransform_Green. Its CT_Percentage value is stored in the
            // base class.
            return visitor.VisitColorTransform_Green(this, argument);
        }

    }
}
