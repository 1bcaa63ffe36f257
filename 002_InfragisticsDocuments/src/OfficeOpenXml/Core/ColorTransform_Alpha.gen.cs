namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Provides an Alpha contribution for against the color specified.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML alpha element.
    /// </remarks>
    internal  class ColorTransform_Alpha : CT_PositiveFixedPercentage, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This is an explicit implementation reached only through IEG_ColorTransform. A new
            // transform type also needs a matching visitor method.
            return visitor.VisitColorTransform_Alpha(this, argument);
        }

    }
}
