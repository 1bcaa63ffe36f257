/*
 * Holds path gradient shading: a path type attribute and an optional fillToRect child rectangle.
 * Read takes the attribute from the current element, and SetProperty receives the parsed
 * rectangle. Save writes the start tag with the attribute, then the rectangle, then ends the
 * element, so the rectangle nests inside it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Path Shade Properties
	///</summary>
	internal class CT_PathShadeProperties: ISupportSetProperty
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_PathShadeProperties
		///</summary>
		public CT_PathShadeProperties()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the FillToRect member
		///</summary>
		public Infragistics.Documents.OfficeOpenXml.Core.CT_RelativeRect FillToRect
		{
			get
			{
				return this.fillToRectField;
			}
		
			set
			{
				this.fillToRectField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Path ( attribute ) member
		///</summary>
		///<seealso cref="ST_PathShadeType"/>
		public ST_PathShadeType? Path
		{
			get
			{
				return this.pathField;
			}
		
			set
			{
				this.pathField = value;
			}
		}
		#region Read/Write Methods
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out ST_PathShadeType? path
		)
		{
			// Stays null when the attribute is absent, so a later Write leaves path out.
			path = null;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
				switch (localName)
				{
					case "path":
                        // shape is passed as the default argument of the enum parse.
                        path = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PathShadeType>(attribute.Value, ST_PathShadeType.shape);
						break;
				}
			}
		}
			
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			ST_PathShadeType? path = null
		)
		{
	        
			// The element stays open after this method. Save and the gradient fill save both close
			// it themselves after writing fillToRect.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	if ( path != null )
	{
		name = "path";
		s = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PathShadeType>(path.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
		}
		#endregion // Read/Write Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Only the rectangle arrives this way. Path is set from attributes, and any other
                // id is ignored.
                case ElementPropertyIds.FillToRect_RelativeRect:
                    // A value that is not a CT_RelativeRect clears FillToRect to null through the
                    // as cast.
                    this.FillToRect = value as CT_RelativeRect;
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

		public void Save(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer,
			string elementName)
		{
			// Opens the element named by elementName and writes path only when Path is set.
			Write(partManager, elementName, this.Path);

			// A null rectangle writes no child, leaving the element empty apart from its
			// attribute.
			if (this.FillToRect != null)
				DMLExtensions.Save(this.FillToRect, partManager, saveManager, writer,
					"http://purl.oclc.org/ooxml/drawingml/main/fillToRect");

			// Ends the element opened by Write; without this, later siblings would nest inside it.
			writer.WriteEndElement();
		}
		#region Member Variables
		
		private Infragistics.Documents.OfficeOpenXml.Core.CT_RelativeRect fillToRectField;
		
		private ST_PathShadeType? pathField;
		#endregion //Member Variables
}
}
