/*
 * Holds the scaling of a value axis: optional max and min bounds and optional major and minor
 * units. The out-parameter Read scans the current element's attributes, and a parameterless
 * overload wraps the four results in a new instance. Write starts an element under the cx prefix
 * and emits each attribute only when it is not null. Text conversion is left to the
 * ST_DoubleOrAutomatic and ST_ValueAxisUnit types through Parse and ToXLSX.
 */
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_ValueAxisScaling
    {
        #region Members



        /// <summary>
        /// Null means no max attribute; min and both unit fields follow the same rule.
        /// </summary>
        private ST_DoubleOrAutomatic maxField;

        private ST_DoubleOrAutomatic minField;

        private ST_ValueAxisUnit majorUnitField;

        private ST_ValueAxisUnit minorUnitField;
        #endregion //Members

        #region Public Properties

        public ST_DoubleOrAutomatic Max
        {
            get
            {
                return this.maxField;
            }
            set
            {
                this.maxField = value;
            }
        }



        public ST_DoubleOrAutomatic Min
        {
            get
            {
                return this.minField;
            }
            set
            {
                this.minField = value;
            }
        }



        public ST_ValueAxisUnit MajorUnit
        {
            get
            {
                return this.majorUnitField;
            }
            set
            {
                this.majorUnitField = value;
            }
        }


        public ST_ValueAxisUnit MinorUnit
        {
            get
            {
                return this.minorUnitField;
            }
            set
            {
                this.minorUnitField = value;
            }
        }






        #endregion //Public Properties

        #region Methods

        #region Static

        #region Read
        internal static CT_ValueAxisScaling Read(XmlPartManagerBase partManager)
        {



            // Reads all four attributes through the out-parameter Read and places them in a new
            // instance. Any missing attribute remains null on that instance.
            ST_DoubleOrAutomatic max; ST_DoubleOrAutomatic min; ST_ValueAxisUnit majorUnit = null; ST_ValueAxisUnit minorUnit = null;Read(partManager, out max, out min, out majorUnit, out minorUnit); return (new CT_ValueAxisScaling() { Max = max, Min = min, MajorUnit = majorUnit, MinorUnit = minorUnit });
        }
        #endregion //Read
        #region Read_Element
        internal static void Read(XmlPartManagerBase partManager,out ST_DoubleOrAutomatic max, out ST_DoubleOrAutomatic min, out ST_ValueAxisUnit majorUnit, out ST_ValueAxisUnit minorUnit)
        {



            // All four outputs start as null, so absent attributes stay null. A repeated attribute
            // keeps the last parsed value.
            max = null; min = null; majorUnit = null; minorUnit = null; foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {

                var attrName = attr.AttributeName;
                var name = attrName.GetStrictQualifiedName(partManager.DocumentManager);





                switch (name)
                {









                    case "max":





                        // Conversion from text is left to ST_DoubleOrAutomatic.Parse, and min uses
                        // the same parser.
                        max = ST_DoubleOrAutomatic.Parse(attr.Value);





                        break;




                    case "min":





                        min = ST_DoubleOrAutomatic.Parse(attr.Value);





                        break;




                    case "majorUnit":





                        // Both unit attributes share ST_ValueAxisUnit.Parse.
                        majorUnit = ST_ValueAxisUnit.Parse(attr.Value);





                        break;




                    case "minorUnit":





                        minorUnit = ST_ValueAxisUnit.Parse(attr.Value);





                        break;




                }
            }
        }
        #endregion //Read_Element
        #region Write
        /// <summary>
        /// Every parameter is optional, and a null skips its attribute, so a call with only the
        /// part manager and name writes a bare element. The order majorUnit, max, min, minorUnit
        /// differs from Read's order of max, min, majorUnit, minorUnit. Same-typed neighbours can
        /// be swapped without a compile error, so named arguments keep a max from landing under
        /// min. The element is left open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_ValueAxisUnit majorUnit = null, ST_DoubleOrAutomatic max = null, ST_DoubleOrAutomatic min = null, ST_ValueAxisUnit minorUnit = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");





            string value; string attrName; if (majorUnit != null)
            {
                attrName = "majorUnit"; value = majorUnit.ToXLSX(); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; if (max != null)
            {
                attrName = "max"; value = max.ToXLSX(); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; if (min != null)
            {
                attrName = "min"; value = min.ToXLSX(); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            }; if (minorUnit != null)
            {
                attrName = "minorUnit"; value = minorUnit.ToXLSX(); partManager.XmlWriteManager.WriteAttribute(attrName, value);
            };

        }





        #endregion //Write


        #endregion //Static

        #region Instance

        #region ToString
        /// <summary>
        /// Returns the runtime type's name, for example CT_ValueAxisScaling.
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
