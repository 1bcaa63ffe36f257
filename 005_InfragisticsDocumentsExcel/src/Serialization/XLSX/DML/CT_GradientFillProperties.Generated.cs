/*
 * Models a gradient fill. It has a list of gradient stops, an optional tile rectangle, the flip
 * and rotWithShape attributes, and an EG_ShadeProperties group that holds linear or path shading.
 * Parsed children reach the object through SetProperty, while attributes come from the static
 * Read. Save writes the whole subtree in a fixed order (attributes, stop list, lin, path,
 * tileRect) and then closes the element. The explicit ISaveToXLSX members let a generic saver call
 * Save under the gradFill name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Gradient Fill
	///</summary>
	internal class CT_GradientFillProperties: ISupportSetProperty, ISaveToXLSX
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_GradientFillProperties
		///</summary>
		public CT_GradientFillProperties()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the GsLst member
		///</summary>
		public List<CT_GradientStop> GsLst
		{
			get
			{
				return this.gsLstField;
			}
		
			set
			{
				this.gsLstField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the TileRect member
		///</summary>
		public Infragistics.Documents.OfficeOpenXml.Core.CT_RelativeRect TileRect
		{
			get
			{
				return this.tileRectField;
			}
		
			set
			{
				this.tileRectField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the Flip ( attribute ) member
		///</summary>
		///<seealso cref="ST_TileFlipMode"/>
		public ST_TileFlipMode? Flip
		{
			get
			{
				return this.flipField;
			}
		
			set
			{
				this.flipField = value;
			}
		}
		
		///<summary>
		///Gets/sets the current value of the RotWithShape ( attribute ) member
		///</summary>
		public bool? RotWithShape
		{
			get
			{
				return this.rotWithShapeField;
			}
		
			set
			{
				this.rotWithShapeField = value;
			}
		}
		
		///<summary>
		///Gets the current value of the Group member
		///</summary>
		///<seealso cref="EG_ShadeProperties"/>
		public EG_ShadeProperties Group
		{
			get
			{
				if ( _group == null )
				{
					_group = new EG_ShadeProperties(); 
	}
				return this._group;
			}
		
		}
		#region Read/Write Methods
		internal static void Read ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, 
			out ST_TileFlipMode? flip, 
			out bool? rotWithShape
		)
		{
			// Both outputs start as null, so absent attributes stay unset and Write later skips
			// them. For example, an element carrying only rotWithShape yields flip null.
			flip = null;
			rotWithShape = null;
			foreach ( Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo name = attribute.AttributeName;
				string localName = name.GetStrictQualifiedName( partManager.DocumentManager );
	switch (localName)
				{
					case "flip":
                        // none is passed as the default argument of the enum parse.
                        flip = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TileFlipMode>(attribute.Value, ST_TileFlipMode.none);
						break;
					case "rotWithShape":
                        rotWithShape = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}
			
		internal static void Write ( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string elementName, 
			ST_TileFlipMode? flip = null,
			bool? rotWithShape = null
		)
		{
	        
			// The start tag is left open. Save relies on this and closes the element after writing
			// the children.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
	string s = null;
	string name = null;
	if ( flip != null )
	{
		name = "flip";
		s = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TileFlipMode>(flip.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
	if ( rotWithShape != null )
	{
		name = "rotWithShape";
		s = ST_OnOff.ToString(rotWithShape.Value);
		partManager.XmlWriteManager.WriteAttribute(name, s);
	}
		}
		#endregion // Read/Write Methods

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
			// Write opens the element with its attributes. Every child below is nested inside it
			// until the final WriteEndElement.
			Write(partManager, elementName, this.Flip, this.RotWithShape );

			List<CT_GradientStop> gsLst = this.GsLst;
			// A null stop list writes nothing, while an empty list writes an empty gsLst element.
			if (gsLst != null)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/gsLst", "a");
						
				foreach (CT_GradientStop item in gsLst)
				{
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gs");
				}

				writer.WriteEndElement();
			}

			// Reading Group creates an empty EG_ShadeProperties if none exists. In that case lin
			// and path are both null and are skipped.
			var lin = this.Group.Lin;
			if (lin != null)
			{
				CT_LinearShadeProperties.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/lin", lin.Ang, lin.Scaled);
				// CT_LinearShadeProperties.Write leaves lin open, so it is closed here before path
				// is considered.
				writer.WriteEndElement();
			}

			var path = Group.Path;
			if (path != null)
			{
				CT_PathShadeProperties.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/path", path.Path);
				// fillToRect must be written inside path, before the path element is closed below.
				if (path.FillToRect != null)
					DMLUtils.Write_CT_RelativeRect(partManager, path.FillToRect, "http://purl.oclc.org/ooxml/drawingml/main/fillToRect");
					
				writer.WriteEndElement();
			}

			CT_RelativeRect tileRect = this.TileRect;
			if (tileRect != null)
				DMLUtils.Write_CT_RelativeRect(partManager, tileRect, "http://purl.oclc.org/ooxml/drawingml/main/tileRect");
		
			// Closes the gradFill element that Write opened at the top of this method.
			writer.WriteEndElement();
		}

		string ISaveToXLSX.ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/gradFill";  }
		}

		void ISaveToXLSX.Save(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
            XmlWriteManager writer,
            string elementName,
            object saveManager)
		{
			// If saveManager is not a WorkbookSaveManagerExcel2007, the as cast passes null on to
			// Save and to each stop's Save.
			this.Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
		}

		#region Member Variables

		private List<CT_GradientStop> gsLstField;

		private Infragistics.Documents.OfficeOpenXml.Core.CT_RelativeRect tileRectField;

		private ST_TileFlipMode? flipField;

		private bool? rotWithShapeField;
		private EG_ShadeProperties _group;

		#endregion //Member Variables

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GS_GradStopList:
                    this.GsLst = (List<CT_GradientStop>)(value as CT_GradientStopList);
                    break; 

                case ElementPropertyIds.TileRect_RelativeRect:
                    this.TileRect = value as CT_RelativeRect;
                    break;
                // Every other id goes to the group without a HasProperty check, including ids the
                // group may not handle.
                default:
                    this.Group.SetProperty(propId, value);
                    break;
            }
        }

        #endregion
    }
}
