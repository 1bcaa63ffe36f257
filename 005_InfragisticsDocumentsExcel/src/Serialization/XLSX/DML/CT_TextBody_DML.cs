using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Text Body
    /// </summary>
    internal class CT_TextBody_DML : ISupportSetProperty
    {
        #region Private Members
        /// <summary>
        /// Created on the first read of P, so P never returns null.
        /// </summary>
        private List<CT_TextParagraph_DML> _p;
        #endregion //Private Members

        #region Properties
        /// <summary>
        /// Gets/sets the BodyPr for this CT_TextBody_DML instance.
        /// </summary>
        public CT_TextBodyProperties_DML BodyPr { get; set; }

        /// <summary>
        /// Gets/sets the LstStyle for this CT_TextBody_DML instance.
        /// </summary>
        public CT_TextListStyle_DML LstStyle { get; set; }

        /// <summary>
        /// Gets a collection of p elements for this CT_TextBody_DML instance.
        /// </summary>
        public List<CT_TextParagraph_DML> P
        {
            get
            {
                if (this._p == null)
                    this._p = new List<CT_TextParagraph_DML>();

                return this._p;
            }
        }
        #endregion //Properties

        #region Methods

        #region Save
        /// <summary>
        /// Saves the object to the package
        /// </summary>
        /// <param name="partManager">The part manager for this object</param>
        /// <param name="saveManager">The manager for the save request</param>
        /// <param name="writer">The writer of the xml</param>
        /// <param name="elementName">The name for the element being saved</param>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // This element carries no attributes, so it is opened and closed here around its
            // children.
            writer.WriteStartElement(elementName, null);

            // Children are written in the order bodyPr, lstStyle, then every paragraph. Either of
            // the first two is omitted when null.
            if (this.BodyPr != null)
                this.BodyPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bodyPr");

            if (this.LstStyle != null)
                this.LstStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lstStyle");

			// Always true because P creates the list. With no paragraphs, nothing is written
			// between lstStyle and the end tag.
			if (this.P != null)
			{
				foreach(CT_TextParagraph_DML paragraph in this.P)
					paragraph.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/p");
			}

            writer.WriteEndElement();
        }
        #endregion //Save

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BodyPr:
                    this.BodyPr = value as CT_TextBodyProperties_DML;
                    break;
                case ElementPropertyIds.LstStyle:
                    this.LstStyle = value as CT_TextListStyle_DML;
                    break;
                case ElementPropertyIds.P:
                    // Each P id appends one paragraph, keeping document order. A value of another
                    // type appends a null entry.
                    this.P.Add(value as CT_TextParagraph_DML);
                    break;
            }
        }
        #endregion //ISupportSetProperty Members

        #endregion //Methods
    }
}
