/*
 * Describes a query for the child geographic entities of one entity: an entityId attribute plus a
 * list of entity types. Read and Write handle only the entityId attribute. The type list is filled
 * separately, one value per SetProperty call. Write starts an element under the cx prefix, leaves
 * it open, and skips entityId when it is null.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_GeoChildEntitiesQuery : ISupportSetProperty
    {
        #region Members


        private string entityIdField;
        #endregion //Members

        public CT_GeoChildEntitiesQuery()
        {
            // Created empty in the constructor because SetProperty adds to the list directly, with
            // no null check.
            this.GeoChildTypes = new List<ST_EntityType>();
        }

        #region Public Properties

        public List<ST_EntityType> GeoChildTypes
        {
            get;private set;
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

        #region Read_Element
        /// <summary>
        /// Keeps the last entityId attribute found and takes its text unchanged. An element without
        /// one yields null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager,out string entityId)
        {



            entityId = default(string); foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "entityId":





                        entityId = attr.Value;





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            // A null id skips the attribute, mirroring the null that Read returns when the
            // attribute is absent.
            string value; string attrName; if (entityId != null)
            {
                attrName = "entityId"; value = entityId; partManager.XmlWriteManager.WriteAttribute(attrName, value);
            };

        }





        #endregion //Write


        #endregion //Static

        #region Instance
        /// <summary>
        /// Handles only GeoChildTypes and ignores any other id. The direct cast unboxes the value,
        /// so anything other than a boxed ST_EntityType, including null, throws instead of being
        /// stored. Duplicate types are kept, and list order follows call order.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {




                case ElementPropertyIds.GeoChildTypes:








                    this.GeoChildTypes.Add((ST_EntityType)value);




                    break;

            }
        }
        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_GeoChildEntitiesQuery.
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
