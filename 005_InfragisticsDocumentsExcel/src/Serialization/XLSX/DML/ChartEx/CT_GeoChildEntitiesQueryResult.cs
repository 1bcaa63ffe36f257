/*
 * Pairs a child-entity query with the entities it returned. Unlike the query types, it has no
 * static Read or Write, so both parts are filled through SetProperty. The query reference replaces
 * any earlier one, while each entity is appended to the list in call order.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_GeoChildEntitiesQueryResult : ISupportSetProperty
    {
        #region Members



        private CT_GeoChildEntitiesQuery geoChildEntitiesQueryField;
        #endregion //Members

        public CT_GeoChildEntitiesQueryResult()
        {
            // Initialized here so that appending in SetProperty never meets a null list.
            this.GeoChildEntities = new List<CT_GeoHierarchyEntity>();
        }

        #region Public Properties

        public CT_GeoChildEntitiesQuery GeoChildEntitiesQuery
        {
            get
            {
                return this.geoChildEntitiesQueryField;
            }
            set
            {
                this.geoChildEntitiesQueryField = value;
            }
        }

        public List<CT_GeoHierarchyEntity> GeoChildEntities
        {
            get;private set;
        }






        #endregion //Public Properties

        #region Methods

        #region Instance
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {




                case ElementPropertyIds.GeoChildEntities:








                    // Because of the as cast, a wrong-typed value becomes a null entry in the list
                    // instead of throwing.
                    this.GeoChildEntities.Add(value as CT_GeoHierarchyEntity);




                    break;

                case ElementPropertyIds.GeoChildEntitiesQuery:








                    // A second call replaces the first query; a wrong-typed value sets the
                    // property to null.
                    this.GeoChildEntitiesQuery = value as CT_GeoChildEntitiesQuery;




                    break;

            }
        }
        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_GeoChildEntitiesQueryResult.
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
