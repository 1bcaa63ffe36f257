using System;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A rule of the conditional formats of the CONDFMT record before it ([MS-XLS] 2.4.42 CF): a
	/// cell value rule with its operator or a formula rule, the sizes of its two formulas, its
	/// format (a DXFN) and the formulas.
	/// </summary>
	internal class CFRecord : Biff8RecordBase
	{
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.CF; }
		}

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			WorksheetCFInfo info = worksheet == null ? null : loadManager.GetCFInfo(worksheet);
			if (info == null || info.CurrentCondFmt == null)
				return;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			CfWrapper cf = new CfWrapper();
			cf.Type = (CfType)stream.ReadByte();
			cf.Operator = (CfOperator)stream.ReadByte();
			ushort formula1Size = stream.ReadUInt16();
			ushort formula2Size = stream.ReadUInt16();
			cf.Dxf = stream.ReadDXFN();

			byte[] buffer = new byte[0];
			int index = 0;
			cf.Formula1 = loadManager.LoadFormula(FormulaType.ConditionalFormatFormula, formula1Size, ref buffer, ref index);
			cf.Formula2 = loadManager.LoadFormula(FormulaType.ConditionalFormatFormula, formula2Size, ref buffer, ref index);
			info.CurrentCondFmt.Cfs.Add(cf);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			ConditionalFormatBase condition = saveManager.ContextStack.Get<ConditionalFormatBase>();
			OperatorConditionalFormat operatorCondition = condition as OperatorConditionalFormat;
			FormulaConditionalFormat formulaCondition = condition as FormulaConditionalFormat;
			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			stream.WriteByte((byte)condition.ToCfType());
			stream.WriteByte((byte)(operatorCondition == null ? CfOperator.Zero : operatorCondition.Operator.ToCfOperator()));
			long sizesPosition = stream.Position;
			stream.Write((uint)0);
			stream.WriteDXFN(condition.CellFormatData);

			// The relative references of the formulas are offsets from the top left cell of the
			// rule's first range; their sizes are written once they are.
			WorksheetRegion topLeft = condition.Regions[0];
			Formula formula1 = operatorCondition != null ? operatorCondition.Operand1Internal : formulaCondition.FormulaInternal;
			Formula formula2 = operatorCondition != null ? operatorCondition.Operand2Internal : null;
			int formula1Size = formula1 == null ? 0 : saveManager.SaveFormula(formula1.ToSharedFormula(topLeft.FirstRow, (short)topLeft.FirstColumn, WorkbookFormat.Excel97To2003), false, false, false);
			int formula2Size = formula2 == null ? 0 : saveManager.SaveFormula(formula2.ToSharedFormula(topLeft.FirstRow, (short)topLeft.FirstColumn, WorkbookFormat.Excel97To2003), false, false, false);
			long end = stream.Position;
			stream.Position = sizesPosition;
			stream.Write((ushort)formula1Size);
			stream.Write((ushort)formula2Size);
			stream.Position = end;
		}
	}
}
