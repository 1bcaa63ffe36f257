namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Specifies that the input color must be inverted.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML inv element.
    /// </remarks>
    internal  class ColorTransform_Inv : CT_InverseTransform, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This routes to VisitColorTransform_Inv. Any data it carries comes from the
            // CT_InverseTransform base.
            return visitor.VisitColorTransform_Inv(this, argument);
        }

    }
}
