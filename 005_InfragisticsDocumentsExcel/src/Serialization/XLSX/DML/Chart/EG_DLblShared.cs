/*
 * Holds the data-label settings shared by a single label and by a label collection, and writes
 * them as bare child elements inside the label element the caller has opened. Group_DLbl and
 * Group_DLbls each create one lazily through their Group getter. They forward every id they do not
 * handle themselves, and they call its Save with a null element name. Group_DLbl writes it after
 * layout and tx, while Group_DLbls writes it before the leader-line elements. Values are stored as
 * separate nullable properties, and Save emits the non-null ones in a fixed order.
 */
using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.33 EG_DLblShared (Shared Group of Data Labels for User-Specified Data Points).
    /// </summary>
    internal class EG_DLblShared
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_DLblShared"/> class.
        /// </summary>
        public EG_DLblShared()
        {
        }

        #endregion //Constructor

        /// <summary>
        /// Each property stays null until it is set, and Save skips null ones. An instance that
        /// exists only because a Group getter created it therefore writes nothing.
        /// </summary>
        public CT_NumFmt_Chart NumFmt { get; set; }
        public CT_ShapeProperties_DML SpPr { get; set; }
        public CT_TextBody_DML TxPr { get; set; }
        public CT_DLblPos DLblPos { get; set; }
        public CT_Boolean ShowLegendKey { get; set; }
        public CT_Boolean ShowVal { get; set; }
        public CT_Boolean ShowCatName { get; set; }
        public CT_Boolean ShowSerName { get; set; }
        public CT_Boolean ShowPercent { get; set; }
        public CT_Boolean ShowBubbleSize { get; set; }
        /// <summary>
        /// Separator is a plain string rather than an element type. SetProperty expects the string
        /// itself, and Save writes it through WriteValue instead of an element's Save method.
        /// </summary>
        public String Separator { get; set; }

        #region SetProperty

        /// <summary>
        /// Sets the value of a specified property.
        /// </summary>
        /// <param name="propId">The property to be set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetProperty(ElementPropertyIds propId, Object value)
        {
            // Unlike the other shared chart groups, an id not listed here reaches the default
            // branch and fails a Debug.Assert. Group_DLbl and Group_DLbls route every id they do
            // not claim into this method, so an unexpected id from them trips the assert in debug
            // builds. In release builds the assert is compiled out and the id is simply ignored.
            switch (propId)
            {
                // http://purl.oclc.org/ooxml/drawingml/chart/numFmt
                case ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumFmt_Chart;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/spPr
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/txPr
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/dLblPos
                case ElementPropertyIds.DLblPos:
                    this.DLblPos = value as CT_DLblPos;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/showLegendKey
                case ElementPropertyIds.ShowLegendKey:
                    this.ShowLegendKey = value as CT_Boolean;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/showVal
                case ElementPropertyIds.ShowVal:
                    this.ShowVal = value as CT_Boolean;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/showCatName
                case ElementPropertyIds.ShowCatName:
                    this.ShowCatName = value as CT_Boolean;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/showSerName
                case ElementPropertyIds.ShowSerName:
                    this.ShowSerName = value as CT_Boolean;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/showPercent
                case ElementPropertyIds.ShowPercent:
                    this.ShowPercent = value as CT_Boolean;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/showBubbleSize
                case ElementPropertyIds.ShowBubbleSize:
                    this.ShowBubbleSize = value as CT_Boolean;
                    break;

                // http://purl.oclc.org/ooxml/drawingml/chart/separator
                case ElementPropertyIds.Separator:
                    // A value that is not a string becomes null through as. That removes the
                    // separator from the output instead of raising an error.
                    this.Separator = value as String;
                    break;
                default:
                    Debug.Assert(false);
                    break;
            }
        }

        #endregion //SetProperty

        #region HasProperty

        /// <summary>
        /// Returns whether the specified element has the specified property set all the way down the heirarchy.
        /// </summary>
        /// <param name="propId">The property to inspect.</param>
        /// <returns>Whether the specified element has the specified property set all the way down the heirarchy.</returns>
        public bool HasProperty(ElementPropertyIds propId)
        {
            // Returns true for the eleven ids that SetProperty accepts, whether or not they
            // currently hold a value. Group_DLbl and Group_DLbls return this result for every id
            // they do not claim themselves, so this list also decides what those wrappers report.
            switch (propId)
            {
                case ElementPropertyIds.NumFmt:
                case ElementPropertyIds.SpPr:
                case ElementPropertyIds.TxPr:
                case ElementPropertyIds.DLblPos:
                case ElementPropertyIds.ShowLegendKey:
                case ElementPropertyIds.ShowVal:
                case ElementPropertyIds.ShowCatName:
                case ElementPropertyIds.ShowSerName:
                case ElementPropertyIds.ShowPercent:
                case ElementPropertyIds.ShowBubbleSize:
                case ElementPropertyIds.Separator:
                    return true;
            }

            // Keep this list equal to the SetProperty cases. An id answered true here but missing
            // there would reach the assert when it is set.
            return false;
        }

        #endregion //HasProperty

        #region Save

        /// <summary>
        /// Writes this instance to its own part.
        /// </summary>
        /// <param name="partManager">The part manager used to manage the parts.</param>
        /// <param name="saveManager">Save manager to be used during the save process.</param>
        /// <param name="writer">The writer used to save the content.</param>
        /// <param name="elementName">Writes the specified value for val.</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
        {
            // The checks run in a fixed order that becomes the order of the child elements in the
            // output. elementName is not read, because this group writes no element of its own;
            // both wrappers pass null.
            if (this.NumFmt != null)
                NumFmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");

            if (this.SpPr != null)
                SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (this.TxPr != null)
                TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            if (this.DLblPos != null)
                DLblPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLblPos");

            // The six CT_Boolean show flags use the overload with the extra "c" argument. The
            // structured properties above them pass only the element name.
            if (this.ShowLegendKey != null)
                ShowLegendKey.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showLegendKey", "c");

            if (this.ShowVal != null)
                ShowVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showVal", "c");

            if (this.ShowCatName != null)
                ShowCatName.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showCatName", "c");

            if (this.ShowSerName != null)
                ShowSerName.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showSerName", "c");

            if (this.ShowPercent != null)
                ShowPercent.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showPercent", "c");

            if (this.ShowBubbleSize != null)
                ShowBubbleSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showBubbleSize", "c");

            // The separator is written last, after all the show flags, so it follows them in the
            // output.
            if (this.Separator != null)
                this.Separator.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/separator", "c");
        }

        #endregion //Save
    }
}
