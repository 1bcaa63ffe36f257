/*
 * Keeps a list of geo polygons for one element, filled one polygon at a time through SetProperty.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.19 CT_GeoPolygons
    /// This complex type represents a collection of geo polygon structures.
    /// </summary>
    internal class CT_GeoPolygons : ISupportSetProperty
    {
        /// <summary>
        /// Starts null; nothing here creates the list.
        /// </summary>
        private System.Collections.Generic.List<CT_GeoPolygon> geoPolygonField;

        public System.Collections.Generic.List<CT_GeoPolygon> GeoPolygon
        {
            get
            {
                return this.geoPolygonField;
            }
            set
            {
                this.geoPolygonField = value;
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoPolygon:
                    // Each call adds one polygon, so repeated elements keep their order; the list
                    // must already have been set through GeoPolygon, and other property ids are
                    // ignored.
                    this.GeoPolygon.Add(value as CT_GeoPolygon);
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
