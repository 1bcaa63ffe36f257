/*
 * Turns a DrawingML paragraph-properties element to and from this object. The static Read takes
 * the attributes of the element the reader is on and converts them into the typed nullable
 * properties of the base class. SetProperty then receives child elements one by one: some ids go
 * to named properties, and any other id goes to one of four bullet groups that are created on
 * first use. Save calls Write, which opens the element and writes its attributes without closing
 * it. Save then writes the children in a fixed order and closes the element itself.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Text Paragraph Properties
	/// </summary>
	internal class CT_TextParagraphProperties_DML : CT_TextParagraphProperties, ISupportSetProperty
	{
		#region Private Members
		/// <summary>
		/// These backing fields stay null until the matching GroupN getter first runs. From then on
		/// the getter returns the same instance, so values set through SetProperty collect in one
		/// object per group.
		/// </summary>
		private EG_TextBulletColor _group1;
		private EG_TextBulletSize _group2;
		private EG_TextBulletTypeface _group3;
		private EG_TextBullet _group4;
		#endregion //Private Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="CT_TextParagraphProperties_DML"/>
		/// </summary>
		public CT_TextParagraphProperties_DML()
        {
			
        }
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Filled by SetProperty for the LnSpc id. Save writes it as the lnSpc child, the first of
		/// the child elements, when it is not null.
		/// </summary>
		public CT_TextSpacing LnSpc { get; set; }

		/// <summary>
		/// Gets/sets the SpcBef
		/// </summary>
		public CT_TextSpacing SpcBef { get; set; }

		/// <summary>
		/// Gets/sets the SpcAft
		/// </summary>
		public CT_TextSpacing SpcAft { get; set; }

		/// <summary>
		/// Gets/sets the TabLst
		/// </summary>
		public List<CT_TextTabStop> TabLst { get; set; }

		/// <summary>
		/// Gets/sets the ExtLst
		/// </summary>
		public CT_OfficeArtExtensionList ExtLst { get; set; }

		/// <summary>
		/// Gets the group1
		/// </summary>
		public EG_TextBulletColor Group1
		{
			get
			{
				// The group is created on first read. Save reads all four Group properties, so by
				// the time it checks them they are never null, and each group's Save is always
				// called.
				if (this._group1 == null)
					this._group1 = new EG_TextBulletColor();

				return this._group1;
			}
		}

		/// <summary>
		/// Gets the group2
		/// </summary>
		public EG_TextBulletSize Group2
		{
			get
			{
				if (this._group2 == null)
					this._group2 = new EG_TextBulletSize();

				return this._group2;
			}
		}

		/// <summary>
		/// Gets the group3
		/// </summary>
		public EG_TextBulletTypeface Group3
		{
			get
			{
				if (this._group3 == null)
					this._group3 = new EG_TextBulletTypeface();

				return this._group3;
			}
		}

		/// <summary>
		/// Gets the group4
		/// </summary>
		public EG_TextBullet Group4
		{
			get
			{
				if (this._group4 == null)
					this._group4 = new EG_TextBullet();

				return this._group4;
			}
		}

		#endregion //Properties	

		#region Methods

		#region Read

		#region XmlPartManager
		/// <summary>
		/// Builds a new instance from the attributes of the current element only; no child elements
		/// are read here. An attribute that is missing leaves its property null rather than zero or
		/// false.
		/// </summary>
		internal static CT_TextParagraphProperties_DML Read( XmlPartManagerBase partManager )
		{
			int? marL;
			int? marR;
			int? lvl;
			int? indent;
			ST_TextAlignType? algn;
			ST_Coordinate32? defTabSz;
			bool? rtl;
			bool? eaLnBrk;
			ST_TextFontAlignType? fontAlgn;
			bool? latinLnBrk;
			bool? hangingPunct;

			Read( partManager, out marL, out marR, out lvl, out indent, out algn, out defTabSz, out rtl, out eaLnBrk, out fontAlgn, out latinLnBrk, out hangingPunct );

			// Each int read from XML is cast to its typed wrapper only when present. For example,
			// marL="0" gives MarL cast from 0, while a missing marL keeps MarL null.
			CT_TextParagraphProperties_DML returnValue =
				new CT_TextParagraphProperties_DML
				{
					Algn = algn,
					DefTabSz = defTabSz,
					EaLnBrk = eaLnBrk,
					FontAlgn = fontAlgn,
					Indent = indent.HasValue ? (ST_TextIndent?)indent.Value : null,
					LatinLnBrk = latinLnBrk,
					Lvl = lvl.HasValue ? (ST_TextIndentLevelType?)lvl.Value : null,
					MarL = marL.HasValue ? (ST_TextMargin?)marL.Value : null,
					MarR = marR.HasValue ? (ST_TextMargin?)marR.Value : null,
					Rtl = rtl,
					HangingPunct = hangingPunct,
				};
			return returnValue;
		}
		#endregion // XmlPartManager

		#region OpenXmlReader
		private static void Read( 
			XmlPartManagerBase partManager,
			out int? marL,
			out int? marR,
			out int? lvl,
			out int? indent,
			out ST_TextAlignType? algn,
			out ST_Coordinate32? defTabSz,
			out bool? rtl,
			out bool? eaLnBrk,
			out ST_TextFontAlignType? fontAlgn,
			out bool? latinLnBrk,
			out bool? hangingPunct )
		{
			// Out parameters must be assigned before return. Starting them all at null means any
			// attribute the loop never meets reports as absent.
			marL = null;
			marR = null;
			lvl = null;
			indent = null;
			algn = null;
			defTabSz = null;
			rtl = null;
			eaLnBrk = null;
			fontAlgn = null;
			latinLnBrk = null;
			hangingPunct = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = attr.AttributeName;

                // The match uses the strict qualified name from the document manager. Attributes
                // with any other name fall through the switch and are ignored.
                switch (nameInfo.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "marL":
						// int.Parse with the invariant culture throws on text that is not an
						// integer or that exceeds the Int32 range. Nothing here catches that, so
						// the exception leaves Read.
						marL = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case "marR":
						marR = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case "lvl":
						lvl = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case "indent":
						indent = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					case "algn":
						// ST_TextAlignType.l goes in as the default argument for algn, whereas
						// fontAlgn passes default(ST_TextFontAlignType).
						algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextAlignType>(attr.Value, ST_TextAlignType.l);
						break;
					case "defTabSz":
						defTabSz = ST_Coordinate32.Parse(attr.Value);
						break;
					case "rtl":
						// Each on/off attribute (rtl, eaLnBrk, latinLnBrk, hangingPunct) goes
						// through ST_OnOff.ParseBool.
						rtl = ST_OnOff.ParseBool(attr.Value);
						break;
					case "eaLnBrk":
						eaLnBrk = ST_OnOff.ParseBool(attr.Value);
						break;
					case "fontAlgn":
						fontAlgn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextFontAlignType>(attr.Value, default(ST_TextFontAlignType));
						break;
					case "latinLnBrk":
						latinLnBrk = ST_OnOff.ParseBool(attr.Value);
						break;
					case "hangingPunct":
						hangingPunct = ST_OnOff.ParseBool(attr.Value);
						break;
				}
			}
		}
		#endregion //OpenXmlReader

		#endregion //Read

		#region Write

		/// <summary>
		/// Opens the element under the "a" prefix and writes only the attributes whose argument is
		/// non-null, in the fixed order below. It does not write the end tag, so the caller must
		/// add any children and then call WriteEndElement.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName,
            ST_TextAlignType? algn = null, ST_Coordinate32? defTabSz = null, bool? eaLnBrk = null,
            ST_TextFontAlignType? fontAlgn = null, bool? hangingPunct = null, int? indent = null,
            bool? latinLnBrk = null, int? lvl = null, int? marL = null, int? marR = null, bool? rtl = null)
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );

			// name and value are scratch variables that each attribute block overwrites before
			// writing.
			string value = null;
			string name = null;
			if ( algn != null )
			{
				name = "algn";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextAlignType>( algn.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( defTabSz != null )
			{
				name = "defTabSz";
				value = defTabSz.Value.ToString();
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( eaLnBrk != null )
			{
				name = "eaLnBrk";
				value = ST_OnOff.ToString( eaLnBrk.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( fontAlgn != null )
			{
				name = "fontAlgn";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextFontAlignType>( fontAlgn.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( hangingPunct != null )
			{
				name = "hangingPunct";
				value = ST_OnOff.ToString( hangingPunct.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( indent != null )
			{
				name = "indent";
				// Integer attributes are formatted with the invariant culture, matching the
				// invariant int.Parse used when reading. For example, -342900 is written as
				// "-342900".
				value = indent.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( latinLnBrk != null )
			{
				name = "latinLnBrk";
				value = ST_OnOff.ToString( latinLnBrk.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( lvl != null )
			{
				name = "lvl";
				value = lvl.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( marL != null )
			{
				name = "marL";
				value = marL.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( marR != null )
			{
				name = "marR";
				value = marR.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
			if ( rtl != null )
			{
				name = "rtl";
				value = ST_OnOff.ToString( rtl.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
		}
		#endregion //Write

		#region ISupportSetProperty Members
		/// <summary>
		/// The loader calls this once per child element, passing the element's id and parsed
		/// object.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.LnSpc:
					this.LnSpc = value as CT_TextSpacing;
					break;
				case ElementPropertyIds.SpcBef:
					this.SpcBef = value as CT_TextSpacing;
					break;
				case ElementPropertyIds.SpcAft:
					this.SpcAft = value as CT_TextSpacing;
					break;
				case ElementPropertyIds.TabLst:
					// The as cast yields null when value is not a CT_TextTabStopList, and that
					// null then overwrites any earlier TabLst.
					this.TabLst = value as CT_TextTabStopList;
					break;
				case ElementPropertyIds.DefRPr:
					// DefRPr is declared on the base class. Storing it here lets Save write it
					// only when it holds the DML subclass.
					this.DefRPr = value as CT_TextCharacterProperties_DML;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
				default:
					// Ids not handled above go to the groups in order 1 to 4, and the first group
					// whose HasProperty returns true takes the value. Each HasProperty call goes
					// through a getter, so a group may be created even when it does not take the
					// id. An id that no group claims is dropped without error.
					if (this.Group1.HasProperty(propId))
						this.Group1.SetProperty(propId, value);
					else if (this.Group2.HasProperty(propId))
						this.Group2.SetProperty(propId, value);
					else if (this.Group3.HasProperty(propId))
						this.Group3.SetProperty(propId, value);
					else if (this.Group4.HasProperty(propId))
						this.Group4.SetProperty(propId, value);
					break;
			}
		}
		#endregion //ISupportSetProperty Members

		#region Save
		/// <summary>
		/// Saves the object to the package
		/// </summary>
		/// <param name="partManager">The part manager for this object</param>
		/// <param name="saveManager">The manager for the save request</param>
		/// <param name="writer">The writer of the xml</param>
		/// <param name="elementName">The name for the element being saved</param>
		public void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Write takes plain ints, so each typed margin, level and indent value is cast back to
			// int, and a missing value stays null.
			Write( partManager, elementName, 
				this.Algn, this.DefTabSz, this.EaLnBrk, this.FontAlgn, this.HangingPunct, 
				this.Indent.HasValue ? (int)this.Indent.Value : (int?)null, 
				this.LatinLnBrk, this.Lvl.HasValue ? (int)this.Lvl.Value : (int?)null, 
				this.MarL.HasValue? (int)this.MarL.Value :(int?)null, 
                this.MarR.HasValue ? (int)this.MarR.Value : (int?)null, this.Rtl);

			// The children are written in this order: lnSpc, spcBef, spcAft, tabLst, defRPr,
			// extLst, then the four groups.
			if ( this.LnSpc != null )
				this.LnSpc.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnSpc" );

			if ( this.SpcBef != null )
				this.SpcBef.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcBef" );

			if ( this.SpcAft != null )
				this.SpcAft.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcAft" );

			// A non-null TabLst always produces a tabLst element, so an empty list writes an empty
			// tabLst with no tab children.
			if ( this.TabLst != null)
			{
				// The tab stops are saved as tab elements inside a single tabLst element.
				writer.WriteStartElement( "http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a" );
				foreach( CT_TextTabStop textTabStop in this.TabLst)
					textTabStop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");
				writer.WriteEndElement();
			}

			// DefRPr is saved only when it is a CT_TextCharacterProperties_DML. A DefRPr of any
			// other type is not written.
			if ( this.DefRPr != null && this.DefRPr is CT_TextCharacterProperties_DML)
				((CT_TextCharacterProperties_DML)this.DefRPr).Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defRPr" );

			if ( this.ExtLst != null )
				this.ExtLst.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst" );

			// There are no element names for groups.
			//
			if (this.Group1 != null)
				this.Group1.Save(partManager, saveManager, writer, null);

			// A group passes null as its element name, so any elements it writes appear directly
			// under this element.
			if (this.Group2 != null)
				this.Group2.Save(partManager, saveManager, writer, null);

			if (this.Group3 != null)
				this.Group3.Save(partManager, saveManager, writer, null);

			if (this.Group4 != null)
				this.Group4.Save(partManager, saveManager, writer, null);

			// Closes the element that Write opened at the start of Save.
			writer.WriteEndElement();
		}
		#endregion //Save

		#region ToString
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{ 
			// Returns the short runtime type name, for example "CT_TextParagraphProperties_DML",
			// with no property values.
			Type thisType = this.GetType();
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion

		#endregion //Methods
	}
}
