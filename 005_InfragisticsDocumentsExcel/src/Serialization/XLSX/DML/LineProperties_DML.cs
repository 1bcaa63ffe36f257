/*
 * Holds a DrawingML line element: its attributes, its fill, dash and join groups, its head and
 * tail ends, and an extension list, plus a list type that collects several such lines. Read builds
 * an instance from just the four attributes of the current element. Everything else can arrive
 * through SetProperty, which assigns the end and extension-list ids directly and offers any other
 * id to the dash, fill and join groups in that order. Save opens the element through Write, emits
 * the groups, ends and extension list in a fixed order, and then closes it.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Holds an ordered list of line property elements in Ln.
    /// </summary>
    internal class CT_LineStyleList
    {
        // constructor
        public CT_LineStyleList()
        {
            // Starts with an empty list, so items can be added to Ln without a null check. The
            // setter can still replace the list.
            Ln = new System.Collections.Generic.List<CT_LineProperties_DML>();
        }

        // properties
        public System.Collections.Generic.List<CT_LineProperties_DML> Ln { get; set; }
    }

    #region CT_LineProperties_DML

    // EXAMPLE
    /*
    <xdr:cNvPr id="3" name="Rectangle 2"/>
    <xdr:cNvSpPr/>
    <xdr:spPr>
      <a:xfrm>
        <a:off x="609458" y="603702"/>
        <a:ext cx="1075765" cy="318473"/>
      </a:xfrm>
      <a:prstGeom prst="rect">
        <a:avLst/>
      </a:prstGeom>
      <a:ln w="9360">
        <a:noFill/>
        <a:miter lim="800000"/>
        <a:headEnd/>
        <a:tailEnd/>
      </a:ln>
    </xdr:spPr>
    */

    /// <summary>
    /// Specifies the presence of an outline or border line around a graphical object.
    /// </summary>
    /// <remarks>
    /// This element specifies the existence of an outline or border line around whatever graphical object is contained within the <![CDATA[<a:ln> element]]>
    /// </remarks>
    /// <example>
    /// The simple example below has no outline or border line around its contained graphical content:
    ///
    /// <![CDATA[<a:ln>]]>
    ///   <![CDATA[<a:noFill/>]]>
    /// <![CDATA[</a:ln>]]>
    /// </example>
    internal class CT_LineProperties_DML : CT_LinePropertiesBase,
        ISupportSetProperty
    {
        /// <summary>
        /// Backing fields for the three groups. Each is created on first access through its
        /// property.
        /// </summary>
        private EG_LineFillProperties _fill;
        private EG_LineDashProperties _dash;
        private EG_LineJoinProperties _join;

        /// <summary>
        /// Never returns null, because the first read creates the group. Save reads all three group
        /// properties, so after any Save all three groups exist.
        /// </summary>
        public EG_LineFillProperties Group_Fill
        {
            get
            {
                if (this._fill == null)
                {
                    this._fill = new EG_LineFillProperties();
                }

                return _fill;
            }
        }

        public EG_LineDashProperties Group_Dash
        {
            get
            {
                if (this._dash == null)
                {
                    this._dash = new EG_LineDashProperties();
                }

                return _dash;
            }
        }

        public EG_LineJoinProperties Group_Join
        {
            get
            {
                if (this._join == null)
                {
                    this._join = new EG_LineJoinProperties();
                }

                return _join;
            }
        }

        /// <summary>
        /// Returns/sets the width of the line expressed in EMUs
        /// </summary>
        public int? WidthInEMUs { get; set; }

        public CT_OfficeArtExtensionList ExtLst { get; set; }

        #region Read

        /// <summary>
        /// Takes the w, cap, cmpd and algn attributes of the current element through ReadLnElement,
        /// and each stays null when absent. The groups, ends, ExtLst and WidthInEMUs are not set
        /// here.
        /// </summary>
        public static CT_LineProperties_DML Read(XmlPartManagerBase pm)
        {
            ST_LineWidth? w = null;
            ST_LineCap? cap = null;
            ST_CompoundLine? cmpd = null;
            ST_PenAlignment? algn = null;

            NamespaceDefinitions.DrawingMLMain.ReadLnElement(pm, out w, out cap, out cmpd, out algn);

            // write the properties into the object instance
            var result = new CT_LineProperties_DML
            {
                W = w,
                Cap = cap,
                Cmpd = cmpd,
                Algn = algn,
            };

            return result;
        }

        #endregion //Read
        #region Write

        /// <summary>
        /// Writes only the start tag and its attributes, leaving the element open for Save to add
        /// children and close it. Does nothing when instance is null.
        /// </summary>
        private static void Write(XmlPartManagerBase partManager, CT_LineProperties_DML instance, string elementName)
        {
            if (instance == null)
                return;

            XmlWriteManager writer = partManager.XmlWriteManager;
            writer.WriteStartElement(elementName, "a");

            string attr, value;
            // Each attribute is optional and is written only when its nullable value is set, in
            // the order algn, cap, cmpd, w.
            if (instance.Algn.HasValue)
            {
                attr = "algn";
                value = instance.Algn.Value.ToString();
                writer.WriteAttribute(attr, value);
            }
            if (instance.Cap.HasValue)
            {
                attr = "cap";
                value = instance.Cap.Value.ToString();
                writer.WriteAttribute(attr, value);
            }
            if (instance.Cmpd.HasValue)
            {
                attr = "cmpd";
                value = instance.Cmpd.Value.ToString();
                writer.WriteAttribute(attr, value);
            }
            // W takes precedence over WidthInEMUs: if W is set and WidthInEMUs is 12700, only W's
            // text is written. WidthInEMUs is used only when W is null, formatted with the
            // invariant culture, so 12700 becomes w="12700".
            if (instance.W.HasValue)
            {
                attr = "w";
                value = instance.W.Value.ToString();
                writer.WriteAttribute(attr, value);
            }
            else if (instance.WidthInEMUs.HasValue)
            {
                attr = "w";
                value = instance.WidthInEMUs.Value.ToString(CultureInfo.InvariantCulture);
                writer.WriteAttribute(attr, value);
            }
        }
        #endregion //Write

        #region Save

        /// <summary>
        /// Write opens the element through partManager.XmlWriteManager, but the closing
        /// WriteEndElement goes through writer, so both must be the same writer for the element to
        /// nest correctly. Children follow in a fixed order: fill, dash, join, headEnd, tailEnd,
        /// extLst.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            Write(partManager, this, elementName);

            // The group getters never return null, so these three checks always pass.
            if (this.Group_Fill != null)
                this.Group_Fill.Save(partManager, saveManager, writer);

            if (this.Group_Dash != null)
                this.Group_Dash.Save(partManager, saveManager, writer);

            if (this.Group_Join != null)
                this.Group_Join.Save(partManager, saveManager, writer);

            // The ends and the extension list are written only when they are set.
            if (this.HeadEnd != null)
                DMLExtensions.Save(this.HeadEnd, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/headEnd");

            if (this.TailEnd != null)
                DMLExtensions.Save(this.TailEnd, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tailEnd");

            if (this.ExtLst != null)
                this.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            writer.WriteEndElement();
        }

        #endregion //Save

        #region ISupportSetProperty Members

        /// <summary>
        /// The ends and extension list are assigned directly. The as cast stores null when the
        /// value is of a different type.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // TailEnd
                case ElementPropertyIds.TailEnd:
                    this.TailEnd = value as CT_LineEndProperties;
                    break;
                // HeadEnd properties
                case ElementPropertyIds.HeadEnd:
                    this.HeadEnd = value as CT_LineEndProperties;
                    break;
                case ElementPropertyIds.ExtensionList:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                // Any other id is offered to the dash, fill and join groups in that order, and
                // only the first group whose HasProperty returns true receives it. An id that no
                // group claims is dropped.
                default:
                    // Checking Group_Dash properties
                    if (this.Group_Dash != null && this.Group_Dash.HasProperty(propId))
                    {
                        this.Group_Dash.SetProperty(propId, value);
                    }
                    else
                    // Checking Group_Fill properties
                    if (this.Group_Fill != null && this.Group_Fill.HasProperty(propId))
                    {
                        this.Group_Fill.SetProperty(propId, value);
                    }
                    else
                    // Checking Group_Join properties
                    if (this.Group_Join != null && this.Group_Join.HasProperty(propId))
                    {
                        this.Group_Join.SetProperty(propId, value);
                    }
                    break;
            }
        }
        #endregion // ISupportSetProperty Members
    }
    #endregion //CT_LineProperties_DML
}
