/*
 * Converts the type and dxfId attributes of a slicerStyleElement element. Read starts with type
 * set to unselectedItemWithData and dxfId null, then overwrites them from the current element's
 * attributes. type goes through the shared enum parser, and dxfId is parsed as an unsigned 32-bit
 * integer. Write opens the named element, writes dxfId only when it has a value, and always writes
 * type afterwards.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;slicerStyleElement&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_SlicerStyleElement
	{
		public CT_SlicerStyleElement()
		{
		}

		#region Private Members

        /// <summary>
        /// An enum field, so it is never null; Read yields unselectedItemWithData when the
        /// attribute is absent.
        /// </summary>
        private ST_SlicerStyleType typeField;
        /// <summary>
        /// Nullable so that a missing dxfId stays distinct from 0.
        /// </summary>
        private Nullable<System.UInt32> dxfIdField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		/// <summary>
		/// The type of slicer element.
		/// </summary>
		public ST_SlicerStyleType Type
		{
			get { return this.typeField; }
			set { this.typeField = value; }
		}

		/// <summary>
		/// The id of the formatting entry that is to be applied to the element. 
		/// </summary>
		public Nullable<System.UInt32> DxfId
		{
			get { return this.dxfIdField; }
			set { this.dxfIdField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		internal static void Read( XmlPartManagerBase partManager, out ST_SlicerStyleType type, out Nullable<System.UInt32> dxfId )
		{
            // unselectedItemWithData is also the second argument given to the enum parser below,
            // so the starting value and the argument passed there match.
            type = ST_SlicerStyleType.unselectedItemWithData;
            dxfId = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SlicerStyleType>( attr.Value, ST_SlicerStyleType.unselectedItemWithData );
                        break;
                        
					case "dxfId":
						// Parsed with the invariant culture: "3" yields 3, while a negative,
						// non-numeric or too-large value makes UInt32.Parse throw.
						dxfId = System.UInt32.Parse( ( string )attr.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// Write takes dxfId before type, the reverse of Read's order.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, Nullable<System.UInt32> dxfId, ST_SlicerStyleType type )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			if ( dxfId != null )
			{
				qName = "dxfId";
				// The invariant culture matches the culture Read parses with, so a written dxfId
				// of 3 reads back as 3.
				strValue = dxfId.Value.ToString( System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}

 
			// type is written unconditionally, so every element written here carries a type
			// attribute, including unselectedItemWithData.
			qName = "type";
			strValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
			partManager.XmlWriteManager.WriteAttribute( qName, strValue );
                    }

		#endregion // Read/Write Methods

    }
}
