using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.24 CT_Copyrights
    /// This complex type represents the collection of copyright notices that apply to an underlying linear ring.
    /// </summary>
    internal class CT_Copyrights : ISupportSetProperty
    {
		private List<string> copyrightField;

		public CT_Copyrights()
		{
		}
		/// <summary>
		/// Maps to the copyright element. Specifies an individual copyright label.
		/// http://schemas.microsoft.com/office/drawing/2014/chartex/copyright
		/// </summary>
		public List<string> Copyright
		{
			get
			{
				return this.copyrightField;
			}
			set
			{ 
				this.copyrightField = value; 
			}
		}

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Copyright:
                    this.Copyright.Add(value as string);
                    break;
            }
        }

        /// <summary>
        /// Returns the runtime type name for debugging views.
        /// </summary>
        public override string ToString()
        {
            var type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }
            return base.ToString();
        }
    }
}
