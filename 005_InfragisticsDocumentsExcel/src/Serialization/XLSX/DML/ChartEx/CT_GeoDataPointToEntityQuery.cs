/*
 * Represents a query from a data point to an entity, made of an entity type and an optional entity
 * id. One Read scans the current element's attributes into two out values, and a second Read
 * overload wraps those values into a new instance. Write starts an element under the cx prefix,
 * writes entityId when it is not null, and always writes entityType.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_GeoDataPointToEntityQuery
    {
        #region Members



        private ST_EntityType entityTypeField;

        private string entityIdField;
        #endregion //Members

        #region Public Properties

        public ST_EntityType EntityType
        {
            get
            {
                return this.entityTypeField;
            }
            set
            {
                this.entityTypeField = value;
            }
        }



        public string EntityId
        {
            get
            {
                return this.entityIdField;
            }
            set
            {
                this.entityIdField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read
        internal static CT_GeoDataPointToEntityQuery Read(XmlPartManagerBase partManager)
        {
            // The out call overwrites the initial locals. A missing entityType therefore yields
            // Address, and a missing entityId yields null.
            ST_EntityType entityType = ST_EntityType.Address;string entityId = null;Read(partManager, out entityType, out entityId); return (new CT_GeoDataPointToEntityQuery() { EntityId = entityId, EntityType = entityType });
        }
        #endregion //Read
        #region Read_Element
        internal static void Read(XmlPartManagerBase partManager,out ST_EntityType entityType, out string entityId)
        {



            // Both outputs are set before the loop, so an element with no attributes still returns
            // Address and null. A repeated attribute keeps its last value.
            entityType = ST_EntityType.Address; entityId = default(string); foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "entityType":





                        // Address is passed as the second argument, the same value the output
                        // holds when the attribute is missing.
                        entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attr.Value, ST_EntityType.Address);





                        break;




                    case "entityId":





                        // The id is kept as the raw attribute text.
                        entityId = attr.Value;





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// The parameters come in the reverse of Read's order, entityId before entityType. The
        /// types differ, so a swapped call does not compile. Attributes are written as entityId,
        /// when not null, then entityType. The element is left open for the caller.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId, ST_EntityType entityType)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (entityId != null)
            {
                attrName = "entityId"; value = entityId; partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; attrName = "entityType"; value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType); partManager.XmlWriteManager.WriteAttribute(attrName, value);

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_GeoDataPointToEntityQuery.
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
