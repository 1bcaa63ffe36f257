namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Specifies that a luminance shift must be added to the input luminance.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML lumOff element.
    /// </remarks>
    internal  class ColorTransform_LumOff : CT_Percentage, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This routes to VisitColorTransform_LumOff. It shares CT_Percentage with Lum and
            // LumMod and differs only by type.
            return visitor.VisitColorTransform_LumOff(this, argument);
        }

    }
}
