using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_GvmlTextShape

    /// <summary>
    /// Represents the CT_GvmlTextShape schema type.
    /// </summary>
    internal class CT_GvmlTextShape : ISupportSetProperty
    {
        private CT_TextBody_DML txBodyField;

        private object itemField;

        private CT_OfficeArtExtensionList extLstField;


        /// <summary>
        /// Initializes a new instance of CT_GvmlTextShape.
        /// </summary>
        public CT_GvmlTextShape()
        {
        }
        
        /// <summary>
        /// Gets or sets TxBody.
        /// </summary>
        public CT_TextBody_DML TxBody
        {
            get
            {
                return this.txBodyField;
            }
            set
            {
                this.txBodyField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets Item.
        /// </summary>
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// Gets or sets ExtLst.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        /// <summary>
        /// Returns this object's type name.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            return t != null ? t.Name : base.ToString();
        }
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
        }
    }
#endregion // CT_GvmlTextShape
    
}
