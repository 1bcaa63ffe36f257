namespace Infragistics.Documents.OfficeOpenXml.Core {
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// This complex type defines the group of color choices for use in DrawingML.
    /// </summary>
    internal  abstract class EG_ColorChoice : IEG_ColorChoice {
        /// <summary>
        /// Implementes the accept(IVisitor) method.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        public abstract  TResult Accept<TArg, TResult>(
                IEG_ColorChoiceVisitor<TArg, TResult> visitor,
                TArg argument = default(TArg));

        /// <summary>
        /// The list is created once per instance and has no setter. Every caller therefore shares
        /// and mutates the same list, which is never null.
        /// </summary>
        private List<IEG_ColorTransform> _colorTransforms = new List<IEG_ColorTransform>();
        /// <summary>
        /// Specifies the transform options for this color choice on this shape.
        /// </summary>
        public  List<IEG_ColorTransform> ColorTransforms {
            get {
                // This returns the live list rather than a copy. Transforms keep the order in
                // which they are added.
                return this._colorTransforms;
            }
        }
    }
}
