/*
 * Represents a query that starts from a latitude and longitude point and names an entity type. The
 * out-parameter Read scans the current element's attributes. The parameterless Read wraps it and
 * builds an instance from the results. Write starts an element under the cx prefix and always
 * emits all three attributes. Numbers go through the invariant culture on both sides, so a file
 * reads the same whatever the machine's locale.
 */
using System.Globalization;
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_GeoDataPointQuery
    {
        #region Members



        private ST_EntityType entityTypeField;

        /// <summary>
        /// A plain double with no unset state. A missing attribute reads as 0, which cannot be told
        /// apart from a real zero latitude.
        /// </summary>
        private double latitudeField;

        private double longitudeField;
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



        public double Latitude
        {
            get
            {
                return this.latitudeField;
            }
            set
            {
                this.latitudeField = value;
            }
        }



        public double Longitude
        {
            get
            {
                return this.longitudeField;
            }
            set
            {
                this.longitudeField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read
        internal static CT_GeoDataPointQuery Read(XmlPartManagerBase partManager)
        {
            // The initial values of the locals do not matter, because the out call assigns all
            // three before returning. Missing attributes therefore come back as Address, 0 and 0.
            ST_EntityType entityType = ST_EntityType.Address;double latitude = 0;double longitude = 0;Read(partManager, out entityType, out latitude, out longitude); return (new CT_GeoDataPointQuery() { EntityType = entityType, Latitude = latitude, Longitude = longitude });
        }
        #endregion //Read
        #region Read_Element
        internal static void Read(XmlPartManagerBase partManager,out ST_EntityType entityType, out double latitude, out double longitude)
        {



            // Defaults are assigned first so that every output is set even when its attribute is
            // missing. A repeated attribute keeps its last value.
            entityType = ST_EntityType.Address; latitude = default(double); longitude = default(double); foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "entityType":





                        // Address is passed as the second argument, which is also the value the
                        // output keeps when the attribute is absent.
                        entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attr.Value, ST_EntityType.Address);





                        break;




                    case "latitude":





                        // Parses with the invariant culture, so "47.6" reads as 47.6 on any
                        // locale. Text that is not a number throws FormatException.
                        latitude = double.Parse(attr.Value, CultureInfo.InvariantCulture);





                        break;




                    case "longitude":





                        longitude = double.Parse(attr.Value, CultureInfo.InvariantCulture);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_EntityType entityType, double latitude, double longitude)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            // Writes entityType, latitude and longitude in that order, with no null checks. The
            // "R" format produces text that parses back to the same double; for example, 0.1
            // writes as "0.1" and reads back exactly, so a read followed by a write does not
            // drift.
            string value; string attrName; attrName = "entityType"; value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType); partManager.XmlWriteManager.WriteAttribute(attrName, value); attrName = "latitude"; value = latitude.ToString("R", CultureInfo.InvariantCulture); partManager.XmlWriteManager.WriteAttribute(attrName, value); attrName = "longitude"; value = longitude.ToString("R", CultureInfo.InvariantCulture); partManager.XmlWriteManager.WriteAttribute(attrName, value);

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_GeoDataPointQuery.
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
