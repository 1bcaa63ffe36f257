using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Saves a workbook in the BIFF8 (.xls) format: the workbook globals, then one substream per sheet.
	/// </summary>
	/// <remarks>
	/// The records are written by the record classes; this class keeps the state they share while
	/// saving: the record stream being written, the context stack and the formats.
	/// </remarks>
	internal class WorkbookSaveManagerExcel2003 : WorkbookSaveManager
	{
		#region Nested Types

		/// <summary>
		/// Where one of every eighth shared string was written, for the EXTSST record.
		/// </summary>
		internal class ExtSstItem
		{
			public long AbsolutePosition;
			public int OffsetInRecordBlock;
		}

		#endregion // Nested Types

		#region Member Variables

		private WorkbookSerializationDataExcel2003 _commonData;
		private readonly Dictionary<WorksheetCellFormatData, ushort> _cellFormatIndexes = new Dictionary<WorksheetCellFormatData, ushort>();
		private readonly Dictionary<WorkbookStyle, ushort> _styleFormatIndexes = new Dictionary<WorkbookStyle, ushort>();
		private readonly List<ExtSstItem> _extSstData = new List<ExtSstItem>();

		#endregion // Member Variables

		#region Constructor

		public WorkbookSaveManagerExcel2003(Workbook workbook, Stream workbookStream, WorkbookSaveOptions saveOptions)
			: base(workbook, Utilities.GetFileName(workbookStream), saveOptions)
		{
			this._commonData = new WorkbookSerializationDataExcel2003(workbookStream);
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The cell being saved.
		/// </summary>
		public CellContext CurrentCellContext { get; set; }

		/// <summary>
		/// The data of the cell being saved.
		/// </summary>
		public CellDataContext CurrentCellDataContext { get; set; }

		internal override CellContext CurrentCellContextInternal
		{
			get { return this.CurrentCellContext; }
		}

		internal override CellDataContext CurrentCellDataContextInternal
		{
			get { return this.CurrentCellDataContext; }
		}

		/// <summary>
		/// The record stream being written.
		/// </summary>
		public Biff8RecordStream CurrentRecordStream
		{
			get { return this._commonData.CurrentRecordStream; }
			private set { this._commonData.CurrentRecordStream = value; }
		}

		/// <summary>
		/// The objects the records being saved belong to, innermost last.
		/// </summary>
		public ContextStack ContextStack
		{
			get { return this._commonData.ContextStack; }
		}

		/// <summary>
		/// Where every eighth shared string was written.
		/// </summary>
		public List<ExtSstItem> ExtSstData
		{
			get { return this._extSstData; }
		}

		/// <summary>
		/// The cell formats, in the order of their XF records.
		/// </summary>
		public List<WorksheetCellFormatData> Formats
		{
			get { return this._commonData.Formats; }
		}

		/// <summary>
		/// The data of the XF records loaded from the file, written back unchanged when set.
		/// </summary>
		public byte[] XfRecordData
		{
			get { return this._commonData.XfRecordData; }
			set { this._commonData.XfRecordData = value; }
		}

		/// <summary>
		/// The stream the records are written to.
		/// </summary>
		public Stream WorkbookStream
		{
			get { return this._commonData.WorkbookStream; }
		}

		/// <summary>
		/// The transform that encrypts record data, set when the workbook is saved with a password.
		/// </summary>
		public InPlaceTransform WriteRecordTransform { get; set; }

		protected override bool OnlyAssignShapeIdsToCommentShapes
		{
			get { return false; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Saves <paramref name="workbook"/> to <paramref name="stream"/> in the .xls format.
		/// </summary>
		public static WorkItem SaveBIFF8File(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions)
		{
			// The compound file container, the record order of the globals and sheet substreams,
			// and the BOF, BOUNDSHEET, FONT, FORMAT, XF, STYLE and cell records it needs are not
			// written yet.
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_SaveFormat"));
		}

		public override ushort GetCellFormatIndex(WorksheetCellFormatData cellFormat)
		{
			ushort index;
			if (this._cellFormatIndexes.TryGetValue(cellFormat, out index))
				return index;

			return WorkbookSerializationDataExcel2003.DefaultCellFormatXfId;
		}

		public override ushort GetStyleFormatIndex(WorkbookStyle style)
		{
			ushort index;
			if (this._styleFormatIndexes.TryGetValue(style, out index))
				return index;

			return 0;
		}

		public override void InitializeCellFormats()
		{
			this._cellFormatIndexes.Clear();

			for (int i = 0; i < this.Formats.Count; i++)
			{
				WorksheetCellFormatData format = this.Formats[i];

				if (!this._cellFormatIndexes.ContainsKey(format))
					this._cellFormatIndexes.Add(format, (ushort)i);
			}
		}

		/// <summary>
		/// Called by a record stream when it is created: it becomes the current stream.
		/// </summary>
		public void OnRecordSaving(Biff8RecordStream stream)
		{
			if (this.CurrentRecordStream != null)
				this.CurrentRecordStream.AddSubStream(stream);

			this.CurrentRecordStream = stream;
		}

		/// <summary>
		/// Called by a record stream when it is disposed: the stream it was started in becomes current again.
		/// </summary>
		public void OnRecordSaved(Biff8RecordStream stream)
		{
			this.CurrentRecordStream = stream.ParentStream;
		}

		/// <summary>
		/// Writes a formula (its token array and extra data) to the current record and returns the
		/// position of its size field. Writing BIFF8 formulas is part of the .xls save, which this
		/// version does not implement (see <see cref="SaveBIFF8File"/>).
		/// </summary>
		public int SaveFormula(Formula formula, bool writeTokenArraySize, bool isExternalNameFormula, bool writeExtraData)
		{
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_SaveFormat"));
		}

		protected override WorkItem SaveCore()
		{
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_SaveFormat"));
		}

		#endregion // Methods
	}
}
