/*
 * Represents the DrawingML grayscale effect, which carries no attributes or children here; the
 * class only supplies a type-name ToString.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


    #endregion


    /// <summary>
    /// Grayscale effect.
    /// </summary>
    internal class CT_GrayscaleEffect
    {

        #region Overrides

        /// <summary>
        /// Returns the type name.
        /// </summary>
        public override string ToString()
        {
            // Uses the runtime type, so a subclass reports its own name.
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides
    }
}
