/*
 * Stands for an element with no attributes or children of its own. An instance holds no data, so
 * only whether one exists can matter.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;



namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// 
    ///                 Corresponds to CT_TextBulletTypefaceFollowText complex type in the DrawingML specification.
    ///             
    /// </summary>
    internal class CT_TextBulletTypefaceFollowText
    {

        #region ToString

        /// <summary>
        /// Returns the short class name, "CT_TextBulletTypefaceFollowText", without its namespace.
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }
        #endregion //ToString
        #region Methods
        #endregion //Methods
    }
}
