/*
 * Wraps a DrawingML solid fill around one color choice held in a lazily created group; SetProperty
 * forwards property ids into that group, and Save writes an "a"-prefixed element whose content
 * comes from the group's own Save. The ISaveToXLSX implementation lets generic save code write it
 * under the solidFill name, the same name CT_FillOverlayEffect passes.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


    #endregion


    /// <summary>
    /// Represents solid fill color properties.
    /// </summary>
    internal class CT_SolidColorFillProperties : ISupportSetProperty, ISaveToXLSX
	{
		#region Member variables

        private EG_ColorChoice_DML _group;
        #endregion // Member variables

        #region Constructor

        public CT_SolidColorFillProperties() 
		{
            
		}

        #endregion // Constructor

        #region Properties
        public EG_ColorChoice_DML Group
        {
            get
            {
                // Created on first read, so Group is never null.
                if (_group == null)
                    _group = new EG_ColorChoice_DML();

                return _group;
            }
        } 

        #endregion // Properties

        #region Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids the color group does not support are ignored silently.
            if (this.Group.HasProperty(propId))
                this.Group.SetProperty(propId, value);
        } 

        #endregion // ISupportSetProperty Members

        #region Overrides

        public override string ToString()
        {
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides

        #endregion // Methods

		#region Save
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
		{
			writer.WriteStartElement(elementName, "a");
			// Reading Group here creates an empty color choice if none exists, so the group's Save
			// runs even when no color was set; it receives null as its element name.
			if (null != this.Group)
				this.Group.Save(partManager, saveManager, writer, null);
			writer.WriteEndElement();
		}
		#endregion

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName { get { return "http://purl.oclc.org/ooxml/drawingml/main/solidFill"; } }

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			// The as-cast passes null when saveManager is not a WorkbookSaveManagerExcel2007, so
			// the save goes on without a save manager instead of failing on the cast.
			Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
		}

		#endregion		
	}
}
