namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Drawings;
    using Infragistics.Documents.OfficeOpenXml.Serialization.XLSX;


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
            // A grayscale effect has no attributes or children of its own to store.
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides
    }
}
