using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// This element specifies the position of the tick mark relative to the axis.
    /// The tick marks can cross the axis, be inside the axis, or outside the axis.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_TickMarks"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_TickMarks"/>
    internal class CT_TickMarks : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Null means the type attribute is absent, and Write then leaves it out.
        /// </summary>
        private ST_TickMarksType? typeField;

        #endregion // Member Variables    

        #region Constructor

        public CT_TickMarks()
        {
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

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

        #region Type

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        public ST_TickMarksType? Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        #endregion Type

        #endregion Properties

        #region Methods

        #region Read

        #region Read(XmlPartManagerBase partManager, out ST_TickMarksType? type)

        /// <summary>
        /// type stays null when the attribute is missing.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_TickMarksType? type)
        {
            type = default(ST_TickMarksType?);

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "type":
                        {
                            // _in is the value passed for text the parser cannot map, so an
                            // unknown tick type reads back as _in.
                            type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TickMarksType>(attrInfo.Value, ST_TickMarksType._in);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out ST_TickMarksType? type)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, string elementName, ST_TickMarksType? type)

        /// <summary>
        /// Only the start tag is written, with type only when it has a value; the caller writes
        /// extensions and closes.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TickMarksType? type = default(ST_TickMarksType?))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            if (type.HasValue)
            {
                attrName = "type";

                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TickMarksType>(type.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, string elementName, ST_TickMarksType? type)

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
                case ElementPropertyIds.CT_Extension:
                    // Only extensions are accepted; other ids are ignored.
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
