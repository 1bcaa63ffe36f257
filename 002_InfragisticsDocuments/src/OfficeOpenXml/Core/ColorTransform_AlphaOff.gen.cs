namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Creates an Alpha offset across the color specified.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML alphaOff element.
    /// </remarks>
    internal  class ColorTransform_AlphaOff : CT_FixedPercentage, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This always routes to VisitColorTransform_AlphaOff. The value range comes from the
            // CT_FixedPercentage base, not from this class.
            return visitor.VisitColorTransform_AlphaOff(this, argument);
        }

    }
}
