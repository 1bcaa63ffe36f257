/*
 * Holds the picture used as a bullet and receives it through SetProperty, the ISupportSetProperty
 * entry point, which stores a value only for the Blip id.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;



namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// 
    ///                 Corresponds to CT_TextBlipBullet complex type in the DrawingML specification.
    ///             
    /// </summary>
    internal class CT_TextBlipBullet : ISupportSetProperty
    {
        #region Constructor
        public CT_TextBlipBullet() { }

        #endregion //Constructor

        #region Public Properties
        private CT_Blip_DML blipField;
        public CT_Blip_DML Blip
        {
            get
            {
                return this.blipField;
            }
            set
            {
                this.blipField = value;
            }
        }

        #endregion //Public Properties

        #region Methods

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Other ids are ignored. A value that is not a CT_Blip_DML becomes null through the as
            // cast and so clears Blip.
            if (propId == ElementPropertyIds.Blip)
                Blip = value as CT_Blip_DML;
        }
        #endregion //Methods

        #region ToString

        /// <summary>
        /// Returns the short class name, without its namespace.
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }
        #endregion //ToString

    }
}
