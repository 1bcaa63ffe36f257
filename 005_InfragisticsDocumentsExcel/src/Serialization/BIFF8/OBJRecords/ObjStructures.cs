using System;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	// The structures of an OBJ record ([MS-XLS] 2.4.181 Obj and the Ft* structures of 2.5). The
	// fields are read and written by ObjExtensionMethods; the field names follow the format.

	/// <summary>The data of an OBJ record: the common object data and the sub-records of the object type.</summary>
	internal sealed class Obj
	{
		public FtCmo cmo;
		public FtGmo gmo;
		public FtCf pictFormat;
		public FtPioGrbit pictFlags;
		public FtCbls cbls;
		public FtRbo rbo;
		public FtSbs sbs;
		public FtNts nts;
		public FtMacro macro;
		public FtPictFmla pictFmla;
		public ObjLinkFmla linkFmla;
		public FtCblsData checkBox;
		public FtRboData radioButton;
		public FtLbsData list;
		public FtEdoData edit;
		public FtGboData gbo;

		public FtCmo Cmo { get { return cmo; } set { cmo = value; } }
		public FtGmo Gmo { get { return gmo; } set { gmo = value; } }
		public FtCf PictFormat { get { return pictFormat; } set { pictFormat = value; } }
		public FtPioGrbit PictFlags { get { return pictFlags; } set { pictFlags = value; } }
		public FtCbls Cbls { get { return cbls; } set { cbls = value; } }
		public FtRbo Rbo { get { return rbo; } set { rbo = value; } }
		public FtSbs Sbs { get { return sbs; } set { sbs = value; } }
		public FtNts Nts { get { return nts; } set { nts = value; } }
		public FtMacro Macro { get { return macro; } set { macro = value; } }
		public FtPictFmla PictFmla { get { return pictFmla; } set { pictFmla = value; } }
		public ObjLinkFmla LinkFmla { get { return linkFmla; } set { linkFmla = value; } }
		public FtCblsData CheckBox { get { return checkBox; } set { checkBox = value; } }
		public FtRboData RadioButton { get { return radioButton; } set { radioButton = value; } }
		public FtLbsData List { get { return list; } set { list = value; } }
		public FtEdoData Edit { get { return edit; } set { edit = value; } }
		public FtGboData Gbo { get { return gbo; } set { gbo = value; } }
	}

	/// <summary>FtCmo: object type, id and option flags.</summary>
	internal sealed class FtCmo
	{
		public ObjectType ot;
		public ushort id;
		public ushort optionFlags;
		public uint unused1;
		public uint unused2;
		public uint unused3;

		public FtCmo() { }

		public FtCmo(ObjectType ot, ushort optionFlags)
		{
			this.ot = ot;
			this.optionFlags = optionFlags;
		}

		public ObjectType Ot { get { return ot; } set { ot = value; } }
		public ushort Id { get { return id; } set { id = value; } }
		public ushort OptionFlags { get { return optionFlags; } set { optionFlags = value; } }

		// optionFlags bits: fLocked (0), fDefaultSize (2), fPublished (3), fPrint (4),
		// fDisabled (7), fUIObj (8), fRecalcObj (9), fRecalcObjAlways (12).
		public bool FLocked { get { return (optionFlags & 0x0001) != 0; } }
		public bool FPrint { get { return (optionFlags & 0x0010) != 0; } }
	}

	/// <summary>FtGmo: group object data (unused).</summary>
	internal sealed class FtGmo
	{
		public ushort unused;
	}

	/// <summary>FtCf: the clipboard format of a picture.</summary>
	internal sealed class FtCf
	{
		public PictureClipboardFormat format = PictureClipboardFormat.Unspecified;

		public PictureClipboardFormat Format { get { return format; } set { format = value; } }
	}

	/// <summary>FtPioGrbit: the flags of a picture object.</summary>
	internal sealed class FtPioGrbit
	{
		public ushort data;

		/// <param name="isLoaded">False for the default flags of a picture whose record had no FtPioGrbit.</param>
		public FtPioGrbit(bool isLoaded)
		{
			this.data = 0;
		}

		public ushort Data { get { return data; } set { data = value; } }

		// Bits: fAutoPict (0), fDde (1), fPrintCalc (2), fIcon (3), fCtl (4), fPrstm (5),
		// fCamera (7), fDefaultSize (8), fAutoLoad (9).
		public bool FAutoPict { get { return (data & 0x0001) != 0; } }
		public bool FDde { get { return (data & 0x0002) != 0; } }
		public bool FIcon { get { return (data & 0x0008) != 0; } }
		public bool FCtl { get { return (data & 0x0010) != 0; } }
		public bool FPrstm { get { return (data & 0x0020) != 0; } }
		public bool FCamera { get { return (data & 0x0080) != 0; } }
	}

	/// <summary>FtCbls: check box / option button header (unused data).</summary>
	internal sealed class FtCbls
	{
		public uint unused1;
		public uint unused2;
		public uint unused3;
	}

	/// <summary>FtRbo: option button header (unused data).</summary>
	internal sealed class FtRbo
	{
		public uint unused1;
		public ushort unused2;
	}

	/// <summary>FtSbs: scroll bar / spinner / list settings.</summary>
	internal sealed class FtSbs
	{
		public uint unused1;
		public ushort iVal;
		public ushort iMin;
		public ushort iMax;
		public ushort dInc;
		public ushort dPage;
		public ushort fHoriz;
		public ushort dxScroll;
		public ushort flags;
	}

	/// <summary>FtNts: the comment (note) data.</summary>
	internal sealed class FtNts
	{
		public Guid guid;
		public ushort fSharedNote;
		public uint unused;
	}

	/// <summary>ObjFmla: a formula of an object with optional embedding information.</summary>
	internal sealed class ObjFmla
	{
		public ObjectParsedFormula fmla;
		public PictFmlaEmbedInfo embedInfo;

		public Formula GetFormula()
		{
			if (fmla == null || fmla.rgce == null)
				return null;

			return fmla.rgce.formula;
		}
	}

	/// <summary>ObjectParsedFormula: cce (with fIsExternNameOrSheet), unused and the rgce.</summary>
	internal sealed class ObjectParsedFormula
	{
		public uint unused;
		public Rgce rgce;
	}

	/// <summary>Rgce: the parsed tokens of an object formula.</summary>
	internal sealed class Rgce
	{
		public Formula formula;
	}

	/// <summary>FtMacro: the macro the object runs.</summary>
	internal sealed class FtMacro
	{
		public ObjFmla fmla;

		public ObjFmla Fmla { get { return fmla; } set { fmla = value; } }

		public Formula GetFormula()
		{
			return fmla == null ? null : fmla.GetFormula();
		}
	}

	/// <summary>FtPictFmla: the formula (and control data) of a picture object.</summary>
	internal sealed class FtPictFmla
	{
		public ObjFmla fmla;
		public uint lPosInCtlStm;
		public uint cbBufInCtlStm;
		public PictFmlaKey key;

		public ObjFmla Fmla { get { return fmla; } set { fmla = value; } }
		public PictFmlaKey Key { get { return key; } set { key = value; } }

		public Formula GetFormula()
		{
			return fmla == null ? null : fmla.GetFormula();
		}
	}

	/// <summary>ObjLinkFmla: the cell a control is linked to.</summary>
	internal sealed class ObjLinkFmla
	{
		public ObjFmla fmla;

		public ObjFmla Fmla { get { return fmla; } set { fmla = value; } }

		public Formula GetFormula()
		{
			return fmla == null ? null : fmla.GetFormula();
		}
	}

	/// <summary>FtCblsData: check box state.</summary>
	internal sealed class FtCblsData
	{
		public ushort fChecked;
		public ushort accel;
		public bool fNo3d;
	}

	/// <summary>FtRboData: the next option button of the group.</summary>
	internal sealed class FtRboData
	{
		public ushort idRadNext;
		public bool fFirstBtn;
		public WorksheetShape idRadNextShape;

		public ushort IdRadNext { get { return idRadNext; } set { idRadNext = value; } }

		/// <summary>The shape of the next button, resolved once all shapes are loaded.</summary>
		public WorksheetShape IdRadNextShape { get { return idRadNextShape; } set { idRadNextShape = value; } }
	}

	/// <summary>FtLbsData: list box / drop-down data.</summary>
	internal sealed class FtLbsData
	{
		public ushort cbFContinued;
		public ObjFmla fmla;
		public ushort cLines;
		public ushort iSel;
		public ushort flags;
		public ushort idEdit;
		public LbsDropData dropData;
		public string[] rgLines;
		public bool[] bsels;
	}

	/// <summary>LbsDropData: drop-down settings.</summary>
	internal sealed class LbsDropData
	{
		public byte wStyle;
		public ushort cLine;
		public ushort dxMin;
		public string str = string.Empty;
	}

	/// <summary>FtEdoData: edit box settings.</summary>
	internal sealed class FtEdoData
	{
		public ushort ivEdit;
		public bool fMultiLine;
		public bool fVScroll;
		public ushort id;
	}

	/// <summary>FtGboData: group box settings.</summary>
	internal sealed class FtGboData
	{
		public ushort accel;
		public bool fNo3d;
	}

	/// <summary>PictFmlaKey: the key of an embedded control and its linked cell and list range formulas.</summary>
	internal sealed class PictFmlaKey
	{
		public byte[] keyBuf = new byte[0];
		public ObjFmla fmlaLinkedCell;
		public ObjFmla fmlaListFillRange;
	}

	/// <summary>PictFmlaEmbedInfo: the class name of an embedded object.</summary>
	internal sealed class PictFmlaEmbedInfo
	{
		public string strClass;
	}
}
