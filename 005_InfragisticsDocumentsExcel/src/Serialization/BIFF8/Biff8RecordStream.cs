using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// Reads or writes one BIFF8 record, with its CONTINUE records, over the workbook stream.
	/// </summary>
	internal partial class Biff8RecordStream : BiffRecordStream
	{
		#region Member Variables

		private readonly WorkbookLoadManagerExcel2003 _loadManager;
		private readonly WorkbookSaveManagerExcel2003 _saveManager;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Reads the record at the current position of the workbook stream and makes it the load
		/// manager's current record stream.
		/// </summary>
		public Biff8RecordStream(WorkbookLoadManagerExcel2003 loadManager)
			: base(loadManager.WorkbookStream, (ushort)BIFF8RecordType.CONTINUE)
		{
			this._loadManager = loadManager;
			loadManager.OnRecordLoading(this);
		}

		/// <summary>
		/// Starts a record of type <paramref name="recordType"/> at the current position of the
		/// workbook stream and makes it the save manager's current record stream.
		/// </summary>
		public Biff8RecordStream(WorkbookSaveManagerExcel2003 saveManager, BIFF8RecordType recordType)
			: base(saveManager.WorkbookStream, (ushort)recordType, (ushort)BIFF8RecordType.CONTINUE)
		{
			this._saveManager = saveManager;
			saveManager.OnRecordSaving(this);
		}

		#endregion // Constructors

		#region Base Class Overrides

		protected override InPlaceTransform RecordTransform
		{
			get
			{
				if (this._loadManager != null)
					return this._loadManager.ReadRecordTransform;

				return this._saveManager.WriteRecordTransform;
			}
		}

		public override WorkbookSaveManager SaveManager
		{
			get { return this._saveManager; }
		}

		protected override void OnDisposed()
		{
			if (this._loadManager != null)
			{
				// The workbook stream continues after this record.
				this._loadManager.WorkbookStream.Position = this.EndUnderlyingStreamPosition;
				this._loadManager.OnRecordLoaded(this);
			}
			else
			{
				this._saveManager.OnRecordSaved(this);
			}
		}

		public override void WriteFullColorExt(WorkbookColorInfo colorInfo, ColorableItem item)
		{
			XColorType colorType;
			short tintShade = 0;
			uint value = 0;

			Workbook workbook = this._saveManager == null ? null : this._saveManager.Workbook;

			if (colorInfo == null || colorInfo.IsAutomatic)
			{
				colorType = XColorType.Auto;
			}
			else if (colorInfo.ThemeColorType.HasValue)
			{
				colorType = XColorType.Themed;
				value = (uint)colorInfo.ThemeColorType.Value;
			}
			else
			{
				colorType = XColorType.RGB;
				System.Drawing.Color color = colorInfo.GetResolvedColor(workbook);

				// Stored as red, green, blue and alpha bytes.
				value = (uint)(color.R | (color.G << 8) | (color.B << 16) | (color.A << 24));
			}

			if (colorInfo != null && colorInfo.Tint.HasValue)
				tintShade = (short)Math.Round(colorInfo.Tint.Value * short.MaxValue);

			this.Write((ushort)colorType);
			this.Write(tintShade);
			this.Write(value);
			this.Write((ulong)0);
		}

		public override void WriteXFExtGradient(CellFillGradient gradientFill)
		{
			throw new NotSupportedException();
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>
		/// The type of the record.
		/// </summary>
		public BIFF8RecordType RecordType
		{
			get { return (BIFF8RecordType)this.RecordTypeValue; }
		}

		/// <summary>
		/// The stream of the record this one was started inside of, or null.
		/// </summary>
		public new Biff8RecordStream ParentStream
		{
			get { return (Biff8RecordStream)base.ParentStream; }
		}

		#endregion // Properties
	}
}
