namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Specifies that a hue modulation must be added to the input hue.
    /// </summary>
    /// <remarks>
    /// This object maps to the OOXML hueMod element.
    /// </remarks>
    internal  class ColorTransform_HueMod : CT_PositivePercentage, IEG_ColorTransform {
        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_ColorTransform.Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument) {
            // This routes to VisitColorTransform_HueMod. Its value is a CT_PositivePercentage, not
            // an angle.
            return visitor.VisitColorTransform_HueMod(this, argument);
        }

    }
}
