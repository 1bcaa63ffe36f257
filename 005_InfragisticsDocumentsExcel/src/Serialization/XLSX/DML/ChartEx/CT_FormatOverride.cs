using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Specifies a format override identified by an index.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_FormatOverride"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_FormatOverride"/>
    internal class CT_FormatOverride : ISupportSetProperty
    {
        #region Constructor

        public CT_FormatOverride()
        {
            // The list is created here and has a private setter, so SetProperty can append without
            // checking for null.
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

        #region SpPr

        /// <summary>
        /// Gets or sets the SpPr
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }

        #endregion SpPr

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

        #region Idx

        private uint idxField;

        /// <summary>
        /// Gets or sets the Idx
        /// </summary>
        public uint Idx
        {
            get
            {
                return this.idxField;
            }
            set
            {
                this.idxField = value;
            }
        }

        #endregion Idx

        #endregion Properties

        #region Methods

        #region Read

        #region Read(XmlPartManagerBase partManager, out uint idx)

        /// <summary>
        /// idx is 0 when the attribute is missing, which is the same as an explicit index of 0.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint idx)
        {
            idx = 0;

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "idx":
                        {
                            // A non-numeric or negative value throws, since the value is parsed as
                            // an unsigned integer.
                            idx = UInt32.Parse(attrInfo.Value, CultureInfo.InvariantCulture);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out uint idx)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, string elementName, uint idx)

        /// <summary>
        /// The index is always written. The caller writes spPr and extLst and closes the element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint idx)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            attrName = "idx";

            attrValue = idx.ToString(CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, string elementName, uint idx)

        #endregion // Write

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A value of the wrong type is stored as null by "as"; for CT_Extension that null is
            // still added to the list.
            switch (propId)
            {
                case ElementPropertyIds.CT_Extension:
                    this.ExtLst.Add(value as CT_Extension);
                    break;

                case ElementPropertyIds.CT_ShapeProperties_DML:
                    this.SpPr = value as CT_ShapeProperties_DML;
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
