/*
 * Three property groups for DrawingML bullets: bullet size, bullet typeface and bullet kind. None
 * of the groups writes an element of its own; Save writes each child that is set under its fixed
 * element name and ignores the elementName argument. SetProperty stores a child by id, and
 * HasProperty reports exactly the same ids, so a parent can ask each group in turn and give the id
 * to the one that claims it. None of these classes reads XML directly; their children arrive
 * through SetProperty.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Holds up to three bullet-size children, and nothing here prevents more than one from being
	/// set at once.
	/// </summary>
	internal class EG_TextBulletSize : ISupportSetProperty
	{
		#region CTOR

		public EG_TextBulletSize()
		{

		}

		#endregion CTOR

		#region Properties

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buSzTx")]
		public CT_TextBulletSizeFollowText BuSzTx
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuSzTx", typeof(CT_TextBulletSizeFollowText), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuSzTx)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buSzPct")]
		public CT_TextBulletSizePercent BuSzPct
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuSzPct", typeof(CT_TextBulletSizePercent), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuSzPct)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buSzPts")]
		public CT_TextBulletSizePoint BuSzPts
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuSzPts", typeof(CT_TextBulletSizePoint), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuSzPts)]
			set;
		}

		#endregion Properties

		#region Methods

		#region Save

		/// <summary>
		/// If several children are set, all of them are written, in the order buSzTx, buSzPct,
		/// buSzPts.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (this.BuSzTx != null)
				this.BuSzTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buSzTx");
			if (this.BuSzPct != null)
				this.BuSzPct.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buSzPct");
			if (this.BuSzPts != null)
				this.BuSzPts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buSzPts");
		}

		#endregion Save

		#region ISupportSetProperty Members

		/// <summary>
		/// Ids other than the three size ids are ignored, and a value of the wrong type becomes
		/// null through the as cast, which clears the property.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.BuSzTx:
					this.BuSzTx = value as CT_TextBulletSizeFollowText;
					break;
				case ElementPropertyIds.BuSzPct:
					this.BuSzPct = value as CT_TextBulletSizePercent;
					break;
				case ElementPropertyIds.BuSzPts:
					this.BuSzPts = value as CT_TextBulletSizePoint;
					break;
			}
		}

		/// <summary>
		/// This must list the same ids as SetProperty; an id missing here would never be routed to
		/// this group by a parent that checks HasProperty first.
		/// </summary>
		public bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.BuSzTx:
				case ElementPropertyIds.BuSzPct:
				case ElementPropertyIds.BuSzPts:
					return true;
			}

			return false;
		}

		#endregion ISupportSetProperty Members

		#endregion Methods
	}

	/// <summary>
	/// Holds the two bullet-font children, and both may be set at once.
	/// </summary>
	internal class EG_TextBulletTypeface : ISupportSetProperty
	{
		#region CTOR

		public EG_TextBulletTypeface()
		{

		}

		#endregion CTOR

		#region Properties

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buFontTx")]
		public CT_TextBulletTypefaceFollowText BuFontTx
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuFontTx", typeof(CT_TextBulletTypefaceFollowText), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuFontTx)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buFont")]
		public CT_TextFont BuFont
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuFont", typeof(CT_TextFont), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuFont)]
			set;
		}

		#endregion Properties

		#region Methods

		#region Save

		/// <summary>
		/// When both children are set, buFontTx is written before buFont.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (this.BuFontTx != null)
				this.BuFontTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buFontTx");
			if (this.BuFont != null)
				this.BuFont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buFont");
		}

		#endregion Save

		#region ISupportSetProperty Members

		/// <summary>
		/// Other ids are ignored, and a value of the wrong type clears the property through the as
		/// cast.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.BuFont:
					this.BuFont = value as CT_TextFont;
					break;
				case ElementPropertyIds.BuFontTx:
					this.BuFontTx = value as CT_TextBulletTypefaceFollowText;
					break;
			}
		}

		/// <summary>
		/// Claims the same two ids that SetProperty handles.
		/// </summary>
		public bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.BuFont:
				case ElementPropertyIds.BuFontTx:
					return true;
			}

			return false;
		}

		#endregion ISupportSetProperty Members

		#endregion Methods
	}

	/// <summary>
	/// Holds the bullet-kind children; like the other groups, it does not enforce that only one of
	/// them is set.
	/// </summary>
	internal class EG_TextBullet : ISupportSetProperty
	{
		#region CTOR

		public EG_TextBullet()
		{

		}

		#endregion CTOR

		#region Properties

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buNone")]
		public CT_TextNoBullet BuNone
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuNone", typeof(CT_TextNoBullet), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuNone)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buAutoNum")]
		public CT_TextAutonumberBullet BuAutoNum
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuAutoNum", typeof(CT_TextAutonumberBullet), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuAutoNum)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buChar")]
		public CT_TextCharBullet BuChar
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuChar", typeof(CT_TextCharBullet), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuChar)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/buBlip")]
		public CT_TextBlipBullet BuBlip
		{
			get;

			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBuBlip", typeof(CT_TextBlipBullet), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.BuBlip)]
			set;
		}

		#endregion Properties

		#region Methods

		#region Save

		/// <summary>
		/// Every non-null child is written, in the order buNone, buAutoNum, buChar, buBlip.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (this.BuNone != null)
				this.BuNone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buNone");
			if (this.BuAutoNum != null)
				this.BuAutoNum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buAutoNum");
			if (this.BuChar != null)
				this.BuChar.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buChar");
			if (this.BuBlip != null)
				this.BuBlip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buBlip");
		}

		#endregion Save

		#region ISupportSetProperty Members

		/// <summary>
		/// The order of the cases differs from Save's order but has no effect; a value of the wrong
		/// type clears the property.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.BuAutoNum:
					this.BuAutoNum = value as CT_TextAutonumberBullet;
					break;
				case ElementPropertyIds.BuChar:
					this.BuChar = value as CT_TextCharBullet;
					break;
				case ElementPropertyIds.BuBlip:
					this.BuBlip = value as CT_TextBlipBullet;
					break;
				case ElementPropertyIds.BuNone:
					this.BuNone = value as CT_TextNoBullet;
					break;
			}
		}

		/// <summary>
		/// Claims the same four ids as SetProperty; keep both lists in step when adding a bullet
		/// kind.
		/// </summary>
		public bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.BuAutoNum:
				case ElementPropertyIds.BuChar:
				case ElementPropertyIds.BuBlip:
				case ElementPropertyIds.BuNone:
					return true;
			}

			return false;
		}

		#endregion ISupportSetProperty Members

		#endregion Methods
	}
}
