using System;
using System.Runtime.CompilerServices;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
#region CT_WholeE2oFormatting

    /// <summary>
    /// Represents the CT_WholeE2oFormatting schema type.
    /// </summary>
    internal class CT_WholeE2oFormatting : ISupportSetProperty
    {
        private CT_LineProperties_DML lnField;

		private EG_EffectProperties _group;


        /// <summary>
        /// Initializes a new instance of CT_WholeE2oFormatting.
        /// </summary>
        public CT_WholeE2oFormatting()
        {
        }
        
        /// <summary>
        /// Gets or sets Ln.
        /// </summary>
        public CT_LineProperties_DML Ln
        {
            get
            {
                return this.lnField;
            }
            set
            {
                this.lnField = value;
            }
        }
        
        /// <summary>
        /// Gets the group EG_EffectProperties.
        /// </summary>
        public EG_EffectProperties Group
        {
            get
            {
                if (this._group == null)
                {
                    this._group = new EG_EffectProperties();
                }
                return this._group;
            }
        }
        
        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
			if (propId == ElementPropertyIds.Ln)
			{
				this.Ln = value as CT_LineProperties_DML;
				return;
			}

			if (Group.HasProperty(propId))
			{
				this.Group.SetProperty(propId, value);
				return;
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
    }
#endregion // CT_WholeE2oFormatting
    
}
