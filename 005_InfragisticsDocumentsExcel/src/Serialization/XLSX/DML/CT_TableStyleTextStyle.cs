/*
 * Models the text style of a table-style part. Bold and italic come from attributes through the
 * static Read and Write helpers, the extension list arrives through SetProperty, and font and
 * color choices are delegated to two lazily built groups. SetProperty tries the font group before
 * the color group, so an id that the font group recognises never reaches the color group. Read and
 * Write act on the part manager's current element, and their nullable values stay null, or go
 * unwritten, when an attribute is absent.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TableStyleTextStyle : ISupportSetProperty
	{
		internal const ST_OnOffStyleType DefaultI = ST_OnOffStyleType.def;
		internal const ST_OnOffStyleType DefaultB = ST_OnOffStyleType.def;




		#region extLstField

		private CT_OfficeArtExtensionList extLstField;

		// remarks
		/// <summary>
		/// Extension List
		/// </summary>
		public CT_OfficeArtExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}

		}

		#endregion // extLstField

		#region bField

		private ST_OnOffStyleType? bField;

		// remarks
		/// <summary>
		/// Bold
		/// </summary>
		public ST_OnOffStyleType? B
		{
			get
			{
				return this.bField;
			}
			set
			{
				this.bField = value;
			}

		}

		#endregion // bField

		#region iField

		private ST_OnOffStyleType? iField;

		// remarks
		/// <summary>
		/// Italic
		/// </summary>
		public ST_OnOffStyleType? I
		{
			get
			{
				return this.iField;
			}
			set
			{
				this.iField = value;
			}

		}

		#endregion // iField

		#region EG_ThemeableFontStyles Group

		/// <summary>
		/// Both groups follow the same rule: each is created on the first read of its property and
		/// kept afterwards, so the getters never return null.
		/// </summary>
		EG_ThemeableFontStyles _group1;

		/// <summary>
		/// Theme-Based Font Styles
		/// </summary>
		public EG_ThemeableFontStyles Group1
		{
			get
			{
				if ( null == this._group1 )
					_group1 = new EG_ThemeableFontStyles();

				return _group1;
			}
		}
		#endregion //EG_ThemeableFontStyles Group

		#region EG_ColorChoice Group

		EG_ColorChoice_DML _group2;

		/// <summary>
		/// Color Type
		/// </summary>
		public EG_ColorChoice_DML Group2
		{
			get
			{
				if ( null == this._group2 )
					_group2 = new EG_ColorChoice_DML();

				return _group2;
			}
		}
		#endregion //EG_ColorChoice Group

		internal static void Read(XmlPartManagerBase partManager, out ST_OnOffStyleType? b, out ST_OnOffStyleType? i)
		{
			// Both outputs start as null, and each attribute name sets only its own output; any
			// other attribute is skipped.
			b = default(ST_OnOffStyleType?);
			i = default(ST_OnOffStyleType?);
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictQualifiedAttrName;
				QualifiedNameInfo qualifiedNameInfo = attributeValue.AttributeName;
				strictQualifiedAttrName = qualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch ( strictQualifiedAttrName )
				{
					case "b":
						b = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OnOffStyleType>( attributeValue.Value, ST_OnOffStyleType.on );
						break;
					case "i":
						i = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OnOffStyleType>( attributeValue.Value, ST_OnOffStyleType.on );
						break;
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_OnOffStyleType? b = default(ST_OnOffStyleType?), ST_OnOffStyleType? i = default(ST_OnOffStyleType?) )
		{
			// Writes only the start tag with the "a" prefix and leaves the element open for any
			// children.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string enumAttributeString = null;
			string attributeName = null;
			// Attributes are emitted in a fixed order, b then i, and each only when it has a
			// value; calling with both null yields a bare start tag.
			if ( b.HasValue )
			{
				attributeName = "b";
				enumAttributeString = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OnOffStyleType>( b.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, enumAttributeString );
			}
			if ( i.HasValue )
			{
				attributeName = "i";
				enumAttributeString = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OnOffStyleType>( i.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, enumAttributeString );
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				default:
					// Group1 is created whenever this branch runs. Group2 is created only when
					// Group1 declines the id, and an id that neither group recognises is dropped.
					if ( this.Group1.HasProperty( propId ) )
						this.Group1.SetProperty( propId, value );
					else
						if ( this.Group2.HasProperty( propId ) )
							this.Group2.SetProperty( propId, value );

					break;
				case ElementPropertyIds.extLst:
				
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
			}
		}

		#region ToString

		/// <summary>
		/// Returns the class name, "CT_TableStyleTextStyle".
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString
	}
}
