using System;
using System.Diagnostics;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A defined name. Its fixed header holds the lengths of the strings and formula that follow.
	/// </summary>
	internal class NAMERecord : Biff8RecordBase
	{
		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Byte[] buffer = new byte[0];
			int index = 0;

			ushort options = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );
			// Bit 0 is named visible here, while Save sets bit 0 from Hidden, so the two sides
			// read the same bit with opposite meanings.
			bool visible = ( options & 1 ) == 1;
			bool isFunction = ( options & 2 ) == 2;
			bool isVisualBasicObject = ( options & 4 ) == 4;
			bool isMacro = ( options & 8 ) == 8;
			bool isCompleteBuiltin = ( options & 0x20 ) == 0x20;
            bool isSimple = (options & 0x1000) == 0x1000;

            // We cannot import simple shared formulas because we don't have an NAMEEXT record, which has the other half of the
            // name.
            if (isSimple)
            {
                Debug.Assert(false, "Simple shared formulas found and ignored in NAME BIFF8 Record, they cannot be imported.");
                return;
            }

			// The keyboard-shortcut byte is skipped.
			loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref index );

			byte bytesInName = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref index );

			ushort formulaLength = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );

			// This ushort is skipped. The scope field that follows is a 1-based sheet index, where
			// 0 means the whole workbook.
			loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );
			ushort scopeReference = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );

			// Lengths of four optional trailing strings. They are read below only to advance past
			// them.
			byte length1 = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref index );
			byte length2 = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref index );
			byte length3 = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref index );
			byte length4 = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref index );

			// Strip off xlfn.  object model will handle adding it in on a save as necessary
			string name = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( (ushort) bytesInName, ref buffer, ref index ).UnformattedString;
			// The prefix is 6 characters long, which is why Substring(6) strips exactly "_xlfn.".
			if ( isFunction && name.StartsWith( "_xlfn." ) )
				name = name.Substring( 6 );

			// The formula must be read before the optional strings, because they follow it in the
			// body.
			SingleTargetFormula formula = (SingleTargetFormula) loadManager.LoadFormula( FormulaType.Named, formulaLength, ref buffer, ref index );

			if ( length1 > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( (ushort) length1, ref buffer, ref index );

			if ( length2 > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( (ushort) length2, ref buffer, ref index );

			if ( length3 > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( (ushort) length3, ref buffer, ref index );

			if ( length4 > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( (ushort) length4, ref buffer, ref index );

			object scope = loadManager.Workbook;

			// A nonzero scope selects worksheet scopeReference - 1; for example, a value of 1
			// selects the first worksheet.
			if ( scopeReference > 0 )
				scope = loadManager.Workbook.Worksheets[scopeReference - 1];

			// A built-in name is stored as a single character code, which is mapped to its display
			// name.
			if ( isCompleteBuiltin )
				name = NamedReferenceBase.NameFromBuiltInName( (BuiltInName) name[0] );

			NamedReference reference = new NamedReference( loadManager.Workbook.NamedReferences, scope, visible );
			reference.SetNameInternal( name, false );

			// The name has to be added before FinalizeNamedReference runs, and it stays last in
			// the list so that a following NAMEEXT record attaches to it.
			loadManager.Workbook.CurrentWorkbookReference.AddNamedReference( reference );

			reference.IsFunction = isFunction;
			reference.IsMacroName = isMacro;

			loadManager.FinalizeNamedReference( reference, formula, visible );
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			NamedReferenceBase namedReference = saveManager.ContextStack.Get<NamedReferenceBase>();

			if ( namedReference == null )
				return;

			string name = namedReference.Name;


			// Built-in names are written as a single character code, which undoes the mapping in
			// Load.
			if ( namedReference.IsBuiltIn )
				name = ( (char) namedReference.BuiltInName ).ToString();

			ushort options = 0;

			if ( namedReference.Hidden )
				options |= 0x01;

			if ( namedReference.IsFunction )
			{
				// The prefix counts toward the name length written below.
				name = "_xlfn." + name;
				options |= 0x02;
			}

			if ( namedReference.IsMacroName )
				options |= 0x08;

			if ( namedReference.IsBuiltIn )
				options |= 0x20;

            Debug.Assert(namedReference.IsSimple == false, "Simple shared formulas will be ignored in Excel BIFF8 NAME record.");

			saveManager.CurrentRecordStream.Write( options );
			saveManager.CurrentRecordStream.Write((byte) 0);
			// The name length is written as a byte, so it wraps when the name is longer than 255
			// characters.
			saveManager.CurrentRecordStream.Write((byte) name.Length);
			// The formula-length field is written as 0 here and overwritten at offset 4 once the
			// formula has been saved.
			saveManager.CurrentRecordStream.Write((ushort) 0);
			saveManager.CurrentRecordStream.Write((ushort) 0);

			if ( namedReference.Scope is Workbook )
				saveManager.CurrentRecordStream.Write( (ushort) 0 );
			else
			{
				// We need to use the sheet's index in the saved Sheets collection,
				// otherwise Excel will think this is a global name.
				int index = saveManager.Sheets.IndexOf( (Sheet)(Worksheet)namedReference.Scope );
				// The scope is 1-based, and 0 means workbook scope. If the sheet is not in Sheets,
				// IndexOf returns -1, which writes 0 and makes the name global.
				saveManager.CurrentRecordStream.Write( (ushort)( index + 1 ) );
			}

			// All four optional string lengths are 0, so none of those strings are written.
			saveManager.CurrentRecordStream.Write((byte) 0);
			saveManager.CurrentRecordStream.Write((byte) 0);
			saveManager.CurrentRecordStream.Write((byte) 0);
			saveManager.CurrentRecordStream.Write((byte) 0);

			saveManager.CurrentRecordStream.Write( name );
			int formulaLength = 0;

			if ( namedReference.FormulaInternal != null )
				formulaLength = saveManager.SaveFormula( namedReference.FormulaInternal, false, false, true );

			// set the length now, excel saves formula before length, but it's not necessary for us
			saveManager.CurrentRecordStream.Position = 4;
			saveManager.CurrentRecordStream.Write( (ushort) formulaLength );

			// protect against cases where the formula was rewritten with something that
			// was of a different length. Above we track that formula length so we make
			// sure we continue writing out the stream from the end of the last record
			// written in SaveFormula
			saveManager.CurrentRecordStream.Position = saveManager.CurrentRecordStream.Length;
		}
		#endregion // Methods

		#region Type

		public override BIFF8RecordType Type 
		{
			get 
			{
				return BIFF8RecordType.NAME;
			}
		}
		#endregion // Type
	}
}
