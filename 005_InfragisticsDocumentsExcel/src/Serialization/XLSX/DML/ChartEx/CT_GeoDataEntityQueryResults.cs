using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.30 CT_GeoDataEntityQueryResults
    /// This complex type represents the results of a non-spatial query to identify geo data entities.
    /// </summary>
    internal class CT_GeoDataEntityQueryResults : ISupportSetProperty
    {
		private System.Collections.Generic.List<CT_GeoDataEntityQueryResult> geoDataEntityQueryResultField;

        /// <summary>
		/// Maps to the geoDataEntityQueryResult element. Specifies an individual geo data result record.
        /// </summary>
		public System.Collections.Generic.List<CT_GeoDataEntityQueryResult> GeoDataEntityQueryResult
		{
			get
			{
				return this.geoDataEntityQueryResultField;
			}
			set
			{
				this.geoDataEntityQueryResultField = value;
			}
		}

        /// <summary>
        /// Appends each result as it is read, so the document order is kept.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoDataEntityQueryResult:
                    this.GeoDataEntityQueryResult.Add(value as CT_GeoDataEntityQueryResult);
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
