using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.17 CT_GeoLocationQueryResults
    /// This complex type represents the results of a geo location query.
    /// </summary>
    internal class CT_GeoLocationQueryResults : ISupportSetProperty
	{
		private System.Collections.Generic.List<CT_GeoLocationQueryResult> geoLocationQueryResultField;

        /// <summary>
		/// Maps to the geoLocationQueryResult element. Specifies an individual result for a lookup that identified multiple locations.
        /// </summary>
		public System.Collections.Generic.List<CT_GeoLocationQueryResult> GeoLocationQueryResult
		{
			get
			{
				return this.geoLocationQueryResultField;
			}
			set
			{
				this.geoLocationQueryResultField = value;
			}
		}
        /// <summary>
        /// Appends each result as it is read, so the document order is kept.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoLocationQueryResult:
                    this.GeoLocationQueryResult.Add(value as CT_GeoLocationQueryResult);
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
