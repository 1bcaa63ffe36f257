/*
 * Holds the data of a color-scale element: a list of SML cfvo entries and one color, both plain
 * settable references. The element has no attributes of its own, so the static Read and Write
 * always throw NotSupportedException instead of reading or writing anything. The element's data
 * lives only in the Cfvo and Color properties.
 */
using System;
using System.Collections.Generic;
using excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;
using xlsxSML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Represents the &lt;colorScale&gt; element.
    /// </summary>
	internal class CT_ColorScale_SML2009
    {
        #region Member Variables

        /// <summary>
        /// Not created by the constructor; stays null until a caller assigns a list.
        /// </summary>
        private List<xlsxSML.CT_Cfvo> cfvoField;
        private excel2007.ColorInfo colorField;
        #endregion //Member Variables

        #region Constructor
        public CT_ColorScale_SML2009()
		{
		}
        #endregion

        #region Methods
        #region Static Methods

        #region Read

        /// <summary>
        /// Reads the element.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager)
		{
			// Throws on every call, so code handling this element must not route it through this
			// attribute reader.
			throw new System.NotSupportedException( "The corresponding XML element for this class has no attributes, so there is nothing to read." );
		}
        #endregion //Read

        #region Write

        /// <summary>
        /// Writes the element.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        internal static void Write(XmlPartManagerBase partManager, string elementName)
        {
            // Throws on every call, so no element is started and no attribute is written.
            throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
        }
        #endregion //Write
        #endregion //Static Methods
        #endregion //Methods

        #region Properties
        #region Public Properties

        #region Cfvo

        public List<xlsxSML.CT_Cfvo> Cfvo
        {
            get { return this.cfvoField; }
            set { this.cfvoField = value; }
        }
        #endregion //Cfvo

        #region Color

        public excel2007.ColorInfo Color
        {
            get { return this.colorField; }
            set { this.colorField = value; }
        }
        #endregion //Color
        #endregion //Public Properties


        #endregion //Properties
    }
}
