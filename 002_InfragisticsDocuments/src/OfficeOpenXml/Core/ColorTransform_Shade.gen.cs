namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Provides a Shading contribution against the color specified.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML shade element.
    /// </remarks>
    internal  class ColorTransform_Shade : CT_PositiveFixedPercentage, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This routes to VisitColorTransform_Shade. Its value is a CT_PositiveFixedPercentage,
            // the same base used by Alpha and Tint.
            return visitor.VisitColorTransform_Shade(this, argument);
        }

    }
}
