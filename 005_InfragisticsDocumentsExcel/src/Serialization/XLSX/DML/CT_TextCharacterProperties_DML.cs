/*
 * Holds the character-run properties of DrawingML text and moves them between XML and objects.
 * Read parses the element's attributes through the out-parameter overload and copies them into a
 * new instance. Save calls Write to open the element and emit the non-null attributes, then writes
 * the child elements and closes the element. Child values reach the object through SetProperty,
 * which sets direct properties by id and routes the rest to four groups (effect, fill, underline
 * fill, underline line) by asking each group whether it takes that id. Each group is created on
 * first access, so reading it once is enough to instantiate it.
 */
using System;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Specifies a set of character properties which shall be applied to a set of text.
	/// </summary>
	internal class CT_TextCharacterProperties_DML : CT_TextCharacterPropertiesBase, ISupportSetProperty
	{
		#region Constants

		internal const uint DefaultSmtId = 0;
		internal const bool DefaultSmtClean = true;
		internal const bool DefaultErr = false;
		internal const bool DefaultDirty = true;
		#endregion //Constants

		#region Properties

		#region CT_LineProperties_DML
		/// <summary>
		/// Line Properties
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/ln")]
		public CT_LineProperties_DML Ln
		{
			get;
			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPLn", typeof(CT_LineProperties_DML), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.Ln)]
			set;
		}
		#endregion //CT_LineProperties_DML

		#region EG_FillProperties
		EG_FillProperties _groupFill;
		public EG_FillProperties Group_Fill
		{
			get
			{
				// The group is created on first read, so the getter never returns null; Save and
				// SetProperty both read it and therefore always create it.
				if (_groupFill == null)
				{
					_groupFill = new EG_FillProperties();
				}
				return _groupFill;
			}
		}
		#endregion //EG_FillProperties

		#region EG_EffectProperties
		EG_EffectProperties _groupEffect;
		public EG_EffectProperties Group_Effect
		{
			get
			{
				// Created lazily in the same way as Group_Fill, so it is never null when read.
				if (_groupEffect == null)
				{
					_groupEffect = new EG_EffectProperties();
				}
				return _groupEffect;
			}
		}
		#endregion //EG_EffectProperties

		#region CT_Color_DML

		/// <summary>
		/// Text Highlight Color
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/highlight")]
		public CT_Color_DML Highlight
		{
			get;
			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPHighlight", typeof(CT_Color_DML), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.HighlightDML)]
			set;
		}
		#endregion CT_Color_DML

		#region EG_TextUnderlineLine
		EG_TextUnderlineLine _groupTextLine;
		public EG_TextUnderlineLine Group_TextLine
		{
			get
			{
				// Created lazily in the same way as Group_Fill, so it is never null when read.
				if (_groupTextLine == null)
				{
					_groupTextLine = new EG_TextUnderlineLine();
				}
				return _groupTextLine;
			}
		}
		#endregion //EG_TextUnderlineLine

		#region EG_TextUnderlineFill
		EG_TextUnderlineFill _groupTextFill;
		public EG_TextUnderlineFill Group_TextFill
		{
			get
			{
				// Created lazily in the same way as Group_Fill, so it is never null when read.
				if (_groupTextFill == null)
				{
					_groupTextFill = new EG_TextUnderlineFill();
				}
				return _groupTextFill;
			}
		}
		#endregion //EG_TextUnderlineFill

		/// <summary>
		/// Symbol Font
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/sym")]
		public CT_TextFont Sym
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPSym", typeof(CT_TextFont), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.Sym)]
			set;
		}
		/// <summary>
		/// Click Hyperlink
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/hlinkClick")]
		public CT_Hyperlink HlinkClick
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPHlinkClick", typeof(CT_Hyperlink), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.HlinkClick)]
			set;
		}

		/// <summary>
		/// Highlight Click
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver")]
		public CT_Hyperlink HlinkMouseOver
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPHlinkMouseOver", typeof(CT_Hyperlink), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.HlinkMouseOver)]
			set;
		}

		/// <summary>
		/// Extension List
		/// </summary>
		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/extLst")]
		[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.ExtLst)]
		public CT_OfficeArtExtensionList ExtLst
		{
			get;
			set;
		}
		#endregion Properties

		#region Methods

		#region Read

		/// <summary>
		/// Builds an instance from the element's attributes only; child elements such as Ln, the
		/// fonts and the groups are not set here.
		/// </summary>
		internal static CT_TextCharacterProperties_DML Read(XmlPartManagerBase partManager, string elementName)
		{
			bool? kumimoji = null;
			string lang = null;
			string altLang = null;
			ST_TextFontSize? sz = null;
			bool? b = null;
			bool? i = null;
			ST_TextUnderlineType? u = null;
			ST_TextStrikeType? strike = null;
			int? kern = null;
			ST_TextCapsType? cap = null;
			ST_TextPoint? spc = null;
			bool? normalizeH = null;
			ST_Percentage? baseline = null;
			bool? noProof = null;
			bool? dirty = null;
			bool? err = null;
			bool? smtClean = null;
			uint? smtId = null;
			string bmk = null;

			// All of the parsing happens in this overload; this method only copies the results
			// into the new object.
			Read(partManager, elementName,
				out kumimoji, out lang, out altLang, out sz, out b, out i, out u, out strike, out kern,
				out cap, out spc, out normalizeH, out baseline, out noProof, out dirty, out err, out smtClean, out smtId, out bmk);

			// Sz is converted from ST_TextFontSize? to int? by a cast, so the object stores a
			// plain number, which matches Write's int? sz parameter; a null size stays null.
			CT_TextCharacterProperties_DML t_TextCharacterProperties_DML = new CT_TextCharacterProperties_DML()
			{
				Kumimoji = kumimoji,

				Lang = lang,

				AltLang = altLang,

				Sz = (int?)sz,

				B = b,

				I = i,

				U = u,

				Strike = strike,

				Kern = kern,

				Cap = cap,

				Spc = spc,

				NormalizeH = normalizeH,

				Baseline = baseline,

				NoProof = noProof,

				Dirty = dirty,

				Err = err,

				SmtClean = smtClean,

				SmtId = smtId,

				Bmk = bmk,
			};
			return t_TextCharacterProperties_DML;
		}

		/// <summary>
		/// A thin wrapper over ReadRPrElement, which fills the out parameters from the current
		/// element, with elementName and a false flag passed through. Its parameter order differs
		/// from Write's alphabetical order, so match attributes by name, not by position, when
		/// adding one.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, string elementName, out bool? kumimoji, out string lang, out string altLang, out ST_TextFontSize? sz, out bool? b, out bool? i, out ST_TextUnderlineType? u, out ST_TextStrikeType? strike, out int? kern, out ST_TextCapsType? cap, out ST_TextPoint? spc, out bool? normalizeH, out ST_Percentage? baseline, out bool? noProof, out bool? dirty, out bool? err, out bool? smtClean, out uint? smtId, out string bmk)
		{
			NamespaceDefinitions.DrawingMLMain.ReadRPrElement(partManager, out kumimoji, out lang, out altLang, out sz, out b, out i, out u, out strike, out kern, out cap, out spc, out normalizeH, out baseline, out noProof, out dirty, out err, out smtClean, out smtId, out bmk, elementName, false);
		}

		#endregion //Read

		#region Write

		/// <summary>
		/// Every parameter is optional, so callers name only what they have, and each null argument
		/// leaves its attribute out. Attributes are written in alphabetical order of name, from
		/// altLang through u.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, String elementName, String altLang = null, bool? b = null, ST_Percentage? baseline = null, String bmk = null, ST_TextCapsType? cap = null, bool? dirty = null, bool? err = null, bool? i = null, int? kern = null, bool? kumimoji = null, String lang = null, bool? noProof = null, bool? normalizeH = null, bool? smtClean = null, uint? smtId = null, ST_TextPoint? spc = null, ST_TextStrikeType? strike = null, int? sz = null, ST_TextUnderlineType? u = null)
		{
			// The conformance class is used only to format baseline below.
			ST_ConformanceClass sc = SerializationUtils.GetConformance(partManager);
			// Opens the element and leaves it open; Save writes the children and then closes it.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			String val = null;
			string nom = null;

			if (altLang != null)
			{
				nom = "altLang";
				val = altLang;
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (b != null)
			{
				nom = "b";
				// Flags are converted through ST_OnOff, as are dirty, err, i, kumimoji, noProof,
				// normalizeH and smtClean below.
				val = ST_OnOff.ToString((bool)b);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (baseline != null)
			{
				nom = "baseline";
				// The text form of the percentage depends on the conformance class read above.
				val = ((ST_Percentage)baseline).ToString(sc);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}

			if (bmk != null)
			{
				nom = "bmk";
				val = bmk;
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (cap != null)
			{
				nom = "cap";
				// Enum values become attribute text through GetEnumAttributeString, as strike and
				// u do below.
				val = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(cap.Value);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (dirty != null)
			{
				nom = "dirty";
				val = ST_OnOff.ToString((bool)dirty);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (err != null)
			{
				nom = "err";
				val = ST_OnOff.ToString((bool)err);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (i != null)
			{
				nom = "i";
				val = ST_OnOff.ToString((bool)i);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (kern != null)
			{
				nom = "kern";
				// Numbers are formatted with the invariant culture, as smtId and sz are, so the
				// output does not change with the thread's culture.
				val = ((int)kern).ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (kumimoji != null)
			{
				nom = "kumimoji";
				val = ST_OnOff.ToString((bool)kumimoji);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (lang != null)
			{
				nom = "lang";
				val = lang;
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (noProof != null)
			{
				nom = "noProof";
				val = ST_OnOff.ToString((bool)noProof);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (normalizeH != null)
			{
				nom = "normalizeH";
				val = ST_OnOff.ToString((bool)normalizeH);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (smtClean != null)
			{
				nom = "smtClean";
				val = ST_OnOff.ToString((bool)smtClean);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (smtId != null)
			{
				nom = "smtId";
				val = ((uint)smtId).ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (spc != null)
			{
				nom = "spc";
				// Formatted by ST_TextPoint's own ToString.
				val = ((ST_TextPoint)spc).ToString();
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (strike != null)
			{
				nom = "strike";
				val = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(strike.Value);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (sz != null)
			{
				nom = "sz";
				// Sz is written as the stored integer produced by the cast in Read.
				val = ((int)sz).ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
			if (u != null)
			{
				nom = "u";
				val = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(u.Value);
				partManager.XmlWriteManager.WriteAttribute(nom, val);
			}
		}

		#endregion //Write

		#region Save

		/// <summary>
		/// Children are written in a fixed sequence after the attributes: line, fill, effect,
		/// highlight, underline line, underline fill, fonts, symbol, hyperlinks. ExtLst is loaded
		/// but not written here.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Write opens the element, so every child below must be written before the
			// WriteEndElement call at the end closes it.
			Write(partManager, elementName,
				this.AltLang, this.B, this.Baseline, this.Bmk, this.Cap,
				this.Dirty, this.Err, this.I, this.Kern, this.Kumimoji, this.Lang, this.NoProof, this.NormalizeH,
				this.SmtClean, this.SmtId, this.Spc, this.Strike, this.Sz, this.U);

			if (this.Ln != null)
				this.Ln.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ln");

			// This check always passes, because the group getters create their groups on demand;
			// each group's Save is therefore called even when nothing was set on it, and each
			// group receives a null element name.
			if (this.Group_Fill != null)
				this.Group_Fill.Save(partManager, saveManager, writer, null);

			if (this.Group_Effect != null)
				this.Group_Effect.Save(partManager, saveManager, writer, null);

			if (this.Highlight != null)
				this.Highlight.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/highlight");

			if (this.Group_TextLine != null)
				this.Group_TextLine.Save(partManager, saveManager, writer, null);

			if (this.Group_TextFill != null)
				this.Group_TextFill.Save(partManager, saveManager, writer, null);

			// Latin, Ea and Cs come from the base class and are set through SetProperty.
			if (this.Latin != null)
				this.Latin.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/latin");

			if (this.Ea != null)
				this.Ea.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ea");

			if (this.Cs != null)
				this.Cs.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cs");

			if (this.Sym != null)
				this.Sym.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sym");

			if (this.HlinkClick != null)
				this.HlinkClick.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hlinkClick");

			if (this.HlinkMouseOver != null)
				this.HlinkMouseOver.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver");

			// Closes the element that Write opened.
			writer.WriteEndElement();
		}

		#endregion Save

		#region ISupportSetProperty Members

		#region SetProperty

		/// <summary>
		/// Each explicit case maps one id to one property; a value whose type does not fit becomes
		/// null through the as cast and clears that property.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Ln:
					// Because these ids are matched here, they never reach the group dispatch in
					// the default branch.
					this.Ln = value as CT_LineProperties_DML;
					break;

				case ElementPropertyIds.HighlightDML:
					this.Highlight = value as CT_Color_DML;
					break;

				// Latin, Ea and Cs are base-class properties.
				case ElementPropertyIds.Latin:
					this.Latin = value as CT_TextFont;
					break;

				case ElementPropertyIds.Ea:
					this.Ea = value as CT_TextFont;
					break;

				case ElementPropertyIds.Cs:
					this.Cs = value as CT_TextFont;
					break;

				case ElementPropertyIds.Sym:
					this.Sym = value as CT_TextFont;
					break;

				case ElementPropertyIds.HlinkClick:
					this.HlinkClick = value as CT_Hyperlink;
					break;

				case ElementPropertyIds.HlinkMouseOver:
					this.HlinkMouseOver = value as CT_Hyperlink;
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;

				// Any remaining id goes to the first group whose HasProperty claims it, checked in
				// the order effect, fill, underline fill, underline line. If two groups claimed
				// the same id, only the first would receive it, and an id that no group claims is
				// dropped. The null checks always pass, since the getters create each group on
				// demand.
				default:
					if (this.Group_Effect != null && this.Group_Effect.HasProperty(propId))
						this.Group_Effect.SetProperty(propId, value);

					else if (this.Group_Fill != null && this.Group_Fill.HasProperty(propId))
						this.Group_Fill.SetProperty(propId, value);

					else if (this.Group_TextFill != null && this.Group_TextFill.HasProperty(propId))
						this.Group_TextFill.SetProperty(propId, value);

					else if (this.Group_TextLine != null && this.Group_TextLine.HasProperty(propId))
						this.Group_TextLine.SetProperty(propId, value);
					break;
			}
		}
		#endregion SetProperty
		#endregion ISupportSetProperty Members
		#endregion Methods
	}
}
