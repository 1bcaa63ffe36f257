/*
 * Models a pattern fill: a preset pattern attribute plus foreground and background colours. Read
 * takes prst from the current element's attributes, and SetProperty receives the parsed colour
 * children. Save writes the pattFill start tag, then the colours, then the end tag. The explicit
 * ISaveToXLSX members route a generic save to Save.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Pattern Fill
	///</summary>
	internal class CT_PatternFillProperties: ISupportSetProperty, ISaveToXLSX
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_PatternFillProperties
		///</summary>
		public CT_PatternFillProperties()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the FgClr member
		///</summary>
		public CT_Color_DML FgClr
		{
			get
			{
				return this.fgClrField;
			}
		
			set
			{
				this.fgClrField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the BgClr member
		///</summary>
		public CT_Color_DML BgClr
		{
			get
			{
				return this.bgClrField;
			}
		
			set
			{
				this.bgClrField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Prst ( attribute ) member
		///</summary>
		///<seealso cref="ST_PresetPatternVal"/>
		public ST_PresetPatternVal? Prst
		{
			get
			{
				return this.prstField;
			}
		
			set
			{
				this.prstField = value;
			}
		}
		#region Read/Write Methods
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out ST_PresetPatternVal? prst
		)
		{
			// Stays null when prst is missing, so Write omits it on output.
			prst = null;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "prst":
                        // The enum's zero value, default(ST_PresetPatternVal), is passed as the
                        // default argument of the parse.
                        prst = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetPatternVal>(attribute.Value, default(ST_PresetPatternVal));
						break;
				}
			}
		}
			
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			ST_PresetPatternVal? prst = null
		)
		{
	        
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	// The pattern is written only when set; a null Prst yields a start tag with no attributes.
	if ( prst != null )
	{
		name = "prst";
		s = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetPatternVal>(prst.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
		}
		#endregion // Read/Write Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                 // Each colour id sets its own slot. A value of another type sets that slot to
                 // null, and ids not listed here are ignored.
                 case ElementPropertyIds.FgClr_Color:
                    this.FgClr = value as CT_Color_DML;
                    break;
                 case ElementPropertyIds.BgClr_Color:
                    this.BgClr = value as CT_Color_DML;
                    break;
            }
        }
        #endregion 
		/// <summary>
		/// Returns the string representation of object.
		/// </summary>
		/// <returns>The class name.</returns>
		public override string ToString( )
		{
		    System.Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}
		#endregion // Public Methods and Properties

		string ISaveToXLSX.ElementName
		{
			// This is the name a generic saver uses when it calls the explicit Save below.
			get { return "http://purl.oclc.org/ooxml/drawingml/main/pattFill";  }
		}

		void ISaveToXLSX.Save(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
            XmlWriteManager writer,
            string elementName,
            object saveManager)
		{
			// A saveManager of another type becomes null here and is passed to both colour saves.
			this.Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName );
		}

		public void Save(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer,
			string elementName)
		{
			// Opens pattFill, with prst if it is set, and leaves it open so the colour elements
			// nest inside.
			Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pattFill", Prst);

			// fgClr is written before bgClr, the order of the schema sequence.
			var fgClr = this.FgClr;
			// A missing colour writes no element, so a pattern with only bgClr set emits just
			// bgClr.
			if (fgClr != null)
				fgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");

			var bgClr = this.BgClr;
			if (bgClr != null)
				bgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");

			// Closes pattFill after both colours have been written.
			writer.WriteEndElement();
		}

		#region Member Variables
		
		private CT_Color_DML fgClrField;
		
		private CT_Color_DML bgClrField;
		
		private ST_PresetPatternVal? prstField;
		#endregion //Member Variables
}
}
