/*
 * Reads and writes the sub-records of a BIFF8 OBJ record, which describe a drawing or form-control
 * object. LoadObj and the Obj Save walk the same fixed order. First comes the Cmo sub-record,
 * whose object type drives every later choice. Then come type-specific sub-records, an optional
 * macro formula, type-specific data sub-records and, except for list and combo boxes, a trailing
 * reserved 32-bit value. Most Load helpers first let ObjUtilities.ReadAndVerifyFt consume and
 * check the sub-record id, and most Save helpers write the id, a byte count and the fields in the
 * same order. Variable-length parts are written with a zero size placeholder that is patched once
 * their end position is known.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
    internal static class ObjExtensionMethods
    {
        #region Methods

        #region Static Methods

        /// <summary>
        /// Fills obj from the current OBJ record. The record must begin with a Cmo sub-record,
        /// because its object type selects which sub-records are read next, and each reader expects
        /// its own sub-record at the current position. Later readers depend on earlier results:
        /// TryLoadFtPictFmla consults the owner's PictFlags, and the link and list readers consult
        /// the owner's Cmo. These steps therefore cannot be reordered.
        /// </summary>
        public static void LoadObj( this Obj obj, WorkbookLoadManagerExcel2003 loadManager )
        {
            obj.cmo = LoadFtCmo( loadManager );

            var objType = obj.cmo.Ot;

            switch ( objType )
            {
                case ObjectType.Group:
                    
                    obj.gmo = LoadFtGmo(loadManager);
                    break;

				case ObjectType.Picture:

					// A picture always ends up with non-null format and flags. When the Cf or
					// PioGrbit sub-record is absent, ReadAndVerifyFt rewinds and a default is
					// substituted, so the PictFmla step below can read PictFlags without a null
					// check.
					obj.pictFormat = LoadFtCf( loadManager ) ?? new FtCf();
					obj.pictFlags = LoadFtPioGrbit( loadManager ) ?? new FtPioGrbit( false );
					break;

				case ObjectType.CheckBox:
				case ObjectType.OptionButton:

					// Option buttons carry the same Cbls sub-record as check boxes, followed by an
					// Rbo sub-record.
					obj.cbls = LoadFtCbls( loadManager );

					if ( objType == ObjectType.OptionButton )
						obj.rbo = LoadFtRbo( loadManager );

					break;

				case ObjectType.Spinner:
				case ObjectType.ScrollBar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:

                    // These four control types share one Sbs sub-record holding value, range,
                    // increments and flags.
                    obj.sbs = LoadFtSbs(loadManager);

					break;

				case ObjectType.Comment:

					obj.nts = LoadFtNts(loadManager);

					break;

				// Polygons, charts, edit boxes, labels, dialog boxes and group boxes read nothing
				// at this stage, and any type not listed also goes straight to the macro step.
				case ObjectType.Polygon:
					break;

				case ObjectType.Chart:
					break;

				case ObjectType.EditBox:
					break;

				case ObjectType.Label:
					break;

				case ObjectType.DialogBox:
					break;

				case ObjectType.GroupBox:
					break;
			}

			// The macro sub-record is optional for every type. When it is absent, the stream stays
			// at the same position and macro stays null.
			obj.macro = TryLoadFtMacro( loadManager );

			switch ( objType )
			{
				case ObjectType.Picture:
					// Relies on pictFlags from the first switch, whose FCtl and FPrstm settings
					// decide whether a key and a control-stream buffer size are read.
					obj.pictFmla = TryLoadFtPictFmla( loadManager, obj );
					break;

				case ObjectType.CheckBox:
				case ObjectType.OptionButton:

					// The optional link formula precedes the CblsData sub-record, matching the
					// order Save writes.
					obj.linkFmla = TryLoadObjLinkFmla( loadManager, obj );

					obj.checkBox = LoadFtCblsData( loadManager, obj );
					if ( objType == ObjectType.OptionButton )
						obj.radioButton = LoadFtRboData( loadManager );

					break;

				case ObjectType.Spinner:
				case ObjectType.ScrollBar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:

					obj.linkFmla = TryLoadObjLinkFmla(loadManager, obj);
					
					// Only list and combo boxes carry LbsData; spinners and scroll bars stop after
					// the link formula.
					if ( objType == ObjectType.ListBox ||
						objType == ObjectType.ComboBox)
						obj.list = LoadFtLbsData(loadManager, obj);

					break;

				case ObjectType.EditBox:

					obj.edit = LoadFtEdoData(loadManager);

					break;

				case ObjectType.GroupBox:

					obj.gbo = LoadFtGboData(loadManager);
					break;
			}

			switch ( objType )
			{
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					// don't read any of the remaining record
					break;

				default:
                    // Every other type ends with a 32-bit reserved value that is read only to
                    // advance the stream.
                    uint reserved = loadManager.CurrentRecordStream.ReadUInt32(); //Reserved
                    break;
			}
        }

        /// <summary>
        /// Writes obj's sub-records in the order LoadObj reads them, and a null cmo writes nothing.
        /// If a part the type needs is null (gmo, pictFormat, pictFlags, cbls, rbo, sbs, nts,
        /// checkBox, radioButton, list, edit or gbo), the method returns at that point, so later
        /// sub-records and the reserved trailer are not written. The optional macro, pictFmla and
        /// linkFmla are simply skipped when null.
        /// </summary>
        public static void Save( this Obj obj, WorkbookSaveManagerExcel2003 saveManager )
        {
            if ( obj.cmo == null)
                return;

            Save( obj.cmo, saveManager );

            var objType = obj.cmo.Ot;

            switch ( objType )
            {
                case ObjectType.Group:

                    if ( obj.gmo == null)
                        return;

                    Save(obj.gmo, saveManager);
                    break;

				case ObjectType.Picture:

					if ( obj.pictFormat == null)
						return;
					if ( obj.pictFlags == null)
						return;

					Save(obj.pictFormat, saveManager);
					Save(obj.pictFlags, saveManager);
					break;

				case ObjectType.CheckBox:
				case ObjectType.OptionButton:

					if (obj.cbls == null)
						return;
					Save(obj.cbls, saveManager);

					if (objType == ObjectType.OptionButton)
					{
						if (obj.rbo == null)
							return;
						Save(obj.rbo, saveManager);
					}
					break;


				case ObjectType.Spinner:
				case ObjectType.ScrollBar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:

					if (obj.sbs == null)
						return;
					Save(obj.sbs, saveManager);

					break;

				case ObjectType.Comment:

					if (obj.nts == null)
						return;
					Save(obj.nts, saveManager);

					break;

				case ObjectType.Chart:

					// not supported
					break;

				case ObjectType.Polygon:
					// not supported
					break;

				case ObjectType.EditBox:
					break;

				case ObjectType.Label:
					break;

				case ObjectType.DialogBox:

					// not supported
					break;

				case ObjectType.GroupBox:
					break;

            }

			if ( obj.macro != null )
				Save( obj.macro, saveManager );

			switch ( objType )
			{
				case ObjectType.Picture:

					if ( obj.pictFmla != null )
						Save( obj.pictFmla, saveManager, obj );

					break;

				case ObjectType.CheckBox:
				case ObjectType.OptionButton:

					if ( obj.linkFmla != null )
						Save( obj.linkFmla, saveManager, obj );

					if ( obj.checkBox == null)
						return;
					Save(obj.checkBox, saveManager, obj);

					if ( objType == ObjectType.OptionButton)
					{
						if (obj.radioButton == null)
							return;
						Save(obj.radioButton, saveManager);
					}
					break;


				case ObjectType.Spinner:
				case ObjectType.ScrollBar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:

					if ( obj.linkFmla != null )
						Save( obj.linkFmla, saveManager, obj );

					if ( objType == ObjectType.ListBox ||
						objType == ObjectType.ComboBox )
					{
						if ( obj.list == null)
							return;
						Save( obj.list, saveManager, obj );
					}
					break;

				case ObjectType.EditBox:

					if (obj.edit == null)
						return;
					Save(obj.edit, saveManager);

					break;

				case ObjectType.GroupBox:

					if (obj.gbo == null)
						return;
					Save(obj.gbo, saveManager);

					break;
			}
          
			switch ( objType )
			{
				// no reserved record
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					break;

				default:
					// Write out reserved
					saveManager.CurrentRecordStream.Write( (uint)0 );
					break;
			}
        }

        /// <summary>
        /// Returns null and leaves the stream unmoved if the next id is not Cbls. After the id it
        /// reads and discards a 16-bit word, then keeps three 32-bit values only so that Save can
        /// write them back.
        /// </summary>
        public static FtCbls LoadFtCbls( WorkbookLoadManagerExcel2003 loadManager )
        {
            if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.Cbls ) )
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtCbls ftCbls = new FtCbls();

            ushort rgb = stream.ReadUInt16();

            ftCbls.unused1 = stream.ReadUInt32();
            ftCbls.unused2 = stream.ReadUInt32();
            ftCbls.unused3 = stream.ReadUInt32();
            
            return ftCbls;
        }

        /// <summary>
        /// The byte count 0x0c is 12, the three 32-bit values that follow.
        /// </summary>
        public static void Save(this FtCbls ftcbls, WorkbookSaveManagerExcel2003 saveManager)
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;
            stream.Write((ushort)OBJRecordType.Cbls);

            stream.Write((ushort)0x0c);
            stream.Write(ftcbls.unused1);
            stream.Write(ftcbls.unused2);
            stream.Write(ftcbls.unused3);
        }

        /// <summary>
        /// Reads the check state, the accelerator and a flags word; the leading and reserved words
        /// are read only to advance. Only bit 0 of the flags is kept, as fNo3d: for example, 0x0009
        /// gives fNo3d true and the other bits are dropped.
        /// </summary>
        public static FtCblsData LoadFtCblsData(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
        {
            if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.CblsData))
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtCblsData ftCblsData = new FtCblsData();

            ushort cbFContinued = stream.ReadUInt16();
            ftCblsData.fChecked = stream.ReadUInt16();
            ftCblsData.accel = stream.ReadUInt16();
            ushort res = stream.ReadUInt16();

            ushort wFlags = stream.ReadUInt16();

            ftCblsData.fNo3d = (wFlags & 1) == 1;
            
            return ftCblsData;
        }

        /// <summary>
        /// The byte count 0x08 covers the four 16-bit fields written after it. The reserved word is
        /// always written as 0, and the flags word carries only bit 0, rebuilt from fNo3d.
        /// </summary>
        public static void Save(this FtCblsData ftcblsdata, WorkbookSaveManagerExcel2003 saveManager, Obj obj)
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;

            // wFlags
            ushort flags = 0;
            if (ftcblsdata.fNo3d)
                flags |= 1;

            // write the ftCblsData (0x0012)
            stream.Write((ushort)OBJRecordType.CblsData);
            stream.Write((ushort)0x08);

            // fChecked
            stream.Write(ftcblsdata.fChecked);

            // accel
            stream.Write(ftcblsdata.accel);

            // res
            stream.Write((ushort)0);

            // wFlags
            stream.Write(flags);
        }

        public static FtCf LoadFtCf(WorkbookLoadManagerExcel2003 loadManager)
        {
            if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.Cf))
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtCf ftCf = new FtCf();

            ushort cbFCF = stream.ReadUInt16();

            // The enum cast is unchecked, so a value outside the named PictureClipboardFormat
            // members is kept as is and written back unchanged by Save.
            ftCf.format = (PictureClipboardFormat)stream.ReadUInt16();
           
            return ftCf;
        }

        public static void Save( this FtCf ftcf, WorkbookSaveManagerExcel2003 saveManager )
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;
            stream.Write( (ushort)OBJRecordType.Cf );

            // Byte count 2 covers the single 16-bit format value.
            stream.Write( (ushort)2 );
            stream.Write( (ushort)ftcf.format );
        }

        public static FtCmo LoadFtCmo(WorkbookLoadManagerExcel2003 loadManager)
        {
            if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.Cmo))
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtCmo ftCmo = new FtCmo();

            // The size word is ignored; the reader always consumes 18 bytes of fields, matching
            // the 0x12 count Save writes.
            ushort cb = stream.ReadUInt16();

            // ot is what LoadObj and Save switch on. id is the value FtRboData.Save copies from
            // another shape's Cmo when linking option buttons.
            ftCmo.ot = (ObjectType)stream.ReadUInt16();
            ftCmo.id = stream.ReadUInt16();
            ftCmo.optionFlags = stream.ReadUInt16();

            ftCmo.unused1 = stream.ReadUInt32();
            ftCmo.unused2 = stream.ReadUInt32();
            ftCmo.unused3 = stream.ReadUInt32();
            
            return ftCmo;
        }

        public static void Save( this FtCmo ftcmo, WorkbookSaveManagerExcel2003 saveManager )
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;

            stream.Write( (ushort)OBJRecordType.Cmo );
            // 0x12 is 18 bytes: three 16-bit fields plus three 32-bit values.
            stream.Write( (ushort)0x12 );

            stream.Write( (ushort)ftcmo.ot );
            stream.Write( ftcmo.id );
            stream.Write( ftcmo.optionFlags );
            stream.Write( ftcmo.unused1 );
            stream.Write( ftcmo.unused2 );
            stream.Write( ftcmo.unused3 );
        }

        public static FtEdoData LoadFtEdoData(WorkbookLoadManagerExcel2003 loadManager)
        {
            if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.Edo))
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtEdoData ftEdoData = new FtEdoData();

            ushort cb = stream.ReadUInt16();

            ftEdoData.ivEdit = stream.ReadUInt16();

            ushort reserved1 = stream.ReadUInt16();
            // Both words are read as booleans, so any nonzero value sets fMultiLine or fVScroll.
            // Save writes them back as 1 or 0, so a stored 2 returns as 1.
            ftEdoData.fMultiLine = reserved1 != 0;

            ushort reserved2 = stream.ReadUInt16();
            ftEdoData.fVScroll = reserved2 != 0;

            ftEdoData.id = stream.ReadUInt16();
            
            return ftEdoData;
        }

        public static void Save( this FtEdoData data, WorkbookSaveManagerExcel2003 saveManager )
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;

            stream.Write( (ushort)OBJRecordType.Edo );
            // 0x08 covers the four 16-bit fields: ivEdit, the two flag words and id.
            stream.Write( (ushort)0x08 );

            stream.Write( data.ivEdit );
            stream.Write( (ushort)( data.fMultiLine ? 1 : 0 ) );
            stream.Write( (ushort)( data.fVScroll ? 1 : 0 ) );
            stream.Write( data.id );
        }

        public static FtGboData LoadFtGboData(WorkbookLoadManagerExcel2003 loadManager)
        {
            if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.GBOData))
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtGboData ftGboData = new FtGboData();

            ushort cbFContinued = stream.ReadUInt16();

            ftGboData.accel = stream.ReadUInt16();

            int reserved = stream.ReadUInt16();

            ushort wFlags = stream.ReadUInt16();

            // Only bit 0 of the flags survives; Save writes the flags word as 0 or 1 and the
            // reserved word as 0.
            ftGboData.fNo3d = (wFlags & 1) == 1;

            return ftGboData;
        }

        public static void Save(this FtGboData data, WorkbookSaveManagerExcel2003 saveManager)
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;

            stream.Write( (ushort)OBJRecordType.GBOData );
            // 0x06 is three 16-bit words: accel, the reserved word and the flags.
            stream.Write( (ushort)0x06 );

            stream.Write( data.accel );
            stream.Write( (ushort)0 );
            stream.Write( (ushort)( data.fNo3d ? 1 : 0 ) );
        }

        public static FtGmo LoadFtGmo( WorkbookLoadManagerExcel2003 loadManager )
        {
            if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.GMO ) )
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtGmo ftGmo = new FtGmo();

            ushort cb = stream.ReadUInt16();

            ftGmo.unused = stream.ReadUInt16();

            return ftGmo;
        }

        public static void Save( this FtGmo gmo, WorkbookSaveManagerExcel2003 saveManager )
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;
            stream.Write( (ushort)OBJRecordType.GMO );

            // Byte count 2 covers the single 16-bit value.
            stream.Write( (ushort)0x02 );
            stream.Write( gmo.unused );
        }

        /// <summary>
        /// A zero cbFContinued means no more fields follow, and the result holds only that word.
        /// Otherwise the reader takes, in order, a formula, the line count, the selection index,
        /// the flags, the edit id, combo-box drop data, and then the optional line strings and
        /// per-line selection bytes that the flags call for.
        /// </summary>
        public static FtLbsData LoadFtLbsData(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
        {
            if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.LbsData))
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtLbsData ftLbsData = new FtLbsData();

            ftLbsData.cbFContinued = stream.ReadUInt16();

            if (ftLbsData.cbFContinued != 0)
            {
                ftLbsData.fmla = LoadObjFmla(loadManager);
                ftLbsData.cLines = stream.ReadUInt16();
                ftLbsData.iSel = stream.ReadUInt16();
                ftLbsData.flags = stream.ReadUInt16();

                // Bit 1 (0x2) marks that line strings follow, and bits 4-5 (mask 0x30) give the
                // selection type. For example, flags 0x0012 give fValidPlex true and wSelType 1,
                // so both the strings and the selection bytes are read.
                bool fValidPlex = (ftLbsData.flags & 2) == 2;
                byte wSelType = (byte)((ftLbsData.flags & 48) >> 4);

                ftLbsData.idEdit = stream.ReadUInt16();

                // Drop data sits between idEdit and the line strings and exists only for combo
                // boxes, so owner.Cmo must already be loaded.
                if (owner.Cmo.Ot == ObjectType.ComboBox )
                    ftLbsData.dropData = LoadLbsDropData(loadManager);

                if (fValidPlex)
                {
                    ftLbsData.rgLines = new string[ftLbsData.cLines];

                    for (int i = 0; i < ftLbsData.cLines; i++)
                    {
                        ftLbsData.rgLines[i] = stream.ReadXLUnicodeString();
                    }
                }

                if (wSelType != 0)
                {
                    // Any nonzero selection type reads one byte per line, and any nonzero byte
                    // counts as selected.
                    ftLbsData.bsels = new bool[ftLbsData.cLines];

                    for (int i = 0; i < ftLbsData.cLines; i++)
                    {
                        byte value = (byte)stream.ReadByte();
                        ftLbsData.bsels[i] = (value != 0);
                    }
                }
            }

            return ftLbsData;
        }

        /// <summary>
        /// Writes the LbsData id and then the stored cbFContinued in place of a byte count; zero
        /// ends the sub-record, as in the reader. Nothing here re-derives the flag bits from
        /// rgLines or bsels. The stored flags must therefore match which arrays are set, and any
        /// set array must hold at least cLines entries, for the reader to parse the data back.
        /// </summary>
        public static void Save(this FtLbsData data, WorkbookSaveManagerExcel2003 saveManager, Obj owner)
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;

            stream.Write((ushort)OBJRecordType.LbsData);
            stream.Write(data.cbFContinued);

            if (data.cbFContinued == 0)
                return;

            Save(data.fmla, saveManager);

            stream.Write(data.cLines);
            stream.Write(data.iSel);
            stream.Write(data.flags);
            stream.Write(data.idEdit);

            if( owner.Cmo.Ot == ObjectType.ComboBox && data.dropData != null)
                Save(data.dropData, stream);

            if (data.rgLines != null)
            {
                for (int i = 0; i < data.cLines; i++)
                {
                    stream.WriteXLUnicodeString(data.rgLines[i]);
                }
            }

            if (data.bsels != null)
            {
                for (int i = 0; i < data.cLines; i++)
                {
                    stream.Write((byte)(data.bsels[i] ? 1 : 0));
                }
            }
        }

        /// <summary>
        /// Writes only the Macro id before the formula, because the ObjFmla carries its own 16-bit
        /// length. A null formula writes nothing, not even the id.
        /// </summary>
        public static void Save(this FtMacro macro, WorkbookSaveManagerExcel2003 saveManager)
        {
            if (macro.Fmla == null)
                return;

            saveManager.CurrentRecordStream.Write((ushort)OBJRecordType.Macro);
            Save(macro.Fmla, saveManager);
        }

        public static FtMacro TryLoadFtMacro(WorkbookLoadManagerExcel2003 loadManager)
        {
            // This record is optional
            if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.Macro, false ) )
                return null;

            FtMacro ftMacro = new FtMacro();

            // No separate size follows the id; LoadObjFmla reads the formula's own length word.
            ftMacro.fmla = LoadObjFmla(loadManager);

            return ftMacro;
        }

        public static FtNts LoadFtNts( WorkbookLoadManagerExcel2003 loadManager )
        {
            if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.Nts ) )
                return null;

            Biff8RecordStream stream = loadManager.CurrentRecordStream;

            FtNts ftNts = new FtNts();

            // The size word is ignored; the reader always consumes 22 bytes: a 16-byte GUID, a
            // 16-bit flag and a 32-bit value.
            ushort cb = stream.ReadUInt16();

            // Guid(byte[]) and ToByteArray use the same byte order, so the GUID round-trips
            // unchanged through Save.
            ftNts.guid = new Guid( stream.ReadBytes(16) );

            ftNts.fSharedNote = stream.ReadUInt16();
            ftNts.unused = stream.ReadUInt32();

            return ftNts;
        }

        public static void Save( this FtNts ftnts, WorkbookSaveManagerExcel2003 saveManager )
        {
            Biff8RecordStream stream = saveManager.CurrentRecordStream;

            stream.Write( (ushort)OBJRecordType.Nts );
            // 0x16 is 22 bytes: the GUID plus fSharedNote and unused.
            stream.Write( (ushort)0x16 );

            stream.Write( ftnts.guid.ToByteArray() );
            stream.Write( ftnts.fSharedNote );
            stream.Write( ftnts.unused );
        }

		/// <summary>
		/// Writes the PictFmla sub-record with a back-patched size, and writes nothing when fmla is
		/// null. After the id come the size word and the formula. Then lPosInCtlStm follows, plus
		/// cbBufInCtlStm when FPrstm is set, but only if the formula's first token is a TblToken.
		/// The key comes last when FCtl is set.
		/// </summary>
		public static void Save( this FtPictFmla pictfmla, WorkbookSaveManagerExcel2003 saveManager, Obj owner )
		{
			if ( pictfmla.fmla == null)
				return;

			// We ensure that the key is not null if the fCtl bit is set
			if ( owner.PictFlags.FCtl &&
				pictfmla.Key == null )
					return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (ushort)OBJRecordType.PictFmla );

			// Start reserve the serialized size of this sub-record
			stream.Write( (ushort)0 );

			// Record the position before the ObjFormla 
			long objectFormulaStartPosition = stream.Position;

			Save( pictfmla.Fmla, saveManager );

			Formula posFormula = pictfmla.GetFormula();

			if ( posFormula != null && 
				posFormula.PostfixTokenList.Length >= 1 &&
				posFormula.PostfixTokenList[0] is Excel.FormulaUtilities.Tokens.TblToken )
			{
				stream.Write( pictfmla.lPosInCtlStm );

				if ( owner.PictFlags.FPrstm )
					stream.Write( pictfmla.cbBufInCtlStm );
			}

			if ( owner.PictFlags.FCtl )
				Save( pictfmla.key, saveManager );

			// Get the current stream position
			long endPosition = stream.Position;
			// The size counts only the bytes after the size word. For example, a 12-byte formula
			// plus a 4-byte lPosInCtlStm and no key gives 16, written two bytes before the
			// recorded start.
			ushort serializedSize = (ushort)(endPosition - objectFormulaStartPosition);

			// Overwrite the serialized size with the actual serialized size
			stream.Position = objectFormulaStartPosition - 2;
			stream.Write( serializedSize );
			stream.Position = endPosition;

		}

		/// <summary>
		/// Reads the layout Save writes. The size word is read, but the reader walks the fields
		/// rather than skipping by it. owner.PictFlags must be set, which LoadObj guarantees for
		/// pictures.
		/// </summary>
		public static FtPictFmla TryLoadFtPictFmla( WorkbookLoadManagerExcel2003 loadManager, Obj owner )
		{
            // This record is optional
            if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.PictFmla, false ) )
                return null;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			FtPictFmla ftPictFmla = new FtPictFmla();

			int serializedSize = stream.ReadUInt16();

			long objectFormulaStartPosition = stream.Position;

			ftPictFmla.fmla = LoadObjFmla(loadManager);

			Formula posFormula = ftPictFmla.GetFormula();

			// Uses the same first-token TblToken test as Save and LoadObjFmla, which keeps the
			// three in step on whether position fields are present.
			if ( posFormula != null && 
				posFormula.PostfixTokenList.Length >= 1 &&
				posFormula.PostfixTokenList[0] is Excel.FormulaUtilities.Tokens.TblToken )
			{
				ftPictFmla.lPosInCtlStm = stream.ReadUInt32();

				if ( owner.PictFlags.FPrstm )
					ftPictFmla.cbBufInCtlStm = stream.ReadUInt32();
			}

			if ( owner.PictFlags.FCtl )
				ftPictFmla.key = LoadPictFmlaKey( loadManager );

			return ftPictFmla;
		}

		public static FtPioGrbit LoadFtPioGrbit(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.PioGrbit))
				return null;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			FtPioGrbit ftPioGrbit = new FtPioGrbit( true );

			ushort cb = stream.ReadUInt16();

			ftPioGrbit.data = stream.ReadUInt16();

			return ftPioGrbit;
		}

		public static void Save( this FtPioGrbit data, WorkbookSaveManagerExcel2003 saveManager )
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (ushort)OBJRecordType.PioGrbit );
			stream.Write( (ushort)0x02 );

			stream.Write( data.data );
		}

		public static FtRbo LoadFtRbo( WorkbookLoadManagerExcel2003 loadManager )
		{
			if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.Rbo ) )
				return null;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			FtRbo ftRbo = new FtRbo();

			ushort cb = stream.ReadUInt16();

			ftRbo.unused1 = stream.ReadUInt32();
			ftRbo.unused2 = stream.ReadUInt16();

			return ftRbo;
		}

		public static void Save( this FtRbo data, WorkbookSaveManagerExcel2003 saveManager )
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (ushort)OBJRecordType.Rbo );
			// 0x06 is one 32-bit and one 16-bit value, both carried through unchanged.
			stream.Write( (ushort)0x06 );

			stream.Write( data.unused1 );
			stream.Write( data.unused2 );
		}

		public static FtRboData LoadFtRboData(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.RboData))
				return null;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			FtRboData ftRboData = new FtRboData();

			ushort cb = stream.ReadUInt16();
			ftRboData.idRadNext = stream.ReadUInt16();

			ushort reserved = stream.ReadUInt16();
			// Any nonzero second word sets fFirstBtn; Save writes it back as 1 or 0.
			ftRboData.fFirstBtn = reserved != 0;

			return ftRboData;
		}

		public static void Save( this FtRboData data, WorkbookSaveManagerExcel2003 saveManager )
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;

            // idRadNext is recomputed on every save, overwriting the loaded value. It becomes the
            // linked shape's Cmo id when that shape is on a sheet, and 0 otherwise.
            if( data.idRadNextShape != null &&
				data.idRadNextShape.Sheet != null )
			{
				data.idRadNext = data.idRadNextShape.Obj.Cmo.Id;
			}
			else
				data.idRadNext = 0;

			stream.Write( (ushort)OBJRecordType.RboData );
			// Byte count 4 covers idRadNext and the first-button word.
			stream.Write( (ushort)4 );

			stream.Write( data.idRadNext );
			stream.Write( (ushort)(data.fFirstBtn ? 1 : 0) );
		}

		public static FtSbs LoadFtSbs(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (!ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.Sbs))
				return null;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			FtSbs ftSbs = new FtSbs();

			// The size word is ignored; 20 bytes of fields are read, matching the 0x14 that Save
			// writes.
			ushort cb = stream.ReadUInt16();

			ftSbs.unused1 = stream.ReadUInt32();
			ftSbs.iVal = stream.ReadUInt16();
			ftSbs.iMin = stream.ReadUInt16();
			ftSbs.iMax = stream.ReadUInt16();
			ftSbs.dInc = stream.ReadUInt16();
			ftSbs.dPage = stream.ReadUInt16();
			ftSbs.fHoriz = stream.ReadUInt16();
			ftSbs.dxScroll = stream.ReadUInt16();
			ftSbs.flags = stream.ReadUInt16();

			return ftSbs;
		}

		public static void Save( this FtSbs data, WorkbookSaveManagerExcel2003 saveManager )
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (ushort)OBJRecordType.Sbs );
			stream.Write( (ushort)0x14 );

			stream.Write( data.unused1 );
			stream.Write( data.iVal );
			stream.Write( data.iMin );
			stream.Write( data.iMax );
			stream.Write( data.dInc );
			stream.Write( data.dPage );
			stream.Write( data.fHoriz );
			stream.Write( data.dxScroll );
			stream.Write( data.flags );
		}

		/// <summary>
		/// Reads a 16-bit length word, a 32-bit value kept for Save, and then that many formula
		/// bytes.
		/// </summary>
		public static ObjectParsedFormula LoadObjectParsedFormula(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			ObjectParsedFormula objParsedFormula = new ObjectParsedFormula();

			// The low bits of cce give the rgce byte length. The mask 0x7FFF clears only bit 15,
			// so bit 15 (tested on the next line) stays out of the length. Example: 0x8005 gives
			// 5.
			ushort cce = stream.ReadUInt16();

			ushort cchFormulaLength = (ushort)( cce & 0x7FFF );
			byte fIsExternNameOrSheet = (byte)( cce & 0x8000 );

			objParsedFormula.unused = stream.ReadUInt32();
			objParsedFormula.rgce = LoadRgce(loadManager, cchFormulaLength);

			return objParsedFormula;
		}

		/// <summary>
		/// Writes a zero length placeholder, the 32-bit value and the formula tokens, then patches
		/// the length with the token byte count. A null rgce writes nothing, which leaves an
		/// enclosing ObjFmla with length 0.
		/// </summary>
		public static void Save( this ObjectParsedFormula fmla, WorkbookSaveManagerExcel2003 saveManager )
		{
			if ( fmla.rgce == null)
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (ushort)0 );

			stream.Write( fmla.unused );

			long rgceStartPosition = stream.Position;

			Save( fmla.rgce, saveManager );

			// Get the current stream position
			long endPosition = stream.Position;
			ushort cce = (ushort)(endPosition - rgceStartPosition);

			// Overwrite the serialized size with the actual serialized size
			stream.Position = rgceStartPosition - 2 - 4;
			stream.Write( cce );
			stream.Position = endPosition;
		}

		/// <summary>
		/// Reads a 16-bit byte length and, if it is nonzero, the parsed formula plus embed info
		/// when the formula starts with a TblToken. Any bytes the length covers beyond what was
		/// parsed are skipped, which consumes the padding Save adds. For example, length 12 with 9
		/// bytes parsed skips 3.
		/// </summary>
		public static ObjFmla LoadObjFmla(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			ObjFmla objFmla = new ObjFmla();

			ushort fmlaLength = stream.ReadUInt16();

			long objectFormulaStartPosition = stream.Position;

			if (fmlaLength > 0)
			{
				objFmla.fmla = LoadObjectParsedFormula(loadManager);

				Formula posFormula = objFmla.GetFormula();

				if ( posFormula != null && 
					posFormula.PostfixTokenList.Length >= 1 &&
					posFormula.PostfixTokenList[0] is Excel.FormulaUtilities.Tokens.TblToken )
				{
					objFmla.embedInfo = LoadPictFmlaEmbedInfo( loadManager );
				}
			}

			int unrecogBytes = fmlaLength - (int)(stream.Position - objectFormulaStartPosition);

			stream.ReadBytes( unrecogBytes );

			return objFmla;
		}

		/// <summary>
		/// Writes a length placeholder, the parsed formula, the embed info when the first token is
		/// a TblToken, and zero padding to a multiple of 4, then patches the length with the padded
		/// size. If an embed is needed but embedInfo is null, nothing at all is written. If the
		/// parsed formula is null, only a zero length is written, which the reader treats as no
		/// formula.
		/// </summary>
		public static void Save( this ObjFmla fmla, WorkbookSaveManagerExcel2003 saveManager )
		{
			Formula posFormula = fmla.GetFormula();

			bool needsEmbed = posFormula != null && 
				posFormula.PostfixTokenList.Length >= 1 &&
				posFormula.PostfixTokenList[0] is Excel.FormulaUtilities.Tokens.TblToken;

			if ( needsEmbed && fmla.embedInfo == null )
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (ushort)0 );

			if ( fmla.fmla == null)
				return;

			long fmlaStartPosition = stream.Position;

			Save(fmla.fmla, saveManager);

			if ( needsEmbed )
				Save( fmla.embedInfo, stream );

			long fmlaEndPosition = stream.Position;

			long fmlaSerializedSize = fmlaEndPosition - fmlaStartPosition;

			if ( fmlaSerializedSize % 4 != 0 )
			{
				// For example, 10 bytes written gives 2 padding bytes and a stored length of 12.
				int unrecognisedBytesLength = (int)(4 - fmlaSerializedSize % 4);
				stream.Write( new byte[unrecognisedBytesLength] );
				fmlaSerializedSize += unrecognisedBytesLength;
			}

			// Overwrite the serialized size with the actual serialized size
			stream.Position = fmlaStartPosition - 2;
			stream.Write( (ushort)fmlaSerializedSize );
			// After the write the stream sits just past the length word, so seeking forward by the
			// padded size returns to the end of the data.
			stream.Seek(fmlaSerializedSize, System.IO.SeekOrigin.Current);
		}

		/// <summary>
		/// The id depends on the owner's type: LinkFmlaTxbx for check boxes and option buttons,
		/// LinkFmlaClipboard for spinners, scroll bars, list boxes and combo boxes. Other types, or
		/// a null formula, write nothing. No size word follows the id, because the ObjFmla carries
		/// its own.
		/// </summary>
		public static void Save( this ObjLinkFmla link, WorkbookSaveManagerExcel2003 saveManager, Obj owner )
		{
			if ( link.fmla == null)
				return;

			ushort recordType;

			switch ( owner.Cmo.Ot )
			{
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:
					recordType = (ushort)OBJRecordType.LinkFmlaTxbx;
					break;

				case ObjectType.Spinner:
				case ObjectType.ScrollBar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:	// Comp box and drop-down (xlDropDown)
					recordType = (ushort)OBJRecordType.LinkFmlaClipboard;
					break;

				default:
					return;
			}

			saveManager.CurrentRecordStream.Write( recordType );

			Save( link.fmla, saveManager );
		}

		/// <summary>
		/// Mirrors Save by picking the expected id from the owner's type. A mismatched id rewinds
		/// and returns null, and types without a link formula return null without reading.
		/// </summary>
		public static ObjLinkFmla TryLoadObjLinkFmla(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
		{
			switch ( owner.Cmo.Ot )
			{
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:
					if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.LinkFmlaTxbx, false ) )
						return null;
					break;

				case ObjectType.Spinner:
				case ObjectType.ScrollBar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					if ( !ObjUtilities.ReadAndVerifyFt( loadManager, OBJRecordType.LinkFmlaClipboard, false ) )
						return null;
					break;

				default:
					return null;
			}

			ObjLinkFmla ftObjLinkFmla = new ObjLinkFmla();

			ftObjLinkFmla.fmla = LoadObjFmla( loadManager );

			return ftObjLinkFmla;
		}

		/// <summary>
		/// Reads a 32-bit key length, that many key bytes, and then two ObjFmla formulas. The
		/// length is checked against the bytes left in the record stream before reading, and a
		/// larger length throws InvalidDataException.
		/// </summary>
		public static PictFmlaKey LoadPictFmlaKey(WorkbookLoadManagerExcel2003 loadManager)
		{
			PictFmlaKey key = new PictFmlaKey();

			uint keyLength = loadManager.CurrentRecordStream.ReadUInt32();

			if ( keyLength > loadManager.CurrentRecordStream.Length - loadManager.CurrentRecordStream.Position )
				throw new System.IO.InvalidDataException();

			key.keyBuf = loadManager.CurrentRecordStream.ReadBytes( (int)keyLength );

			key.fmlaLinkedCell = LoadObjFmla( loadManager );
			key.fmlaListFillRange = LoadObjFmla( loadManager );

			return key;
		}

		/// <summary>
		/// Writes nothing if either formula is null, since LoadPictFmlaKey always reads both after
		/// the key bytes.
		/// </summary>
		public static void Save( this PictFmlaKey key, WorkbookSaveManagerExcel2003 saveManager )
		{
			if ( key.fmlaLinkedCell == null)
				return;
			if ( key.fmlaListFillRange == null)
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.Write( (uint)key.keyBuf.Length );
			stream.Write( key.keyBuf );

			Save( key.fmlaLinkedCell, saveManager );
			Save( key.fmlaListFillRange, saveManager );
		}

		/// <summary>
		/// Reads exactly length bytes and passes them to the load manager's parser as a SimpleArg
		/// formula; currIndex starts at 0, so parsing begins at the first of those bytes.
		/// </summary>
		public static Rgce LoadRgce(WorkbookLoadManagerExcel2003 loadManager, ushort length)
		{
			Rgce rGce = new Rgce();

			int currIndex = 0;

			byte[] rgce = loadManager.CurrentRecordStream.ReadBytes(length);

			rGce.formula = loadManager.LoadFormula(FormulaType.SimpleArg, length, ref rgce, ref currIndex);

			return rGce;
		}

		/// <summary>
		/// Leaves token writing to the save manager; ObjectParsedFormula.Save measures how many
		/// bytes this produced.
		/// </summary>
		public static void Save(this Rgce rgce, WorkbookSaveManagerExcel2003 saveManager)
		{
			if (rgce.formula == null)
				return;

			saveManager.SaveFormula ( 
				rgce.formula, false, false, true );
		}


		/// <summary>
		/// Keeps only the low two bits of the style word, so 0x0006 gives 2. When the string took
		/// an odd number of bytes, one pad byte is skipped after it, so a 7-byte string uses 8.
		/// </summary>
		public static LbsDropData LoadLbsDropData(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			LbsDropData dropData = new LbsDropData();

			ushort wStyle = stream.ReadUInt16();

			dropData.wStyle = (byte)(wStyle & 3);

			dropData.cLine = stream.ReadUInt16();
			dropData.dxMin = stream.ReadUInt16();

			long savedPos = stream.Position;
			dropData.str = stream.ReadXLUnicodeString();

			long finalPos = stream.Position;

			long delta = (finalPos - savedPos);

			if(delta % 2 == 1)
				stream.ReadByte();

			return dropData;

		}

		/// <summary>
		/// Writes the same layout and pads an odd-length string with one zero byte. Style bits that
		/// LoadLbsDropData dropped are written as 0.
		/// </summary>
		public static void Save(this LbsDropData data, Biff8RecordStream stream)
		{
			ushort wStyle = 0;

			wStyle |= data.wStyle;

			stream.Write ( wStyle );

			stream.Write(data.cLine);
			stream.Write(data.dxMin);

			long savePos = stream.Position;

			stream.WriteXLUnicodeString( data.str);

			long finalPos = stream.Position;

			long delta = (finalPos - savePos);

			if(delta % 2 == 1)
				stream.WriteByte((byte)0);
		}

		/// <summary>
		/// Reads a table byte, which is discarded, a character count and an unused byte. The class
		/// name follows without its own count and is read only for a nonzero count, so strClass
		/// stays null when the count is 0.
		/// </summary>
		public static PictFmlaEmbedInfo LoadPictFmlaEmbedInfo( WorkbookLoadManagerExcel2003 loadManager )
		{
			PictFmlaEmbedInfo info = new PictFmlaEmbedInfo();
			byte clsidTbl = (byte)loadManager.CurrentRecordStream.ReadByte();
			byte cchClass = (byte)loadManager.CurrentRecordStream.ReadByte();
			byte unused = (byte)loadManager.CurrentRecordStream.ReadByte();
			if ( cchClass != 0 )
			{
				info.strClass = loadManager.CurrentRecordStream.ReadXLUnicodeStringNoCch( cchClass );
			}

			return info;
		}

		/// <summary>
		/// Writes the table byte as 0x03 and the unused byte as 0 regardless of what was read; the
		/// count is the string's Length cast to a byte.
		/// </summary>
		public static void Save( this PictFmlaEmbedInfo info, Biff8RecordStream stream )
		{
			byte cchClass = 0;
			if ( info.strClass != null )
			{
				cchClass = (byte)info.strClass.Length;
			}

			stream.WriteByte( (byte)0x03 );
			stream.WriteByte( cchClass );
			stream.WriteByte( (byte)0 );		// unused
			stream.WriteXLUnicodeStringNoCch( info.strClass );
		}
        #endregion Static Methods

        #endregion Methods
    }
}
