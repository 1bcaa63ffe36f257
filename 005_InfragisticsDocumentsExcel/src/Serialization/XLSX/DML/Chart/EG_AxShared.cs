/*
 * Holds the optional child elements that chart axes share and writes them as a flat run of XML
 * children inside whatever axis element the caller has already opened. Content arrives one element
 * at a time through SetProperty, keyed by ElementPropertyIds, and is kept in sixteen independent
 * nullable properties. Save later emits each property that is non-null, in a fixed sequence.
 * HasProperty reports which ids this group accepts, not which ones currently hold a value. Nothing
 * here checks one property against another, and no state lives outside the properties.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// ECMA-376, 21.2.2.30 EG_AxShared (Shared Group of Axis Properties).
    /// </summary>
    internal class EG_AxShared
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EG_AxShared"/> class.
        /// </summary>
        public EG_AxShared()
        {
        }

        #endregion //Constructor
        /// <summary>
        /// Every property starts null and stays null until SetProperty assigns it. Save skips a
        /// null property entirely, so an axis with nothing set writes no children at all. AxId and
        /// CrossAx are both CT_UnsignedInt, but they have separate ids and become separate
        /// elements.
        /// </summary>
        public CT_UnsignedInt AxId { get; set; }
        public CT_Scaling Scaling { get; set; }
        public CT_Boolean Delete{get;set;}
        public CT_AxPos AxPos{get;set;}
        /// <summary>
        /// MajorGridlines and MinorGridlines share CT_ChartLines, and MajorTickMark and
        /// MinorTickMark share CT_TickMark. Only the property id tells each pair apart, and Save
        /// always writes the major one before the minor one.
        /// </summary>
        public CT_ChartLines MajorGridlines{get;set;}
        public CT_ChartLines MinorGridlines{get;set;}
        public CT_Title Title{get;set;} 
        public CT_NumFmt_Chart NumFmt{get;set;}
        public CT_TickMark MajorTickMark { get; set; }
        public CT_TickMark MinorTickMark { get; set; }
        public CT_TickLblPos TickLblPos { get; set; }
        public CT_ShapeProperties_DML SpPr { get; set; }
        public CT_TextBody_DML TxPr { get; set; }
        public CT_UnsignedInt CrossAx { get; set; }
        /// <summary>
        /// Save checks Crosses and CrossesAt independently, so when both are set both elements are
        /// written. Nothing in this class chooses between them.
        /// </summary>
        public CT_Crosses Crosses{get;set;}
        public CT_Double CrossesAt{get;set;}

        #region Save

        /// <summary>
        /// Writes this instance to its own part.
        /// </summary>
        /// <param name="partManager">The part manager used to manage the parts.</param>
        /// <param name="saveManager">Save manager to be used during the save process.</param>
        /// <param name="writer">The writer used to save the content.</param>
        /// <param name="elementName">Unused; there is no element tag for this type.</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
        {
            // http://purl.oclc.org/ooxml/drawingml/chart/axId
            if (this.AxId != null)
            {
                // The blocks in Save run in a fixed order, and that order becomes the order of the
                // child elements in the written XML, so moving a block moves its element.
                // elementName is never read, because this group has no element tag of its own.
                this.AxId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/scaling
            if (this.Scaling != null)
            {
                this.Scaling.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scaling");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/delete
            if (this.Delete != null)
            {
                // The simple value wrappers (CT_UnsignedInt for axId and crossAx, CT_Boolean for
                // delete, CT_Double for crossesAt) are saved through an overload that takes an
                // extra "c" argument. The structured child types pass only the element name.
                this.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/axPos
            if (this.AxPos != null)
            {
                this.AxPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axPos");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/majorGridlines
            if (this.MajorGridlines != null)
            {
                this.MajorGridlines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorGridlines");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/minorGridlines
            if (this.MinorGridlines != null)
            {
                this.MinorGridlines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorGridlines");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/title
            if (this.Title != null)
            {
                this.Title.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/title");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/numFmt
            if (this.NumFmt != null)
            {
                this.NumFmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/majorTickMark
            if (this.MajorTickMark != null)
                this.MajorTickMark.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorTickMark");

            // http://purl.oclc.org/ooxml/drawingml/chart/minorTickMark
            if (this.MinorTickMark != null)
                this.MinorTickMark.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorTickMark");

            // http://purl.oclc.org/ooxml/drawingml/chart/tickLblPos
            if (this.TickLblPos != null)
                this.TickLblPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickLblPos");

            // http://purl.oclc.org/ooxml/drawingml/chart/spPr
            if (this.SpPr != null)
                SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            // http://purl.oclc.org/ooxml/drawingml/chart/txPr
            if (this.TxPr != null)
                TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            // http://purl.oclc.org/ooxml/drawingml/chart/crossAx
            if (this.CrossAx != null)
            {
                this.CrossAx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crossAx", "c");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/crosses
            if (this.Crosses != null)
            {
                this.Crosses.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crosses");
            }
            // http://purl.oclc.org/ooxml/drawingml/chart/crossesAt
            if (this.CrossesAt != null)
            {
                this.CrossesAt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crossesAt", "c");
            }
        }

        #endregion //Save

        #region SetProperty
        /// <summary>
        /// Sets the value of a specified property.
        /// </summary>
        /// <param name="propId">The property to be set.</param>
        /// <param name="value">The value to set the property to.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each case converts the value with as, so a value of the wrong type stores null and
            // clears whatever was there before. For example, passing a CT_Double under AxId leaves
            // AxId null, and Save then omits axId. A second call with the same id replaces the
            // earlier value, because each property holds a single element. Ids not listed fall out
            // of the switch and are ignored without error.
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                    this.AxId = value as CT_UnsignedInt;
                    break;

                case ElementPropertyIds.Scaling:
                    this.Scaling = value as CT_Scaling;
                    break;

                case ElementPropertyIds.Delete:
                    this.Delete = value as CT_Boolean;
                    break;

                case ElementPropertyIds.AxPos:
                    this.AxPos = value as CT_AxPos;
                    break;

                case ElementPropertyIds.MajorGridlines:
                    this.MajorGridlines = value as CT_ChartLines;
                    break;

                case ElementPropertyIds.MinorGridlines:
                    this.MinorGridlines = value as CT_ChartLines;
                    break;

                case ElementPropertyIds.Title:
                    this.Title = value as CT_Title;
                    break;

                case ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumFmt_Chart;
                    break;

                case ElementPropertyIds.MajorTickMark:
                    this.MajorTickMark = value as CT_TickMark;
                    break;

                case ElementPropertyIds.MinorTickMark:
                    this.MinorTickMark = value as CT_TickMark;
                    break;

                case ElementPropertyIds.TickLblPos:
                    this.TickLblPos = value as CT_TickLblPos;
                    break;

                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;

                case ElementPropertyIds.CrossAx:
                    this.CrossAx = value as CT_UnsignedInt;
                    break;

                case ElementPropertyIds.Crosses:
                    this.Crosses = value as CT_Crosses;
                    break;

                case ElementPropertyIds.CrossesAt:
                    this.CrossesAt = value as CT_Double;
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
            // The answer depends only on propId, never on the stored values: AxId returns true
            // even while AxId is null. The list matches the sixteen ids that SetProperty handles,
            // so an id added to one switch needs adding to the other.
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                case ElementPropertyIds.Scaling:
                case ElementPropertyIds.Delete:
                case ElementPropertyIds.AxPos:
                case ElementPropertyIds.MajorGridlines:
                case ElementPropertyIds.MinorGridlines:
                case ElementPropertyIds.Title:
                case ElementPropertyIds.NumFmt:
                case ElementPropertyIds.MajorTickMark:
                case ElementPropertyIds.MinorTickMark:
                case ElementPropertyIds.TickLblPos:
                case ElementPropertyIds.SpPr:
                case ElementPropertyIds.TxPr:
                case ElementPropertyIds.CrossAx:
                case ElementPropertyIds.Crosses:
                case ElementPropertyIds.CrossesAt:
                    return true;
            }

            // Any id outside those sixteen, such as ShowVal, yields false.
            return false;
        }
        #endregion //HasProperty

    }
}
