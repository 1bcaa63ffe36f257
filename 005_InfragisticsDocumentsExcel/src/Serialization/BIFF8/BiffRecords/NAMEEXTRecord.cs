/*
 * Reads and writes a record that carries a defined name's comment. Load reads a header and two
 * length-prefixed strings, then stores the second string as the comment of the most recently added
 * named reference in the current workbook reference. Save writes the same layout for the named
 * reference on the context stack.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class NAMEEXTRecord : Biff8RecordBase
	{
		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// The record type and the 16-bit field after it are read only to move past them.
			BIFF8RecordType recordType = (BIFF8RecordType) loadManager.CurrentRecordStream.ReadUInt16();
			loadManager.CurrentRecordStream.ReadUInt16();

            // These two 32-bit fields are read but not used.
            uint chartSheetID = loadManager.CurrentRecordStream.ReadUInt32();
            uint reserved = loadManager.CurrentRecordStream.ReadUInt32();
                        
            ushort externalSheetNameLength = loadManager.CurrentRecordStream.ReadUInt16();
            ushort displayNameLength = loadManager.CurrentRecordStream.ReadUInt16();

            // Both lengths come before both strings, so each string is read with its own earlier
            // count.
            string externalSheetName = loadManager.CurrentRecordStream.ReadFormattedString(externalSheetNameLength).UnformattedString;
            string displayName = loadManager.CurrentRecordStream.ReadFormattedString(displayNameLength).UnformattedString;

            IList<NamedReferenceBase> namedReferences = loadManager.Workbook.CurrentWorkbookReference.NamedReferences;
            // The comment is attached by position, so this record has to be loaded directly after
            // the name it belongs to.
            NamedReference lastNamedReference = (NamedReference)namedReferences[namedReferences.Count - 1];
            lastNamedReference.Comment = displayName;
        }

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			NamedReferenceBase namedReference = saveManager.ContextStack.Get<NamedReferenceBase>();

			if ( namedReference == null )
				return;

			saveManager.CurrentRecordStream.Write((ushort) this.Type);
			saveManager.CurrentRecordStream.Write((ushort) 0);
			// One 64-bit zero fills the two 32-bit fields that Load skips.
			saveManager.CurrentRecordStream.Write((ulong) 0);
			// Both lengths are written before both strings, matching the order Load reads them in.
			saveManager.CurrentRecordStream.Write((ushort) namedReference.Name.Length);
			saveManager.CurrentRecordStream.Write((ushort) namedReference.Comment.Length);
			saveManager.CurrentRecordStream.Write(namedReference.Name);
			saveManager.CurrentRecordStream.Write(namedReference.Comment);
		}
		#endregion // Methods

		#region Type

		public override BIFF8RecordType Type 
		{
			get 
			{
				return BIFF8RecordType.NAMEEXT;
			}
		}
		#endregion // Type
	}
}
