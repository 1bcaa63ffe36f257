/*
 * Models a conditional-formatting element that groups SML cfRule entries, a cell-range reference
 * and an extension list, plus one optional pivot flag. The static Read and Write handle only the
 * pivot attribute. Read returns it through an out parameter, or null when it is absent. Write
 * opens the named element and adds pivot only when a value is given. The rule list and the other
 * children are held in plain properties that neither method touches.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using spreadsheetML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
using excel2006 = Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;


namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Represents the &lt;conditionalFormatting&gt; element.
    /// </summary>
	internal class CT_ConditionalFormatting_SML2009
    {
        #region Constants

        /// <summary>
        /// The default for pivot is false, but it is not applied here. An absent pivot reads as
        /// null, and a false passed to Write is still emitted.
        /// </summary>
        internal const bool DefaultPivot = false;

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// Not created by the constructor; stays null until a caller assigns a list.
        /// </summary>
        private List<spreadsheetML.CT_CfRule> cfRuleField;
        private excel2006.CT_Sqref sqrefField;
        private CT_ExtensionList extLstField;
        private bool? pivotField;
        #endregion //Member Variables

        #region Constructor
        public CT_ConditionalFormatting_SML2009()
		{
		}
        #endregion //Constructor

        #region Methods
        #region Static Methods

        #region Read

        /// <summary>
        /// Reads the element.
        /// </summary>
        /// <param name="pivot">(out) Value of the attribute.</param>
		internal static void Read(XmlPartManagerBase partManager, out bool? pivot)
		{
			// Set to null before scanning, so an element without a pivot attribute yields null;
			// any other attribute name is ignored by the switch.
			pivot = null;

			foreach ( AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( av.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "pivot":
						pivot = ST_OnOff.ParseBool( av.Value );
						break;
				}
			}
		}
        #endregion //Read

        #region Write

        /// <summary>
        /// Writes the element.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="pivot">Value of the attribute.</param>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
                                bool? pivot = null)
        {
            #region Write Element & Attributes

            // The element is opened but not closed here, so the caller writes the children and the
            // end of the element.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            string attrVal = null;
            string attrName = null;

            if (pivot != null)
            {
                attrName = "pivot";
                attrVal = ST_OnOff.ToString(pivot.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            #endregion //Write Element & Attributes
        }
        #endregion //Write
        #endregion //Static Methods
        #endregion //Methods

        #region Properties
        #region Public Properties

        #region CfRule

        public List<spreadsheetML.CT_CfRule> CfRule
        {
            get { return this.cfRuleField; }
            set { this.cfRuleField = value; }
        }
        #endregion //CfRule

        #region Sqref

        public excel2006.CT_Sqref Sqref
        {
            get { return this.sqrefField; }
            set { this.sqrefField = value; }
        }
        #endregion //Sqref

        #region ExtLst

        public CT_ExtensionList ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }
        #endregion //ExtLst

        #region Pivot

        public bool? Pivot
        {
            get { return this.pivotField; }
            set { this.pivotField = value; }
        }
        #endregion //Pivot
        #endregion //Public Properties


        #endregion //Properties
    }
}
