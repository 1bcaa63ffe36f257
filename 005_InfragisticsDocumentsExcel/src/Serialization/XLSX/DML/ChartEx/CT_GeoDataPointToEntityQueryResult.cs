/*
 * Pairs a data point query with the data-point-to-entity query linked to it. Both references start
 * null and are set through SetProperty, where each matching id replaces the previous value. The
 * class has no Read or Write of its own, so its two parts come from their own types' readers.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_GeoDataPointToEntityQueryResult : ISupportSetProperty
    {
        #region Members



        private CT_GeoDataPointQuery geoDataPointQueryField;

        private CT_GeoDataPointToEntityQuery geoDataPointToEntityQueryField;
        #endregion //Members

        #region Public Properties

        public CT_GeoDataPointQuery GeoDataPointQuery
        {
            get
            {
                return this.geoDataPointQueryField;
            }
            set
            {
                this.geoDataPointQueryField = value;
            }
        }



        public CT_GeoDataPointToEntityQuery GeoDataPointToEntityQuery
        {
            get
            {
                return this.geoDataPointToEntityQueryField;
            }
            set
            {
                this.geoDataPointToEntityQueryField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Instance
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Uses as casts, so a value of the wrong type stores null instead of throwing. Any
            // other property id is ignored.
            switch (propId)
            {




                case ElementPropertyIds.GeoDataPointQuery:








                    this.GeoDataPointQuery = value as CT_GeoDataPointQuery;




                    break;

                case ElementPropertyIds.GeoDataPointToEntityQuery:








                    this.GeoDataPointToEntityQuery = value as CT_GeoDataPointToEntityQuery;




                    break;

            }
        }
        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_GeoDataPointToEntityQueryResult.
        /// </summary>
        public override string ToString()
        {
            var objType = this.GetType();
            if (objType == null)
                return base.ToString();
            else
                return objType.Name;
        }
        #endregion //ToString
        #endregion //Instance
        #endregion //Methods
    }
}
