using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Chart title common base class
    /// </summary>
    internal class ChartExTitleBase
    {
        /// <summary>
        /// ExtLst is created here so that SetPropertyCore can append extensions. Tx, SpPr and TxPr
        /// stay null until they are read.
        /// </summary>
        public ChartExTitleBase()
        {
            this.ExtLst = new List<CT_Extension>();
        }

        /// <summary>
        /// 2.12.5 tx (Chart Text)
        /// Chart title.
        /// Specifies the title and settings of that title for the chart.
        /// In addition to ChartSpace and Chart slides, title can also be specified for each axis.
        /// </summary>
        public CT_Text Tx { get; set; }

        /// <summary>
        /// 2.12.3 spPr (Shape Properties)
        /// Shape properties.
        /// This element specifies visual shape properties and effects that can be applied to a shape on a chart.
        /// </summary>
        public CT_ShapeProperties_DML SpPr { get; set; }

        /// <summary>
        /// Text Body
        /// </summary>
        public CT_TextBody_DML TxPr { get; set; }

        /// <summary>
        /// List of extensions
        /// Description: Future Schema Extension List
        /// </summary>
        public List<CT_Extension> ExtLst { get; private set; }

        /// <summary>
        /// Sets the title members that all title types share. Returns true only when propId is one
        /// of Tx, SpPr, TxPr or ExtLst. A derived class can use a false result to handle its own
        /// ids, and any other id is ignored. A failed "as" cast stores null.
        /// </summary>
        public bool SetPropertyCore(ElementPropertyIds propId, object value)
        {
            bool handled = false;
            switch (propId)
            {
                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_Text;
                    handled = true;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    handled = true;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    handled = true;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst.Add(value as CT_Extension);
                    handled = true;
                    break;
            }

            return handled;
        }
    }

    /// <summary>
    /// Chart Title.
    /// 2.12.8 title (Title)
    /// Specifies that a Title has been added to this chart.
    /// This element is used to represent a chart's title in a manner that will retain its original formatting data as well as to assert its layout properties relative to the chart and its overlay state.
    /// 21.2.2.216 CT_Title
    /// This complex type represents the title of the chart such as can be found at the top of the chart panel and above its x-axis.
    /// pos - Position
    /// This attribute describes the possible placement for the title's layout so that it can be adjusted appropriately at render time. Default: "t".
    /// align - Horizontal Alignment
    /// If the title is to be positioned using the "t", "b", "r", or "l" vertical anchors, this attribute describes the way in which the text of the title is to be horizontally aligned amongst the three available points defined by the chart. Default: "ctr".
    /// overlay - Additional Overlay Title
    /// Boolean setting describing whether or not the title is to be overlaid on top of the main chart area. When this value is false (i.e. by default), the title element and its contents are considered to be outside the main chart area. So when a title is present on a chart, the plotting area itself is enlarged to let the title stay separated and beside. Default: false.
    /// </summary>
    internal class CT_ChartTitle : ChartExTitleBase, ISupportSetProperty
    {
        /// <summary>
        /// These defaults are not applied when reading or writing: a missing attribute stays null,
        /// so it is not written back on save.
        /// </summary>
        internal const bool DefaultOverlay = false;
        internal const ST_PosAlign DefaultAlign = ST_PosAlign.ctr;
        internal const ST_SidePos DefaultPos = ST_SidePos.t;

        public CT_ChartTitle()
		{}



		/// <summary>
		/// These are nullable so that an attribute missing from the file can be told apart from one
		/// that was given the default value.
		/// </summary>
		public ST_SidePos? Pos { get; set; }
		public ST_PosAlign? Align { get; set; }
		public bool? Overlay { get; set; }


		/// <summary>
		/// Builds a title from the attributes of the current element only. Child elements such as
		/// tx are delivered later through SetProperty.
		/// </summary>
		internal static CT_ChartTitle Read(XmlPartManagerBase partManager)
        {
			ST_SidePos? pos = default;
			ST_PosAlign? align = default;
			bool? overlay = default;
            CT_ChartTitle.Read(partManager, out pos, out align, out overlay);
            return new CT_ChartTitle() { Align = align, Overlay = overlay, Pos = pos };
        }

        /// <summary>
        /// Each out value stays null unless its attribute is present. The second argument of
        /// ParseAttributeEnumValue is passed as a fallback value and is not the schema default.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_SidePos? pos, out ST_PosAlign? align, out bool? overlay)
        {
  			pos = default;
			align = default;
			overlay = default;
            foreach (var a in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo aname = a.AttributeName;
                switch (aname.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "pos":
						pos = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(a.Value, ST_SidePos.l);
						break;
					case "align":
						align = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(a.Value, ST_PosAlign.min);
						break;
					case "overlay":
						overlay = ST_OnOff.ParseBool(a.Value);
						break;
                }
            }

        }

        /// <summary>
        /// Opens the element in the cx namespace and writes only the attributes that are not null,
        /// in the order align, overlay, pos. The element is left open, so the caller must write the
        /// children and then close it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            ST_PosAlign? align = default,
			bool? overlay = default,
			ST_SidePos? pos = default)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            string attrName = null;
            string strValue = null;
            if (align != null)
            {
                attrName = "align";
				strValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(align.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
            }
            if (overlay != null)
            {
                attrName = "overlay";
				strValue = ST_OnOff.ToString(overlay.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
            }
			if (pos != null)
			{
				attrName = "pos";
				strValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(pos.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, strValue);
			}
		}

        #region Implementation of ISupportSetProperty

        /// <summary>
        /// The result of SetPropertyCore is discarded, because this type adds no members that are
        /// set through a property id.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            base.SetPropertyCore(propId, value);
        }

        #endregion // Implementation of ISupportSetProperty

        public override string ToString()
        {
            var type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }
            return base.ToString();
        }
    }
}
