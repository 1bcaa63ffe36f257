/*
 * Keeps the FEAT11 record's layout and its load and save handling unchanged; only the reported
 * record type differs.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region FEAT12Record Class

	internal class FEAT12Record : FEAT11Record
	{
		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FEAT12; } }

		#endregion // Type

        #endregion // Properties
    }

    #endregion
}
