/*
 * Describes one entity in a geographic hierarchy by name, id and entity type. The out-parameter
 * Read scans the current element's attributes, and a parameterless overload wraps the result in a
 * new instance. Write starts an element under the cx prefix. It writes the id and name only when
 * they are not null, and it always writes the type.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_GeoHierarchyEntity
    {
        #region Members



        private string entityNameField;

        private string entityIdField;

        private ST_EntityType entityTypeField;
        #endregion //Members

        #region Public Properties

        public string EntityName
        {
            get
            {
                return this.entityNameField;
            }
            set
            {
                this.entityNameField = value;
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






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read
        internal static CT_GeoHierarchyEntity Read(XmlPartManagerBase partManager)
        {
            // The Unsupported initializer never reaches the instance, because the out-parameter
            // Read assigns entityType before returning. An element without an entityType attribute
            // therefore produces Address.
            string entityName = null;string entityId = null;ST_EntityType entityType = ST_EntityType.Unsupported;Read(partManager, out entityName, out entityId, out entityType); return (new CT_GeoHierarchyEntity() { EntityId = entityId, EntityType = entityType, EntityName = entityName });
        }
        #endregion //Read
        #region Read_Element
        internal static void Read(XmlPartManagerBase partManager,out string entityName, out string entityId, out ST_EntityType entityType)
        {



            // Each output is assigned up front, so all three are set even when the element has no
            // attributes. Names and ids are kept as raw text, and a repeated attribute keeps its
            // last value.
            entityName = default(string); entityId = default(string); entityType = ST_EntityType.Address; foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "entityName":





                        entityName = attr.Value;





                        break;




                    case "entityId":





                        entityId = attr.Value;





                        break;




                    case "entityType":





                        // Address is passed as the second argument, matching the value used when
                        // the attribute is absent.
                        entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attr.Value, ST_EntityType.Address);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// Takes entityId before entityName, the opposite of Read's out order. Both are strings, so
        /// a swapped positional call still compiles and writes each value under the other's
        /// attribute name; passing them by name avoids this. The output order is entityId,
        /// entityName, entityType, and the element is left open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId, string entityName, ST_EntityType entityType)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (entityId != null)
            {
                attrName = "entityId"; value = entityId; partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; if (entityName != null)
            {
                attrName = "entityName"; value = entityName; partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; attrName = "entityType"; value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType); partManager.XmlWriteManager.WriteAttribute(attrName, value);

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_GeoHierarchyEntity.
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
