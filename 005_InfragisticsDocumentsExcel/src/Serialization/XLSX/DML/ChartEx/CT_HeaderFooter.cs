using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// This element collects the unique text strings intended for use in headers and footers on a given chart.
    /// </summary>
    ///<remarks>
    ///!SupportsProperty MappedName=evenFooter_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=evenHeader_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=firstFooter_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=firstHeader_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=oddFooter_el Since=7.1.20071.2004
    ///!SupportsProperty MappedName=oddHeader_el Since=7.1.20071.2004
    ///</remarks>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_HeaderFooter"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_HeaderFooter"/>
    internal class CT_HeaderFooter : ISupportSetProperty
    {
        #region Constants

        /// <summary>
        /// Default value for differentFirst
        /// </summary>
        internal const bool DefaultDifferentFirst = false;

        /// <summary>
        /// Default value for differentOddEven
        /// </summary>
        internal const bool DefaultDifferentOddEven = false;

        /// <summary>
        /// Default value for alignWithMargins
        /// </summary>
        internal const bool DefaultAlignWithMargins = true;

        #endregion // Constants

        #region Member Variables

        /// <summary>
        /// The six header and footer texts are filled only through SetProperty from child elements,
        /// not from attributes in Read.
        /// </summary>
        private string oddHeaderField;

        private string oddFooterField;

        private string evenHeaderField;

        private string evenFooterField;

        private string firstHeaderField;

        private string firstFooterField;

        /// <summary>
        /// These flags are nullable so an attribute left out of the file stays null and is not
        /// written back, even though defaults are declared above.
        /// </summary>
        private bool? alignWithMarginsField;

        private bool? differentOddEvenField;

        private bool? differentFirstField;

        #endregion // Member Variables    

        #region Constructor

        public CT_HeaderFooter()
        {
        }

        #endregion Constructor

        #region Properties

        #region OddHeader

        /// <summary>
        /// Gets or sets the OddHeader
        /// </summary>
        public string OddHeader
        {
            get
            {
                return this.oddHeaderField;
            }
            set
            {
                this.oddHeaderField = value;
            }
        }

        #endregion OddHeader

        #region OddFooter

        /// <summary>
        /// Gets or sets the OddFooter
        /// </summary>
        public string OddFooter
        {
            get
            {
                return this.oddFooterField;
            }
            set
            {
                this.oddFooterField = value;
            }
        }

        #endregion OddFooter

        #region EvenHeader

        /// <summary>
        /// Gets or sets the EvenHeader
        /// </summary>
        public string EvenHeader
        {
            get
            {
                return this.evenHeaderField;
            }
            set
            {
                this.evenHeaderField = value;
            }
        }

        #endregion EvenHeader

        #region EvenFooter

        /// <summary>
        /// Gets or sets the EvenFooter
        /// </summary>
        public string EvenFooter
        {
            get
            {
                return this.evenFooterField;
            }
            set
            {
                this.evenFooterField = value;
            }
        }

        #endregion EvenFooter

        #region FirstHeader

        /// <summary>
        /// Gets or sets the FirstHeader
        /// </summary>
        public string FirstHeader
        {
            get
            {
                return this.firstHeaderField;
            }
            set
            {
                this.firstHeaderField = value;
            }
        }

        #endregion FirstHeader

        #region FirstFooter

        /// <summary>
        /// Gets or sets the FirstFooter
        /// </summary>
        public string FirstFooter
        {
            get
            {
                return this.firstFooterField;
            }
            set
            {
                this.firstFooterField = value;
            }
        }

        #endregion FirstFooter

        #region AlignWithMargins

        /// <summary>
        /// Gets or sets the AlignWithMargins
        /// </summary>
        public bool? AlignWithMargins
        {
            get
            {
                return this.alignWithMarginsField;
            }
            set
            {
                this.alignWithMarginsField = value;
            }
        }

        #endregion AlignWithMargins

        #region DifferentOddEven

        /// <summary>
        /// Gets or sets the DifferentOddEven
        /// </summary>
        public bool? DifferentOddEven
        {
            get
            {
                return this.differentOddEvenField;
            }
            set
            {
                this.differentOddEvenField = value;
            }
        }

        #endregion DifferentOddEven

        #region DifferentFirst

        /// <summary>
        /// Gets or sets the DifferentFirst
        /// </summary>
        public bool? DifferentFirst
        {
            get
            {
                return this.differentFirstField;
            }
            set
            {
                this.differentFirstField = value;
            }
        }

        #endregion DifferentFirst

        #endregion Properties

        #region Methods

        #region Read

        #region Read(XmlPartManagerBase partManager, out bool? alignWithMargins, out bool? differentOddEven, out bool? differentFirst)

        /// <summary>
        /// Each flag stays null unless its attribute is present, so absence is kept separate from
        /// an explicit false.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out bool? alignWithMargins, out bool? differentOddEven, out bool? differentFirst)
        {
            alignWithMargins = default(bool?);

            differentOddEven = default(bool?);

            differentFirst = default(bool?);

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "alignWithMargins":
                        {
                            // ST_OnOff.ParseBool turns the on/off text of the attribute into a
                            // bool.
                            alignWithMargins = ST_OnOff.ParseBool(attrInfo.Value);
                            break;
                        }

                    case "differentOddEven":
                        {
                            differentOddEven = ST_OnOff.ParseBool(attrInfo.Value);
                            break;
                        }

                    case "differentFirst":
                        {
                            differentFirst = ST_OnOff.ParseBool(attrInfo.Value);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out bool? alignWithMargins, out bool? differentOddEven, out bool? differentFirst)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, string elementName, bool? alignWithMargins, bool? differentFirst, bool? differentOddEven)

        /// <summary>
        /// Only flags that have a value are written, so a null flag leaves the attribute out and
        /// readers fall back to the declared defaults. The caller writes the child text elements
        /// and closes the element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? alignWithMargins = default(bool?), bool? differentFirst = default(bool?), bool? differentOddEven = default(bool?))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            if (alignWithMargins.HasValue)
            {
                attrName = "alignWithMargins";

                attrValue = ST_OnOff.ToString(alignWithMargins.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }

            if (differentFirst.HasValue)
            {
                attrName = "differentFirst";

                attrValue = ST_OnOff.ToString(differentFirst.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }

            if (differentOddEven.HasValue)
            {
                attrName = "differentOddEven";

                attrValue = ST_OnOff.ToString(differentOddEven.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, string elementName, bool? alignWithMargins, bool? differentFirst, bool? differentOddEven)

        #endregion // Write

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A value that is not a string becomes null through "as", clearing that text. Unknown
            // ids are ignored.
            switch (propId)
            {
                case ElementPropertyIds.EvenFooter:
                    this.EvenFooter = value as string;
                    break;

                case ElementPropertyIds.EvenHeader:
                    this.EvenHeader = value as string;
                    break;

                case ElementPropertyIds.FirstFooter:
                    this.FirstFooter = value as string;
                    break;

                case ElementPropertyIds.FirstHeader:
                    this.FirstHeader = value as string;
                    break;

                case ElementPropertyIds.OddFooter:
                    this.OddFooter = value as string;
                    break;

                case ElementPropertyIds.OddHeader:
                    this.OddHeader = value as string;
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
