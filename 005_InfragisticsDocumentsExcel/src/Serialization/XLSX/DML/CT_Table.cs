/*
 * Holds a DrawingML table as plain data: a table-properties object, a list of grid columns and a
 * list of row objects. Both lists start null because their declarations do not create them, so
 * code that fills them must assign a list before adding to it. ToString returns the runtime type
 * name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;

    // -------------------------------------------------------------------------------
    // <summary>
    // Specifies the existence of a table within this graphic frame.
    // </summary>
    // -------------------------------------------------------------------------------
    internal partial class CT_Table : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_TableProperties tblPrField;
        /// <summary>
        /// The order of the entries is the column order of the table grid. The list stays null
        /// until a list is assigned.
        /// </summary>
        private System.Collections.Generic.List<CT_TableCol> tblGridField;
        /// <summary>
        /// Row entries are kept in list order. Like TblGrid, this list is null until a list is
        /// assigned.
        /// </summary>
        private System.Collections.Generic.List<CT_TableRow> trField;

        public CT_TableProperties TblPr
        {
            get
            {
                return this.tblPrField;
            }
            set
            {
                this.tblPrField = value;
            }
        }

        public System.Collections.Generic.List<CT_TableCol> TblGrid
        {
            get
            {
                return this.tblGridField;
            }
            set
            {
                this.tblGridField = value;
            }
        }

        public System.Collections.Generic.List<CT_TableRow> Tr
        {
            get
            {
                return this.trField;
            }
            set
            {
                this.trField = value;
            }
        }
        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }
}
