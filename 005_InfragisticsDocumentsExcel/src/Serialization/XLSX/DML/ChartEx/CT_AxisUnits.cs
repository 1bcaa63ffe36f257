using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Axis units settings.
    /// </summary>
    ///<remarks>
    ///!SupportsProperty MappedName=unitsLabel_el Since=7.1.20071.2004
    ///</remarks>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_AxisUnits"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_AxisUnits"/>
    internal class CT_AxisUnits : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// UnitsLabel is set only through SetProperty; Read and Write handle only the unit
        /// attribute.
        /// </summary>
        private CT_AxisUnitsLabel unitsLabelField;

        private ST_AxisUnit? unitField;

        #endregion // Member Variables    

        #region Constructor

        public CT_AxisUnits()
        {
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

        #region UnitsLabel

        /// <summary>
        /// Gets or sets the UnitsLabel
        /// </summary>
        public CT_AxisUnitsLabel UnitsLabel
        {
            get
            {
                return this.unitsLabelField;
            }
            set
            {
                this.unitsLabelField = value;
            }
        }

        #endregion UnitsLabel

        #region ExtLst

        /// <summary>
        /// Gets the ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get;
            private set;
        }

        #endregion ExtLst

        #region Unit

        /// <summary>
        /// Gets or sets the Unit
        /// </summary>
        public ST_AxisUnit? Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }

        #endregion Unit

        #endregion Properties

        #region Methods

        #region Read

        #region Read(XmlPartManagerBase partManager, out ST_AxisUnit? unit)

        /// <summary>
        /// unit stays null when the attribute is absent.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_AxisUnit? unit)
        {
            unit = default(ST_AxisUnit?);

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "unit":
                        {
                            // hundreds is the value passed for text the parser cannot map.
                            unit = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AxisUnit>(attrInfo.Value, ST_AxisUnit.hundreds);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out ST_AxisUnit? unit)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, string elementName, ST_AxisUnit? unit)

        /// <summary>
        /// unit is written only when it has a value; the caller writes the label and extensions and
        /// closes.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_AxisUnit? unit = default(ST_AxisUnit?))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            if (unit.HasValue)
            {
                attrName = "unit";

                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AxisUnit>(unit.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, string elementName, ST_AxisUnit? unit)

        #endregion // Write

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // A later unitsLabel replaces an earlier one.
                case ElementPropertyIds.CT_AxisUnitsLabel:
                    this.UnitsLabel = value as CT_AxisUnitsLabel;
                    break;

                case ElementPropertyIds.CT_Extension:
                    this.ExtLst.Add(value as CT_Extension);
                    break;
            }
        }

        #endregion SetProperty

        #region ToString

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if (thisType != null)
            {
                return thisType.Name;
            }

            return base.ToString();
        }

        #endregion ToString

        #endregion Methods
    }
}
