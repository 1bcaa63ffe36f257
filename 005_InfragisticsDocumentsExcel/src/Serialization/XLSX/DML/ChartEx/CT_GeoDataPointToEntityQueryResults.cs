/*
 * Gathers the results of a spatial geo query into one list. Each parsed result arrives through
 * SetProperty and is appended in the order received, and ToString gives the class name.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.31 CT_GeoDataPointToEntityQueryResults
    /// This complex type represents the results of a spatial query to identify geo data entities.
    /// </summary>
    internal class CT_GeoDataPointToEntityQueryResults : ISupportSetProperty
    {
		/// <summary>
		/// Not assigned by this class, so it is null until the property setter is given a list.
		/// </summary>
		private System.Collections.Generic.List<CT_GeoDataPointToEntityQueryResult> geoDataPointToEntityQueryResultField;

        /// <summary>
		/// Maps to the geoDataPointToEntityQueryResult element.
        /// </summary>
		public System.Collections.Generic.List<CT_GeoDataPointToEntityQueryResult> GeoDataPointToEntityQueryResult
		{
			get
			{
				return this.geoDataPointToEntityQueryResultField;
			}
			set
			{
				this.geoDataPointToEntityQueryResultField = value;
			}
		}

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoDataPointToEntityQueryResult:
                    // Appending needs the list to have been assigned through the property first;
                    // "as" turns a value of another type into a null entry rather than throwing.
                    this.GeoDataPointToEntityQueryResult.Add(value as CT_GeoDataPointToEntityQueryResult);
                    break;
            }
        }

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
