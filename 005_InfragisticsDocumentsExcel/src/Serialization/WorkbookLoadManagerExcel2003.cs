/*
 * Loads a BIFF8 (.xls) workbook from a structured-storage file into a Workbook object. The static
 * LoadBIFF8File entry point opens the storage, finds the workbook stream and creates a load
 * manager, whose LoadAllRecords walks the stream record by record, hands each record to its record
 * class and chains any asynchronous record loads as work items. Each record's Load receives the
 * manager and can use its formula parsing, which runs thread-static token visitors over the token
 * array and then over the data stored after it, and its lists of deferred font, XF, style and DXF
 * records, which VerifyFormatsLoaded processes in a fixed order. Name tokens are resolved once all
 * named references are loaded. Shapes and conditional formats are fixed up after the last record.
 */
using System;
using Infragistics.Documents.Core;
using System.Collections.Generic;
using Core = Infragistics.Documents.Core;
using Excel = Infragistics.Documents.Excel;
using BiffRecords = Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using FormulaUtilities = Infragistics.Documents.Excel.FormulaUtilities;
using StructuredStorage = Infragistics.Documents.Core.StructuredStorage;
using System.Drawing;
using System.IO;
using System.Text;
using CalcEngine = Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Holds the mutable state of one load: the nesting of record streams, deferred format records,
	/// the current row block, pending name resolution and the external-reference context.
	/// LoadBIFF8File creates one instance per file and disposes it when loading ends.
	/// </summary>
	internal class WorkbookLoadManagerExcel2003 : WorkbookLoadManager
	{
		#region Nested Classes

		#region LoadAdditionalDataTokenVisitor Class

		/// <summary>
		/// Second pass over a parsed formula that reads the data stored after the token array: the
		/// constants of array tokens and the cell ranges of mem-area operators. It reads
		/// sequentially from a single cursor, so the order in which tokens are visited decides
		/// which bytes each token gets.
		/// </summary>
		private class LoadAdditionalDataTokenVisitor : FormulaUtilities.Tokens.FormulaTokenVisitor
		{
			#region Private Members
			/// <summary>
			/// One reusable instance per thread. Initialize overwrites its state for each formula,
			/// so a formula's pass must finish before another pass on the same thread starts.
			/// </summary>
			[ThreadStatic()]
			private static LoadAdditionalDataTokenVisitor _instance;
			/// <summary>
			/// The buffer and cursor are public fields so that the Read*FromBuffer calls can take
			/// them by ref and advance DataIndex as they read.
			/// </summary>
			public byte[] Data;
			public int DataIndex;
			private WorkbookLoadManagerExcel2003 _loadManager;
			#endregion //Private Members

			#region Constructor

			private LoadAdditionalDataTokenVisitor()
			{
			}

			#endregion //Constructor

			#region Base Class Overrides 
	
			/// <summary>
			/// Drops the buffer and manager references, so the thread-static instance does not keep
			/// them alive between formulas.
			/// </summary>
			public override void Reset()
			{
				this.Data = null;
				this.DataIndex = 0;
				this._loadManager = null;

				base.Reset();
			}

			public override void VisitArrayToken(FormulaUtilities.Tokens.ArrayToken token)
			{
				// Reads through the manager's current record stream, so this must run while the
				// formula's record is still current.
				BiffRecordStream stream = this._loadManager.CurrentRecordStream;

				// The stored counts are one less than the real size: a byte of columns, then a
				// word of rows. The token's values are indexed [column][row], so numberOfRows here
				// counts its outer (column) arrays and numberOfColumns the entries of each.
				int numberOfRows = stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex) + 1;
				int numberOfColumns = stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex) + 1;
				token.Values = new FormulaUtilities.Constants.Constant[numberOfRows][];

				for (int i = 0; i < numberOfRows; i++)
				{
					token.Values[i] = new FormulaUtilities.Constants.Constant[numberOfColumns];
				}

				// The constants are stored row by row of the array, so the outer loop runs over
				// the entries of each column array and the inner one across the column arrays.
				for (int col = 0; col < numberOfColumns; col++)
				{
					for (int row = 0; row < numberOfRows; row++)
					{
						// Example: stored counts 1 and 2 give 2 outer arrays of 3 entries each,
						// and the six constants fill [0][0], [1][0], [0][1], [1][1], [0][2] and
						// [1][2] in that order.
						FormulaUtilities.Constants.Constant constant = FormulaUtilities.Constants.Constant.GetNextConstant(stream, ref this.Data, ref this.DataIndex);
						constant.Load(stream, ref this.Data, ref this.DataIndex);
						token.Values[row][col] = constant;
					}
				}
			}

			public override void VisitMemAreaOperator(FormulaUtilities.Tokens.MemAreaOperator token)
			{
				BiffRecordStream stream = this._loadManager.CurrentRecordStream;

				// A count of zero leaves an empty range array and reads nothing more.
				ushort numberOfCellRanges = stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				token.Ranges = new FormulaUtilities.CellAddressRange[numberOfCellRanges];

				for (int i = 0; i < numberOfCellRanges; i++)
				{
					token.Ranges[i] = stream.ReadFormulaCellAddressRangeFromBuffer(ref this.Data, ref this.DataIndex);
				}
			}



			#endregion //Base Class Overrides

			#region Static Methods 
	
			/// <summary>
			/// Creates the thread's instance on first use, then points it at the formula context,
			/// the manager and the start of the extra data.
			/// </summary>
			public static LoadAdditionalDataTokenVisitor Initialize(FormulaUtilities.FormulaContext context, WorkbookLoadManagerExcel2003 loadManager, byte[] data, int dataIndex)
			{
				if (_instance == null)
					_instance = new LoadAdditionalDataTokenVisitor();

				_instance.Context = context;
				_instance.Data = data;
				_instance.DataIndex = dataIndex;
				_instance._loadManager = loadManager;

				return _instance;
			}

			#endregion //Static Methods
		}

		#endregion //LoadAdditionalDataTokenVisitor Class
				
		#region LoadTokenVisitor Class

		/// <summary>
		/// First pass over a formula. After the token id has been read, each visit fills in the
		/// token's fixed-size operands from the buffer and moves DataIndex past them. Tokens whose
		/// operand bytes are not kept in the model still read them, so the cursor stays aligned for
		/// the next token id.
		/// </summary>
		private class LoadTokenVisitor : FormulaUtilities.Tokens.FormulaTokenVisitor
		{

			#region Private Members
			[ThreadStatic()]
			private static LoadTokenVisitor _instance;
			public byte[] Data;
			public int DataIndex;

			private WorkbookLoadManagerExcel2003 _loadManager;
			/// <summary>
			/// Taken from the manager's current record stream at Initialize. Every operand read
			/// goes through it.
			/// </summary>
			private BiffRecordStream _stream;

			/// <summary>
			/// Set for external named reference formulas. It switches Load3DData to reading sheet
			/// indexes of the last external workbook and turns off the local-sheet fix-up in
			/// VisitNameXToken.
			/// </summary>
			private bool _isForExternalNamedReference;

			#endregion //Private Members

			#region Constructor

			private LoadTokenVisitor()
			{
			}

			#endregion //Constructor	
		
			#region Base Class Overrides

			/// <summary>
			/// Any token type that is not overridden here is treated as having no operand bytes.
			/// </summary>
			public override void DefaultVisit(FormulaUtilities.Tokens.FormulaToken token)
			{
				//do nothing
			}


			public override void Reset()
			{
				this.Data = null;
				this.DataIndex = 0;
                this._isForExternalNamedReference = false;
                this._loadManager = null;
				this._stream = null;
				base.Reset();
			}

			/// <summary>
			/// The worksheet reference is read before the range because the sheet index comes first
			/// in the bytes.
			/// </summary>
			public override void VisitArea3DToken(FormulaUtilities.Tokens.Area3DToken token)
			{
				token.WorksheetReference = this.Load3DData();

				// call the visit ref token to pull out the other cell address
				this.VisitAreaToken(token);
			}

			/// <summary>
			/// The 8 operand bytes are skipped without being kept.
			/// </summary>
			public override void VisitAreaErrToken(FormulaUtilities.Tokens.AreaErrToken token)
			{
				this._stream.ReadBytesFromBuffer(8, ref this.Data, ref this.DataIndex);
			}

			public override void VisitAreaToken(FormulaUtilities.Tokens.AreaToken token)
			{
				token.CellAddressRange = this._stream.ReadFormulaCellAddressRangeFromBuffer(ref this.Data, ref this.DataIndex);
			}

			/// <summary>
			/// Only 7 bytes sit in the token array. The array's values come after the array and are
			/// read by LoadAdditionalDataTokenVisitor.
			/// </summary>
			public override void VisitArrayToken(FormulaUtilities.Tokens.ArrayToken token)
			{
				this._stream.ReadBytesFromBuffer(7, ref this.Data, ref this.DataIndex);
			}

			public override void VisitAttrChooseToken(FormulaUtilities.Tokens.AttrChooseToken token)
			{
				// Reads the case count, then that many jump offsets, then one more offset, and
				// discards all of them. With 3 cases this consumes 2 + 6 + 2 = 10 bytes.
				ushort numCases = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				for (int i = 0; i < numCases; i++)
				{
					this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				}
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitAttrIfToken(FormulaUtilities.Tokens.AttrIfToken token)
			{
				// The single jump word is discarded, as it is for the skip, sum and volatile
				// attribute tokens.
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitAttrSkipToken(FormulaUtilities.Tokens.AttrSkipToken token)
			{
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitAttrSpaceToken(FormulaUtilities.Tokens.AttrSpaceToken token)
			{
				token.WhitespaceType = (FormulaUtilities.WhitespaceType)this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
				token.NumberOfWhitespaceChars = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitAttrSumToken(FormulaUtilities.Tokens.AttrSumToken token)
			{
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitAttrVolatileToken(FormulaUtilities.Tokens.AttrVolatileToken token)
			{
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitBinaryOperatorToken(FormulaUtilities.Tokens.BinaryOperatorToken token)
			{
				//do nothing
			}

			public override void VisitBoolToken(FormulaUtilities.Tokens.BoolToken token)
			{
				// Any nonzero byte counts as true.
				byte byteVal = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
				token.Value = (byteVal != 0);
			}

			public override void VisitErrToken(FormulaUtilities.Tokens.ErrToken token)
			{
				byte errorValue = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
				token.Value = ErrorValue.FromValue(errorValue);
			}

			public override void VisitExpToken(FormulaUtilities.Tokens.ExpToken token)
			{
				// The first word is taken as the column and the second, read as signed, as the
				// row.
				int column = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				short row = this._stream.ReadInt16FromBuffer(ref this.Data, ref this.DataIndex);

				token.CellAddress = new FormulaUtilities.CellAddress(column, false, row, false);
			}

			public override void VisitFunctionOperator(FormulaUtilities.Tokens.FunctionOperator token)
			{
				// Fixed-arity functions store no argument count, so the function's minimum
				// parameter count is used.
				token.Function = FormulaUtilities.Function.GetFunction(this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex));
				token.ArgumentCount = token.Function.MinParams;
			}

			public override void VisitFunctionVOperator(FormulaUtilities.Tokens.FunctionVOperator token)
			{
				// The high bit of the count byte and the high bit of the function word are cleared
				// before use. For example, a count byte of 0x83 gives 3 arguments.
				byte numArgs = this._stream.ReadByteFromBuffer(ref this.Data, ref this.DataIndex);
				numArgs &= 0x7F;			// mask (0x80) off
				ushort functionIdx = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				functionIdx &= 0x7FFF;	// mask(0x8000) off
				token.ArgumentCount = numArgs;
				token.Function = FormulaUtilities.Function.GetFunction(functionIdx);

				// For add-in functions the argument count kept is one less than the stored count.
				if (token.Function.IsAddIn)
					--token.ArgumentCount;
			}

			public override void VisitIntToken(FormulaUtilities.Tokens.IntToken token)
			{
				// The value is stored unsigned in 16 bits, so it ranges from 0 to 65535.
				token.Value = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitMemAreaOperator(FormulaUtilities.Tokens.MemAreaOperator token)
			{
				// The first 4 bytes are skipped, and the word after them is stored as
				// SizeOfRefSubExpression.
				this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
				token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitMemErrOperator(FormulaUtilities.Tokens.MemErrOperator token)
			{
				this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
				token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitMemFuncOperator(FormulaUtilities.Tokens.MemFuncOperator token)
			{
				// Unlike the other mem operators, this one has no 4-byte prefix before its size
				// word.
				token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitMemNoMemOperator(FormulaUtilities.Tokens.MemNoMemOperator token)
			{
				this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
				token.SizeOfRefSubExpression = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitMissArgToken(FormulaUtilities.Tokens.MissArgToken token)
			{
                //do nothing
			}

			public override void VisitNameToken(FormulaUtilities.Tokens.NameToken token)
			{
				// Name indexes are one-based in the file, so a stored 3 selects
				// NamedReferences[2]. The second word is reserved and skipped.
				ushort nameTableIdx = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex); //reserved
				this.ResolveNamedReference(token, nameTableIdx - 1);
			}

			public override void VisitNameXToken(FormulaUtilities.Tokens.NameXToken token)
			{
				const int IndexIndicatingLocalSheet = -2;

			    // The worksheet reference must be set before ResolveNamedReference, because
			    // ResolveNamedReferenceVisitor looks the name up in that reference's workbook.
			    token.WorksheetReference = this.Load3DData();
				ushort nameTableIdx = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex); //reserved
				this.ResolveNamedReference(token, nameTableIdx - 1);

                // Applies to a formula in the current workbook whose sheet index is the
                // local-sheet marker -2 and whose name is scoped to a worksheet. The token is
                // re-pointed to the first internal worksheet reference that has a non-negative
                // sheet index and the same scope. When NamedReference is still null, this step is
                // skipped.
                if (this._isForExternalNamedReference == false && token.WorksheetReference.FirstWorksheetIndex == IndexIndicatingLocalSheet && token.NamedReference != null && token.NamedReference.ScopeInternal is Worksheet)
                {
                    foreach (var reference in this._loadManager.WorksheetReferences)
                    {
                        if (!reference.IsExternal && reference.FirstWorksheetIndex >= 0 && reference.NamedReferenceScope == token.NamedReference.ScopeInternal)
                        {
                            token.WorksheetReference = reference;
                            return;
                        }
                    }
                }
			}

			public override void VisitNumberToken(FormulaUtilities.Tokens.NumberToken token)
			{
				token.Value = this._stream.ReadDoubleFromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitParenToken(FormulaUtilities.Tokens.ParenToken token)
			{
				//do nothing
			}

			public override void VisitRef3DToken(FormulaUtilities.Tokens.Ref3DToken token)
			{
				token.WorksheetReference = this.Load3DData();

				// call the visit ref token to pull out the other cell address
				this.VisitRefToken(token);
			}

			public override void VisitRefErrToken(FormulaUtilities.Tokens.RefErrToken token)
			{
				this._stream.ReadUInt32FromBuffer(ref this.Data, ref this.DataIndex);
			}

			public override void VisitRefToken(FormulaUtilities.Tokens.RefToken token)
			{
				token.CellAddress = this._stream.ReadFormulaCellAddressFromBuffer(ref this.Data, ref this.DataIndex);
			}

			/// <summary>
			/// The string has an 8-bit length prefix. Formatting runs are dropped and only the
			/// plain text is kept.
			/// </summary>
			public override void VisitStrToken(FormulaUtilities.Tokens.StrToken token)
			{
				token.Value = this._stream.ReadFormattedStringFromBuffer(LengthType.EightBit, ref this.Data, ref this.DataIndex).UnformattedString;
			}

			public override void VisitStructuredTableReference(FormulaUtilities.Tokens.StructuredTableReference token)
			{
				// do nothing since the columns within tables for *.xls files are not allowed
			}

			public override void VisitTblToken(FormulaUtilities.Tokens.TblToken token)
			{
				int column = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
				short row = this._stream.ReadInt16FromBuffer(ref this.Data, ref this.DataIndex);

				token.CellAddress = new FormulaUtilities.CellAddress(column, false, row, false);
			}

			public override void VisitUnaryOperatorToken(FormulaUtilities.Tokens.UnaryOperatorToken token)
			{
				//do nothing
			}

			#endregion //Base Class Overrides

			#region Static Methods 
	
			/// <summary>
			/// Creates the thread's instance on first use. Callers must call Reset when they are
			/// done, as LoadFormulaData does.
			/// </summary>
			public static LoadTokenVisitor Initialize(FormulaUtilities.FormulaContext context, WorkbookLoadManagerExcel2003 loadManager, bool isForExternalNamedReference, byte[] data, int dataIndex)
			{
				if (_instance == null)
					_instance = new LoadTokenVisitor();

				_instance.Context = context;
				_instance.Data = data;
				_instance.DataIndex = dataIndex;
				_instance._loadManager = loadManager;
				_instance._stream = loadManager.CurrentRecordStream;
                _instance._isForExternalNamedReference = isForExternalNamedReference;

				return _instance;
			}

			#endregion //Static Methods

			#region Other Methods

			/// <summary>
			/// Reads the 3-D prefix of a reference token. For external named reference formulas,
			/// two words give the first and last sheet of the most recently added workbook
			/// reference; the last sheet name is only looked up when it differs from the first, so
			/// a single-sheet reference passes null. Otherwise one word indexes the manager's
			/// worksheet reference table.
			/// </summary>
			protected WorksheetReference Load3DData()
			{
                if (this._isForExternalNamedReference)
                {
                    int firstExternalWorksheet = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                    int lastExternalWorksheet = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                    var workbookReferences = this._loadManager.WorkbookReferences;
                    var workbookReference = workbookReferences[workbookReferences.Count - 1];
                    string firstWorksheetName = workbookReference.GetWorksheetName(firstExternalWorksheet);
                    string lastWorksheetName = null;
                    if (firstExternalWorksheet != lastExternalWorksheet)
                        lastWorksheetName = workbookReference.GetWorksheetName(lastExternalWorksheet);
                    return workbookReference.GetWorksheetReference(firstWorksheetName, lastWorksheetName);
                }
                else
                {
                    int ixti = this._stream.ReadUInt16FromBuffer(ref this.Data, ref this.DataIndex);
                    return this._loadManager.GetWorksheetReference(ixti);
                }
			}

			public void ResolveNamedReference(FormulaUtilities.Tokens.NameToken nameToken, int indexToNameRecord)
			{
				// Before all names are loaded, the target name may not exist yet. The index is
				// therefore stored against the token, and ResolveCachedNamedRecordIndexes resolves
				// it later.
				if (this._loadManager._areAllNamedReferencesLoaded)
				{
					bool resolved = nameToken.Accept(this._loadManager._nameReferenceResolver, indexToNameRecord);
				}
				else
				{
					this._loadManager._indexToNameRecordByNameToken[nameToken] = indexToNameRecord;
				}
			}

			#endregion //Other Methods
		}

		#endregion //LoadTokenVisitor Class
		
		#region ResolveNamedReferenceVisitor Class

		/// <summary>
		/// Binds a name token to its named reference from a zero-based index. It returns false for
		/// any token that is not a name token.
		/// </summary>
		private class ResolveNamedReferenceVisitor : FormulaUtilities.Tokens.FormulaTokenVisitor<int, bool>
		{
			#region Private Members

			private readonly WorkbookLoadManagerExcel2003 _loadManager;

			#endregion //Private Members

			#region Constructor
			
			public ResolveNamedReferenceVisitor(WorkbookLoadManagerExcel2003 loadManager)
			{
				this._loadManager = loadManager;
			}

			#endregion //Constructor

			#region Base Class Overrides 
	
			public override bool DefaultVisit(FormulaUtilities.Tokens.FormulaToken token, int indexToNameRecord)
			{
				return false;
			}

			public override bool VisitNameToken(FormulaUtilities.Tokens.NameToken token, int indexToNameRecord)
			{
				token.NamedReference = this._loadManager.Workbook.CurrentWorkbookReference.NamedReferences[indexToNameRecord];
				return true;
			}

			public override bool VisitNameXToken(FormulaUtilities.Tokens.NameXToken token, int indexToNameRecord)
			{
				// NameX tokens look the name up in the workbook of their worksheet reference,
				// which may be an external workbook.
				token.NamedReference = token.WorksheetReference.WorkbookReference.NamedReferences[indexToNameRecord];
				return true;
			}

			#endregion //Base Class Overrides
		}

		#endregion //ResolveNamedReferenceVisitor Class

		#endregion //Nested Classes

		#region Private Members

		/// <summary>
		/// Stays false until OnAfterLoadGlobalSettings runs. While it is false, name tokens and
		/// named-reference formulas are queued rather than resolved.
		/// </summary>
		private bool _areAllNamedReferencesLoaded;

		/// <summary>
		/// The child coordinate space of each group shape, written by
		/// SetGroupShapeChildBoundsInEmus and read by GetGroupShapeChildBoundsInEmus.
		/// </summary>
		private readonly Dictionary<WorksheetShapeGroup, Rectangle> _childBoundsInEmusByGroupShape;

		private readonly Dictionary<int, List<WorksheetCellFormatData>> _childrenXfsByStyleId;

		private WorkbookSerializationDataExcel2003 _commonData;

		// The external workbook with which the newly read external references will be associated with. 
		private WorkbookReferenceBase _currentExternalWorkbookReference;

		// The worksheet with which the newly read external name or cell/range references will be associated with.
		private WorksheetReference _currentExternalWorksheetReference;

		private WorksheetRow _currentRowForLoadingCellValues;
		private List<BiffRecords.DXFRecordInfo> _deferredDXFRecords;
		/// <summary>
		/// Stream positions of the ExtSST record and of the SST record below. VerifyFormatsLoaded
		/// loads them after the format records and then clears them.
		/// </summary>
		private long? _deferredExtSstRecordPosition;
		private List<BiffRecords.FONTRecordInfo> _deferredFONTRecords;
		private long? _deferredSstRecordPosition;
		private List<BiffRecords.STYLEEXTRecordInfo> _deferredSTYLEEXTRecords;
		private List<BiffRecords.STYLERecordInfo> _deferredSTYLERecords;
		private List<BiffRecords.XFEXTRecordInfo> _deferredXFEXTRecords;
		private List<BiffRecords.XFRecordInfo> _deferredXFRecords;
		/// <summary>
		/// The name-table index recorded for each name token read before all names were loaded. It
		/// is cleared once they are resolved.
		/// </summary>
		private readonly Dictionary<FormulaUtilities.Tokens.NameToken, int> _indexToNameRecordByNameToken;
		/// <summary>
		/// Re-entrancy guard for VerifyFormatsLoaded. It stays set until the method's asynchronous
		/// chain completes.
		/// </summary>
		private bool _isVerifyingFormatsLoaded;
		private List<WorksheetCellComment> _loadedComments;
		private List<WorkbookStyle> _loadedStyles;

		private readonly ResolveNamedReferenceVisitor _nameReferenceResolver;

		private readonly Core.Packaging.IPackageFactory _packageFactory;

		private List<Tuple<NamedReference, SingleTargetFormula, bool>> _pendingNamedReferencesToBeFinalized; // Item1 : the NamedReference that produced the SingleTargetFormula, Item2 : the SingleTargetFormula to be assigned to the NamedReference, Item3 : the NameRecord's <hidden> bit.

		private readonly Dictionary<WorksheetCellAddress, CalcEngine.ExcelCalcValue> _pendingSharedFormulaRoots; // key: pending shared formula address, value: value to cache (CellInternal.CachedFormula) after processing all the records.
		/// <summary>
		/// Window of up to 32 consecutive rows, starting at the first row loaded in the current row
		/// block. OnDBCellRecordLoaded clears it.
		/// </summary>
		private WorksheetRow[] _rowsInLoadingBlock;
		private readonly Dictionary<WorksheetCellAddress, Formula> _sharedFormulasInCurrentWorksheet;
		private readonly BinaryReader _workbookStreamReader;
		private readonly Dictionary<int, ushort> _worksheetIdsByIndex;
		/// <summary>
		/// Position of the first XF record in the stream, or -1 until one is seen. It is used to
		/// cache the raw XF bytes once the run of XF records ends.
		/// </summary>
		private long _xfRecordsStart;
		private BIFF8.WorkbookCFInfo _cfInfo;
		/// <summary>
		/// Counts calls to LoadAllRecords so that every 2000th continuation is scheduled as a
		/// rebound.
		/// </summary>
		private int _loadAllRecordCount;
		#endregion //Private Members

		#region Constructors
		
		/// <summary>
		/// Static initialization assigns LoadBIFF8File to Workbook._LoadBIFF8Func, so the
		/// assignment happens once per type load.
		/// </summary>
		static WorkbookLoadManagerExcel2003()
		{
			Excel.Workbook._LoadBIFF8Func = LoadBIFF8File;
		}

		public WorkbookLoadManagerExcel2003(Excel.Workbook workbook, Stream workbookStream, string filePath, WorkbookLoadOptions loadOptions)
			: base(workbook, filePath)
		{
			this._packageFactory = loadOptions.PackageFactoryResolved;
			this._loadOptions = loadOptions;

			this._childBoundsInEmusByGroupShape = new Dictionary<WorksheetShapeGroup, Rectangle>();
			this._childrenXfsByStyleId = new Dictionary<int, List<WorksheetCellFormatData>>();
			this._indexToNameRecordByNameToken = new Dictionary<FormulaUtilities.Tokens.NameToken, int>();
			this._nameReferenceResolver = new ResolveNamedReferenceVisitor(this);
			this._pendingSharedFormulaRoots = new Dictionary<WorksheetCellAddress, CalcEngine.ExcelCalcValue>();
			this._sharedFormulasInCurrentWorksheet = new Dictionary<WorksheetCellAddress, Formula>();
			this._worksheetIdsByIndex = new Dictionary<int, ushort>();

			// The shared serialization data wraps the workbook stream. The reader and the
			// WorkbookStream property both use that wrapped stream.
			this._commonData = new WorkbookSerializationDataExcel2003(workbookStream);
			this._workbookStreamReader = new BinaryReader(this._commonData.WorkbookStream);
		}

		#endregion //Constructors	
	
		#region Base Class Overrides

		/// <summary>
		/// Disposes, in this order, any record stream that is still current, the reader and the
		/// workbook stream.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.CurrentRecordStream != null)
				{
					this.CurrentRecordStream.Dispose();
					this.CurrentRecordStream = null;
				}

				if (this._workbookStreamReader != null)
				{
					this._workbookStreamReader.Close();
				}

				this.WorkbookStream.Dispose();
			}

			base.Dispose(disposing);
		}

		public override WorksheetCellFormatData GetLoadedDefaultCellFormat()
		{
			// The default cell format is XF index 15, so at least 16 formats must be loaded. With
			// fewer, the method returns null.
			const int FormatIndexOfDefaultCell = 15;

			if (this.Formats.Count <= FormatIndexOfDefaultCell)
				return null;

			return this.Formats[FormatIndexOfDefaultCell];
		}

		#endregion //Base Class Overrides

		#region Properties

		#region Public
		/// <summary>
		/// True when XF records are deferred but no XFEXT record has been seen, or STYLE records
		/// are deferred with no STYLEEXT record. It checks only that some ext records exist, not
		/// that each record has its own.
		/// </summary>
		public bool AreRecordsWaitingForAssociatedExtRecords
		{
			get
			{
				if (this._deferredXFRecords != null && this._deferredXFRecords.Count > 0)
				{
					if (this._deferredXFEXTRecords == null || this._deferredXFEXTRecords.Count == 0)
					{
						return true;
					}
				}

				if (this._deferredSTYLERecords != null && this._deferredSTYLERecords.Count > 0)
				{
					if (this._deferredSTYLEEXTRecords == null || this._deferredSTYLEEXTRecords.Count == 0)
					{
						return true;
					}
				}

				return false;
			}
		}

		#endregion Public

		#region Internal

		public Dictionary<int, List<WorksheetCellFormatData>> ChildrenXfsByStyleId { get { return this._childrenXfsByStyleId; } }

		public Core.ContextStack ContextStack { get { return this._commonData.ContextStack; } }

		public WorkbookReferenceBase CurrentExternalWorkbookReference { get { return this._currentExternalWorkbookReference; } }

		public WorksheetReference CurrentExternalWorksheetReference { get { return this._currentExternalWorksheetReference; } }

		public Excel.Serialization.BIFF8.Biff8RecordStream CurrentRecordStream
		{
			get { return this._commonData.CurrentRecordStream; }
			private set { this._commonData.CurrentRecordStream = value; }
		}

		public WorksheetTableStyle CurrentTableStyle { get; set; }

		/// <summary>
		/// Created on first access. VerifyFormatsLoaded sets each deferred field back to null after
		/// processing it, so a later access starts a new list.
		/// </summary>
		public List<BiffRecords.DXFRecordInfo> DeferredDXFRecords
		{
			get
			{
				if (this._deferredDXFRecords == null)
				{
					this._deferredDXFRecords = new List<BiffRecords.DXFRecordInfo>();
				}
				return this._deferredDXFRecords;
			}
		}

		public long? DeferredExtSstRecordPosition
		{
			get { return this._deferredExtSstRecordPosition; }
			set { this._deferredExtSstRecordPosition = value; }
		}

		public List<BiffRecords.FONTRecordInfo> DeferredFONTRecords
		{
			get
			{
				if (this._deferredFONTRecords == null)
				{
					this._deferredFONTRecords = new List<BiffRecords.FONTRecordInfo>();
				}
				return this._deferredFONTRecords;
			}
		}

		public long? DeferredSstRecordPosition
		{
			get { return this._deferredSstRecordPosition; }
			set { this._deferredSstRecordPosition = value; }
		}

		public List<BiffRecords.STYLEEXTRecordInfo> DeferredSTYLEEXTRecords
		{
			get
			{
				if (this._deferredSTYLEEXTRecords == null)
				{
					this._deferredSTYLEEXTRecords = new List<BiffRecords.STYLEEXTRecordInfo>();
				}
				return this._deferredSTYLEEXTRecords;
			}
		}

		public List<BiffRecords.STYLERecordInfo> DeferredSTYLERecords
		{
			get
			{
				if (this._deferredSTYLERecords == null)
				{
					this._deferredSTYLERecords = new List<BiffRecords.STYLERecordInfo>();
				}
				return this._deferredSTYLERecords;
			}
		}

		public List<BiffRecords.XFEXTRecordInfo> DeferredXFEXTRecords
		{
			get
			{
				if (this._deferredXFEXTRecords == null)
				{
					this._deferredXFEXTRecords = new List<BiffRecords.XFEXTRecordInfo>();
				}
				return this._deferredXFEXTRecords;
			}
		}

		public List<BiffRecords.XFRecordInfo> DeferredXFRecords
		{
			get
			{
				if (this._deferredXFRecords == null)
				{
					this._deferredXFRecords = new List<BiffRecords.XFRecordInfo>();
				}
				return this._deferredXFRecords;
			}
		}

		public List<WorksheetCellFormatData> Formats { get { return this._commonData.Formats; } }

		public bool IgnoreXfExtData { get; set; }

		public List<WorkbookSerializationDataExcel2003.ImageHolder> Images { get { return this._commonData.Images; } }

		public bool IsWriteProtected { get; set; }

		public List<WorksheetCellComment> LoadedComments
		{
			get
			{
				if (this._loadedComments == null)
				{
					this._loadedComments = new List<WorksheetCellComment>();
				}
				return this._loadedComments;
			}
		}

		public List<WorkbookStyle> LoadedStyles
		{
			get
			{
				if (this._loadedStyles == null)
				{
					this._loadedStyles = new List<WorkbookStyle>();
				}
				
				return this._loadedStyles;
			}
		}
		
		public int NextWorksheetIndex { get; set; }

		public Core.Packaging.IPackageFactory PackageFactory { get { return this._packageFactory; } }

		public Dictionary<WorksheetCellAddress, CalcEngine.ExcelCalcValue> PendingSharedFormulaRoots { get { return this._pendingSharedFormulaRoots; } }

		public Core.MsoCrypto.InPlaceTransform ReadRecordTransform { get; set; }

		public Dictionary<WorksheetCellAddress, Formula> SharedFormulasInCurrentWorksheet { get { return this._sharedFormulasInCurrentWorksheet; } }

		public Stream WorkbookStream { get { return this._commonData.WorkbookStream; } }

		public BinaryReader WorkbookStreamReader { get { return this._workbookStreamReader; } }

		public Dictionary<int, ushort> WorksheetIdsByIndex { get { return this._worksheetIdsByIndex; } }

		public byte[] XfRecordData
		{
			get { return this._commonData.XfRecordData; }
		}

		#endregion Internal

        #endregion //Properties	
	
		#region Methods

		#region Public/Internal

		/// <summary>
		/// Returns the workbook's open password as UTF-16 bytes. When none is set, it falls back to
		/// a fixed built-in string, also UTF-16 encoded.
		/// </summary>
		public byte[] GetOpenPasswordUnicode()
		{
            if (this.Workbook.HasOpenPassword)
                return this.Workbook.GetOpenPasswordUnicode();
		
			return Encoding.Unicode.GetBytes("VelvetSweatshop");
        }

		/// <summary>
		/// Before OnAfterLoadGlobalSettings, the triple is only queued. Afterwards, the formula's
		/// name tokens are resolved before the formula is set, and the reference is then added with
		/// its hidden flag. A null formula is accepted and skips resolution.
		/// </summary>
		public void FinalizeNamedReference(NamedReference reference, SingleTargetFormula formula, bool hidden)
		{
			if (this._areAllNamedReferencesLoaded)
			{
                if (formula != null)
				    this.ResolveCachedNamedRecordIndexes(formula);
				reference.SetFormulaInternal(formula, false);
				this.AddInternalNamedReference(reference, hidden);
				return;
			}

			if (this._pendingNamedReferencesToBeFinalized == null)
			{
				this._pendingNamedReferencesToBeFinalized = new List<Tuple<NamedReference, SingleTargetFormula, bool>>();
			}

			this._pendingNamedReferencesToBeFinalized.Add(Tuple.Create<NamedReference, SingleTargetFormula, bool>(reference, formula, hidden));
		}

		/// <summary>
		/// Resets the XF start marker before reading. Shape ids and conditional formats are
		/// processed only after the last record has loaded, because both span every sheet.
		/// </summary>
		protected override Core.WorkItem LoadCore()
		{
			this._xfRecordsStart = -1;
			return this.LoadAllRecords()
				.Then(() =>
				{
					this.ProcessLoadedShapeIds();
					this.ProcessLoadedConditionalFormats();
				});
		}

        /// <summary>
        /// The order matters. The flag is set first so that FinalizeNamedReference resolves at
        /// once. Then current-workbook name formulas are resolved, pending references are
        /// finalized, and external workbook name formulas follow. Only after that is the token
        /// index map cleared.
        /// </summary>
        public override void OnAfterLoadGlobalSettings()
        {
            base.OnAfterLoadGlobalSettings();

            this._areAllNamedReferencesLoaded = true;

            foreach (var namedRef in this.Workbook.CurrentWorkbookReference.NamedReferences)
            {
                if (namedRef.FormulaInternal != null)
                    this.ResolveCachedNamedRecordIndexes(namedRef.FormulaInternal);
            }

            if (this._pendingNamedReferencesToBeFinalized != null)
            {
                foreach (var tuple in this._pendingNamedReferencesToBeFinalized)
                {
                    this.FinalizeNamedReference(tuple.Item1, tuple.Item2, tuple.Item3);
                }

                this._pendingNamedReferencesToBeFinalized = null;
            }

            if (this.Workbook.ExternalWorkbooks != null)
            {
                foreach (var externalReference in this.Workbook.ExternalWorkbooks.Values)
                {
                    foreach (var namedRef in externalReference.NamedReferences)
                    {
                        if (namedRef.FormulaInternal != null)
                            this.ResolveCachedNamedRecordIndexes(namedRef.FormulaInternal);
                    }
                }
            }

            this._indexToNameRecordByNameToken.Clear();
        }

		/// <summary>
		/// Returns an empty Rectangle when no bounds were stored for the group.
		/// </summary>
		public Rectangle GetGroupShapeChildBoundsInEmus(WorksheetShapeGroup group)
		{
			Rectangle childBounds;
			this._childBoundsInEmusByGroupShape.TryGetValue(group, out childBounds);
			return childBounds;
		}

		/// <summary>
		/// -1 means the style is inherited, so the method returns null. Any other index outside the
		/// loaded styles also gives null.
		/// </summary>
		public WorkbookStyle GetLoadedStyle(int styleIndex)
		{
			const int InheritedStyle = -1;

			if (styleIndex == InheritedStyle)
				return null;

			if (0 <= styleIndex && styleIndex < this.LoadedStyles.Count)
				return this.LoadedStyles[styleIndex];

			return null;
		}

		/// <summary>
		/// Looks first at the last row returned, then at the current row block, then at the
		/// worksheet's row collection; only the last case updates the cached row. Example: with row
		/// 64 in slot 0, a request for row 70 returns slot 6 if that row was loaded there.
		/// </summary>
		public WorksheetRow GetRow(Worksheet worksheet, int rowIndex)
		{
			if (this._currentRowForLoadingCellValues != null &&
				this._currentRowForLoadingCellValues.Index == rowIndex &&
				(object)this._currentRowForLoadingCellValues.Worksheet == (object)worksheet)
			{
				return this._currentRowForLoadingCellValues;
			}

			WorksheetRow row = null;

			if (this._rowsInLoadingBlock != null)
			{
				WorksheetRow firstLoadedRowInBlock = this._rowsInLoadingBlock[0];
				if (firstLoadedRowInBlock != null)
				{
					int diff = rowIndex - firstLoadedRowInBlock.Index;

					if (0 <= diff && diff < this._rowsInLoadingBlock.Length)
						row = this._rowsInLoadingBlock[diff];
				}
			}

			if (row == null)
			{
				row = worksheet.Rows[rowIndex];
				this._currentRowForLoadingCellValues = row;
			}

			return row;
		}

		public ArrayFormula LoadArrayFormula(ref byte[] data, ref int dataIndex)
		{
			return (ArrayFormula)this.LoadFormula(FormulaType.ArrayFormula, ref data, ref dataIndex);
		}

		/// <summary>
		/// Returns null when the record type has no registered record class, so there is nothing to
		/// wait for.
		/// </summary>
		public Core.WorkItem LoadCurrentRecord()
		{
			var stream = this.CurrentRecordStream;
			BiffRecords.Biff8RecordBase record = this._commonData.GetBiffRecord(stream.RecordType);
			if (record == null)
				return null;

			return this.LoadRecordHelper(record);
		}

		public void LoadRC4CryptoAPIEncryptionStream(Stream encryptionStream, StructuredStorage.FileTypes.DocumentSummaryInformation documentSummaryInformation, StructuredStorage.FileTypes.SummaryInformation summaryInformation)
		{
			this.LoadRC4CryptoAPIEncryptionStreamHelper(encryptionStream, documentSummaryInformation, summaryInformation);
		}

		public Formula LoadFormula(FormulaType type, ref byte[] data, ref int dataIndex)
		{
			// This overload reads the token array size from the buffer before parsing.
			ushort rpnTokenArraySize = this.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);
			var formula = Formula.CreateFormula(this.Workbook.CellReferenceMode, type);
			this.LoadFormulaData(formula, rpnTokenArraySize, ref data, ref dataIndex);
			return formula;
		}

		public Formula LoadFormula(FormulaType type, ushort rpnTokenArraySize, ref byte[] data, ref int dataIndex)
		{
			// A size of zero means there is no formula, so null is returned and the buffer is not
			// touched.
			if (rpnTokenArraySize == 0)
				return null;

			var formula = Formula.CreateFormula(this.Workbook.CellReferenceMode, type);
			this.LoadFormulaData(formula, rpnTokenArraySize, ref data, ref dataIndex);
			return formula;
		}

		public void OnDBCellRecordLoaded()
		{
			this._rowsInLoadingBlock = null;
		}

		public void OnRecordLoaded(Excel.Serialization.BIFF8.Biff8RecordStream stream)
		{
			// When a nested record finishes, the enclosing record stream becomes current again.
			this.CurrentRecordStream = stream.ParentStream;
		}

		public void OnRecordLoading(Excel.Serialization.BIFF8.Biff8RecordStream stream)
		{
			// A nested record stream is attached to the current one and then becomes current until
			// OnRecordLoaded.
			if (this.CurrentRecordStream != null)
				this.CurrentRecordStream.AddSubStream(stream);

			this.CurrentRecordStream = stream;
		}

		/// <summary>
		/// Fills the 32-row window. The first row after a reset takes slot 0, and later rows go to
		/// their offset from it. Example: if the first row is 64, row 70 goes to slot 6, while row
		/// 100 (offset 36) is not kept.
		/// </summary>
		public void OnRowLoaded(WorksheetRow row)
		{
			const int BlockSize = 32;

			if (this._rowsInLoadingBlock == null)
				this._rowsInLoadingBlock = new WorksheetRow[BlockSize];

			WorksheetRow firstLoadedRowInBlock = this._rowsInLoadingBlock[0];

			if (firstLoadedRowInBlock == null)
				this._rowsInLoadingBlock[0] = row;
			else
			{
				int diff = row.Index - firstLoadedRowInBlock.Index;

				if (0 <= diff && diff < this._rowsInLoadingBlock.Length)
					this._rowsInLoadingBlock[diff] = row;
			}

		}

		/// <summary>
		/// Starts a new external workbook context and clears the sheet.
		/// PrepareForDataFromExternalWorksheetIndex must follow before any sheet-level data is
		/// read.
		/// </summary>
		public void PrepareForDataFromExternalWorkbook(WorkbookReferenceBase workbookReference)
		{
			this._currentExternalWorkbookReference = workbookReference;
			this._currentExternalWorksheetReference = null;
		}

		public void PrepareForDataFromExternalWorksheetIndex(int index)
		{
			// Without a current external workbook, the sheet reference becomes null.
			if (this._currentExternalWorkbookReference != null)
				this._currentExternalWorksheetReference = this._currentExternalWorkbookReference.GetWorksheetReference(index);
			else
				this._currentExternalWorksheetReference = null;
		}

		public void SetGroupShapeChildBoundsInEmus(WorksheetShapeGroup group, Rectangle childBounds)
		{
			this._childBoundsInEmusByGroupShape[group] = childBounds;
		}

		/// <summary>
		/// Only references of the current workbook are updated. External workbook references are
		/// passed over.
		/// </summary>
		public void UpdateWorksheetReferenceInCurrentWorkbook(Worksheet worksheet)
		{
			foreach (WorkbookReferenceBase workbookReference in this.WorkbookReferences)
			{
				CurrentWorkbookReference currentWorkbookReference = workbookReference as CurrentWorkbookReference;
				if (currentWorkbookReference != null)
					currentWorkbookReference.UpdateWorksheetReference(worksheet);
			}
		}

		/// <summary>
		/// Processes deferred records in a fixed order: fonts, XF, XFEXT, DXF, STYLE and STYLEEXT,
		/// then the SST and ExtSST records from their saved positions.
		/// </summary>
		public Core.WorkItem VerifyFormatsLoaded()
		{
			if (this._isVerifyingFormatsLoaded)
			{
				// avoid re-entrancy
				return null;
			}

			this._isVerifyingFormatsLoaded = true;

			if (this._deferredFONTRecords != null)
			{
				for (int i = 0; i < this._deferredFONTRecords.Count; i++)
				{
					BiffRecords.FONTRecord.LoadHelper(this, this._deferredFONTRecords[i]);
				}

				this._deferredFONTRecords = null;
			}

			// Captured before the field is cleared below, because STYLE records are loaded against
			// the XF record list.
			List<BiffRecords.XFRecordInfo> xfRecords = this._deferredXFRecords;
			if (this._deferredXFRecords != null)
			{
				for (int i = 0; i < this._deferredXFRecords.Count; i++)
				{
					BiffRecords.XFRecord.LoadHelper(this, this._deferredXFRecords[i]);
				}

				this._deferredXFRecords = null;
			}

			if (this._deferredXFEXTRecords != null)
			{
				for (int i = 0; i < this._deferredXFEXTRecords.Count; i++)
				{
					BiffRecords.XFEXTRecord.LoadHelper(this, this._deferredXFEXTRecords[i]);
					
				}

				this._deferredXFEXTRecords = null;
			}

			if (this._deferredDXFRecords != null)
			{
				for (int i = 0; i < this._deferredDXFRecords.Count; i++)
				{
					BiffRecords.DXFRecord.LoadHelper(this, this._deferredDXFRecords[i]);
				}

				this._deferredDXFRecords = null;
			}

			if (this._deferredSTYLERecords != null)
			{
				for (int i = 0; i < this._deferredSTYLERecords.Count; i++)
				{
					BiffRecords.STYLERecord.LoadHelper(this, this._deferredSTYLERecords[i], xfRecords);
				}

				this._deferredSTYLERecords = null;
			}

			if (this._deferredSTYLEEXTRecords != null)
			{
				for (int i = 0; i < this._deferredSTYLEEXTRecords.Count; i++)
				{
					BiffRecords.STYLEEXTRecord.LoadHelper(this, this._deferredSTYLEEXTRecords[i]);
				}

				this._deferredSTYLEEXTRecords = null;
			}

			// Each saved position is cleared once its record has loaded. The re-entrancy guard is
			// released only at the very end of the chain.
			return Core.Async.If(this._deferredSstRecordPosition.HasValue, () =>
				this.LoadRecordDataAt(this._deferredSstRecordPosition.Value)
					.Then(() => this._deferredSstRecordPosition = null),
				null)
				.Then(() => Core.Async.If(this._deferredExtSstRecordPosition.HasValue, () =>
					this.LoadRecordDataAt(this._deferredExtSstRecordPosition.Value)
						.Then(() => this._deferredExtSstRecordPosition = null),
					null), Core.WorkItemContinuationType.DoNotThrowForExceptionalTask)

				.Then(() => this._isVerifyingFormatsLoaded = false);
		}
		#endregion //Public/Internal

		#region Private
		/// <summary>
		/// Creates the workbook's conditional-format store on the first request.
		/// </summary>
		internal BIFF8.WorksheetCFInfo GetCFInfo(Worksheet ws)
		{
			if (_cfInfo == null)
				_cfInfo= new BIFF8.WorkbookCFInfo();

			return _cfInfo.GetWorksheetInfo(ws);
		}
		/// <summary>
		/// Builds each worksheet's condition list from the loaded CF records, ordered by priority,
		/// and drops conditions the factory cannot create. A CF without its own common properties
		/// takes the priority of its NonCf12 part, or 0 if that is missing too.
		/// </summary>
		private void ProcessLoadedConditionalFormats()
		{
			if (_cfInfo == null)
				return;

			foreach (Worksheet ws in this.Workbook.Worksheets)
			{
				BIFF8.WorksheetCFInfo info = this.GetCFInfo(ws);
				if (info != null)
				{
					var condFmts = info.GetAllCondFmts();

					List<BIFF8.ConditionPriority> prioritizedConditions = new List<BIFF8.ConditionPriority>();

					foreach (var condFmt in condFmts)
					{
						foreach (var cf in condFmt.Cfs)
						{
							Excel.ConditionalFormatting.FormatConditionType ct = BIFF8.ConditionFactory_BIFF8.GetFormatConditionType(cf.Type, cf.CommonProps.Template);
							Excel.ConditionalFormatting.ConditionBase cb = BIFF8.ConditionFactory_BIFF8.Create(ct, condFmt, cf, ws);
							int priority = cf.CommonProps != null ? cf.CommonProps.Priority : cf.NonCf12 != null ? cf.NonCf12.CommonProps.Priority : 0;
							if (cb != null)
								prioritizedConditions.Add(new  BIFF8.ConditionPriority
								{
									Condition = cb,
									Priority = priority,
								});
						}
					}

					// Sorted with ConditionPrioritySortComparer, and the conditions are then
					// handed to the worksheet in that order.
					Core.Utilities.SortMergeGeneric(prioritizedConditions, new BIFF8.ConditionPrioritySortComparer());

					List<Excel.ConditionalFormatting.ConditionBase> conds = new List<Excel.ConditionalFormatting.ConditionBase>(prioritizedConditions.Count);
					for(int i = 0; i < prioritizedConditions.Count; i++)
						conds.Add(prioritizedConditions[i].Condition);

					ws.ConditionalFormats.InitializeFrom(conds);

				}
			}
		}
		/// <summary>
		/// Walks the shape tree depth first, so a group's children are recorded before the group
		/// itself. A later shape with the same object id replaces an earlier one.
		/// </summary>
		private void GetShapeIdsAndRadioButtons(WorksheetShapeCollection shapes, Dictionary<ushort, WorksheetShape> shapeByObjIds, List<Excel.Serialization.BIFF8.OBJRecords.FtRboData> radioButtons)
		{
			foreach (var shape in shapes)
			{
				if (shape is WorksheetShapeGroup)
					GetShapeIdsAndRadioButtons(((WorksheetShapeGroup)shape).Shapes, shapeByObjIds, radioButtons);

				if (shape.Obj != null && shape.Obj.Cmo != null)
				{
					shapeByObjIds[shape.Obj.Cmo.Id] = shape;
					if (shape.Obj.RadioButton != null)
						radioButtons.Add(shape.Obj.RadioButton);
				}
			}
		}

		/// <summary>
		/// Reads records until fewer than 2 bytes remain or a zero record type appears. Records
		/// with nothing to wait for are handled inside the loop. When a record returns a work item,
		/// the method returns it chained to a recursive call that resumes from the current stream
		/// position.
		/// </summary>
		private Core.WorkItem LoadAllRecords()
		{
			const int RecordsPerRebound = 2000;

			this._loadAllRecordCount++;
			// Length minus 2 is the last position at which a 2-byte record type can still start.
			long lastPositionForRecord = this.WorkbookStream.Length - 2;	// we need at least 2 bytes for the record type

			while (this.WorkbookStream.Position <= lastPositionForRecord)
			{
				long recordStartPosition = this.WorkbookStream.Position;

				Excel.Serialization.BIFF8.Biff8RecordStream recordStream = null;
				try
				{
					recordStream = new Excel.Serialization.BIFF8.Biff8RecordStream(this);

					if ((ushort)this.CurrentRecordStream.RecordType == 0)
					{
						// record type of 0 isn't valid so there is nothing else to load
						return null;
					}

					// The start of the first XF record is noted. At the first non-XF record after
					// it, the XF bytes are cached, and this happens only once.
					if (this._xfRecordsStart < 0)
					{
						if (this.CurrentRecordStream.RecordType == Excel.Serialization.BIFF8.BIFF8RecordType.XF)
						{
							this._xfRecordsStart = recordStartPosition;
						}
					}
					else if (this.XfRecordData == null && this.CurrentRecordStream.RecordType != Excel.Serialization.BIFF8.BIFF8RecordType.XF)
					{
						this._commonData.CacheXFRecordData(this._xfRecordsStart);
					}

					var task = this.LoadCurrentRecord();
					// A null task means there is nothing to wait for, so the loop goes straight on
					// to the next record.
					if (task == null)
						continue;

					// Ownership of the record stream passes to the continuation, which disposes it
					// when the record's work item finishes. Clearing the local keeps the finally
					// block from disposing it early.
					var temp = recordStream; recordStream = null; //don't dispose now
					// Every 2000th call continues as a rebound and the others as
					// DoNotThrowForExceptionalTask. The rethrow in the first continuation still
					// surfaces a failed record.
					return task
						.Then (t =>
						        {
                                    if (temp != null) temp.Dispose();
									t.RethrowIfExceptional();
						        })
						.Then (() => this.LoadAllRecords(), _loadAllRecordCount % RecordsPerRebound == 0 ? Core.WorkItemContinuationType.Rebound : Core.WorkItemContinuationType.DoNotThrowForExceptionalTask);
				}
				finally
				{
					if (recordStream != null)
						recordStream.Dispose();
				}
			}

			return null;
		}

        /// <summary>
        /// Entry point registered with Workbook. It removes the workbook's non-automatic styles,
        /// opens the structured storage, and loads the workbook stream, the encryption stream and
        /// the document properties.
        /// </summary>
        internal static Core.WorkItem LoadBIFF8File(Excel.Workbook workbook, Stream stream, string parameterName, WorkbookLoadOptions loadOptions)
        {
            // The default workbook styles should be kept in tact
			for (int i = workbook.Styles.Count - 1; i >= 0; i--)
			{
				if (workbook.Styles[i].IsAutomatic == false)
					workbook.Styles.RemoveAt(i);
			}

			return Core.Async.Using(new StructuredStorage.StructuredStorageManager(stream, true), structuredStorageManager =>
            {
                StructuredStorage.FileTypes.DocumentSummaryInformation documentSummaryInformation = new StructuredStorage.FileTypes.DocumentSummaryInformation();
                StructuredStorage.FileTypes.SummaryInformation summaryInformation = new StructuredStorage.FileTypes.SummaryInformation();

                // Summary streams are loaded only when present and non-empty; otherwise the new
                // empty objects are kept.
                using (Stream summaryInformationStream = structuredStorageManager.GetFileStream("\u0005SummaryInformation"))
                {
                    if (summaryInformationStream != null && summaryInformationStream.Length > 0)
                    {
                        summaryInformation.Load(summaryInformationStream);
                    }
                }

                using (Stream stream2 = structuredStorageManager.GetFileStream("\u0005DocumentSummaryInformation"))
                {
                    if (stream2 != null && stream2.Length > 0)
                    {
                        documentSummaryInformation.Load(stream2);
                    }
                }

                // The workbook data is read from the Workbook stream, or from a Book stream when
                // that is absent. With neither, an ArgumentException names the caller's parameter.
                System.IO.Stream workbookStream = structuredStorageManager.GetFileStream("Workbook");
                if (workbookStream == null)
                {
                    workbookStream = structuredStorageManager.GetFileStream("Book");
                    if (workbookStream == null)
                    {
                        throw new System.ArgumentException(Utilities.GetString("LE_ArgumentException_FileDoesntContainsWorkbookStream"), parameterName);
                    }
                }

                // Optional; this is null when the file has no such stream, and the encryption
                // loader then returns at once.
                Stream encryptionStream = structuredStorageManager.GetFileStream("encryption");

                // Document properties are loaded last, after the encryption stream may have filled
                // the summary objects from decrypted copies. The remaining storage files are
                // cached only after a successful load.
                return Core.Async.Try(() =>
                {
					string filePath = Utilities.GetFileName(stream);
                    // The encryption stream is read after Load, using the ReadRecordTransform left
                    // on the manager. The manager is disposed after both steps.
                    return Core.Async.Using(new WorkbookLoadManagerExcel2003(workbook, workbookStream, filePath, loadOptions), loadManager =>
                        loadManager.Load().Then(() =>
                            loadManager.LoadRC4CryptoAPIEncryptionStream(encryptionStream, documentSummaryInformation, summaryInformation)))
                    .Then(() =>
                    {
                        // Save the unknown streams so the can be rewritten if the file is resaved
						workbook.CacheAdditionalStructuredStorageFiles(structuredStorageManager, structuredStorageManager.RootDirectory, "");
                    });
                },
                @finally:() =>
                {
	                // Runs whether or not loading succeeded.
	                workbookStream.Close();
	                    if (encryptionStream != null) encryptionStream.Close();
                })
				.Then(() => workbook.DocumentProperties.Load(summaryInformation, documentSummaryInformation)); ;
            });
        }

		/// <summary>
		/// Parses one formula's token array of rpnTokenArraySize bytes from data at dataIndex, sets
		/// flags on the formula, then reads the trailing extra data. On return, dataIndex sits at
		/// the end of the token array.
		/// </summary>
		private void LoadFormulaData(Formula formula, ushort rpnTokenArraySize, ref byte[] data, ref int dataIndex)
		{
			const byte AttrTokenId = 0x19;
			const int UserDefinedFunctionId = 255;
			const int HyperlinkFunctionId = 359;

            if (rpnTokenArraySize == 0)
                return;

			int endIndex = dataIndex + rpnTokenArraySize;
			bool containsUdfOrAddInFunction = false;
			var context = new FormulaUtilities.FormulaContext(this.Workbook, formula);
			// For external named reference formulas, the visitor reads sheet indexes of the last
			// external workbook.
			var tokenVisitor = LoadTokenVisitor.Initialize(context, this, formula.Type == FormulaType.ExternalNamedReferenceFormula, data, dataIndex);

			List<FormulaUtilities.Tokens.FormulaToken> tokens = new List<FormulaUtilities.Tokens.FormulaToken>();
			var stream = this.CurrentRecordStream;
			while (tokenVisitor.DataIndex < endIndex)
			{
				int startDataIndex = tokenVisitor.DataIndex;

				byte tokenID = stream.ReadByteFromBuffer(ref tokenVisitor.Data, ref tokenVisitor.DataIndex);
				// Attribute tokens (id 0x19) are built from further bytes read here. Every other
				// token is built from its id alone.
				FormulaUtilities.Tokens.FormulaToken token = tokenID == AttrTokenId
					? FormulaUtilities.Tokens.FormulaToken.CreateComplexToken(stream, tokenID, ref tokenVisitor.Data, ref tokenVisitor.DataIndex)
					: FormulaUtilities.Tokens.FormulaToken.CreateSimpleToken(stream, tokenID);

				if (token == null)
				{
					// an unknown token was encountered, so stop formula processing
					break;
				}

				token.Accept(tokenVisitor);

				FormulaUtilities.Tokens.AttrTokenBase attrToken = token as FormulaUtilities.Tokens.AttrTokenBase;
				// A volatile attribute marks the whole formula to be recalculated every time.
				if (attrToken != null && attrToken.Volatile == true)
				{
					formula.RecalculateAlways = true;
				}

				FormulaUtilities.Tokens.FunctionVOperator fctTok = token as FormulaUtilities.Tokens.FunctionVOperator;
				if (fctTok != null)
				{
					// Variable-arity calls set flags: a UDF call triggers add-in resolution below,
					// the HYPERLINK id marks the formula, and functions that may use dynamic
					// references mark that. Only the first matching case applies.
					if (fctTok.Function.ID == UserDefinedFunctionId)
					{
						containsUdfOrAddInFunction = true;
					}
					else if (fctTok.Function.ID == HyperlinkFunctionId)
					{
						formula.HasHyperlink = true;
					}
					else if (fctTok.Function.MayUseDynamicReferences)
					{
						formula.MayUseDynamicReferences = true;
					}
				}

				tokens.Add(token);
			}

			formula.PostfixTokenList = tokens.ToArray();

			// The jump tokens of IF and CHOOSE get the indexes of their function and skip tokens.
			FormulaUtilities.TokenReferenceResolver.Initialize(context).Evaluate();

			// The visitor may have advanced through or replaced the buffer, so both the buffer and
			// the index are copied back to the caller.
			data = tokenVisitor.Data;
			dataIndex = tokenVisitor.DataIndex;

			tokenVisitor.Reset();

			// If parsing stopped early, for example at an unknown token, the cursor moves to the
			// end of the token array so the extra data is read from the right place.
			if (dataIndex != endIndex)
				dataIndex = endIndex;

			// The extra-data visitor reads from the same buffer, starting at the end of the token
			// array.
			var visitor = LoadAdditionalDataTokenVisitor.Initialize(context, this, data, dataIndex);
			visitor.VisitAll();

            // Only evaluate add-in functions if the formula is not a shared formula reference since the function will be re-evaluated later on the actual shared formula where it matters.
            if (formula.IsReferenceFormula == false && containsUdfOrAddInFunction)
			    FormulaUtilities.AddInFunctionResolver.Initialize(context).Evaluate();
		}

		/// <summary>
		/// Decrypts the optional encryption stream, which holds further storage streams, and routes
		/// them: summary streams go into the given objects and other streams go to the workbook's
		/// cache. A bounds failure stops the work without an error.
		/// </summary>
		private void LoadRC4CryptoAPIEncryptionStreamHelper(Stream encryptionStream, StructuredStorage.FileTypes.DocumentSummaryInformation documentSummaryInformation, StructuredStorage.FileTypes.SummaryInformation summaryInformation)
		{
			if (encryptionStream == null)
				return;

			// Only the RC4 CryptoAPI transform applies. With any other transform, or none, nothing
			// is read.
			Core.MsoCrypto.InPlaceRC4CryptoAPIEncryptionTransform transform = this.ReadRecordTransform as Core.MsoCrypto.InPlaceRC4CryptoAPIEncryptionTransform;
			if (transform == null)
				return;

			using (BinaryReader reader = new BinaryReader(encryptionStream))
			{
				// The header holds the offset of the stream descriptor array
				byte[] header = reader.ReadBytes(8);
				if (header.Length < 8)
					return;

				// The 8-byte header is decrypted as block 0, and its first 4 bytes give the
				// descriptor offset, which must lie within the stream.
				transform.Transform(header, 0);
				uint descriptorsOffset = BitConverter.ToUInt32(header, 0);

				long encryptionStreamLength = encryptionStream.Length;
				if (descriptorsOffset > encryptionStreamLength)
					return;

				encryptionStream.Position = descriptorsOffset;
				// Everything from the offset to the end forms one descriptor array, decrypted as
				// block 0. It starts with a 32-bit stream count.
				byte[] descriptors = reader.ReadBytes((int)(encryptionStream.Length - encryptionStream.Position));
				transform.Transform(descriptors, 0);

				int index = 0;
				uint streamCount = Utilities.GetUInt32(descriptors, ref index);
				for (int streamIndex = 0; streamIndex < streamCount; streamIndex++)
				{
					// offset (4), size (4), block (2), name length (1), flags (1), reserved (4)
					const int DescriptorFixedSize = 16;
					// Each descriptor needs at least 16 fixed bytes, so a truncated array ends the
					// loop.
					if (descriptors.Length - index < DescriptorFixedSize)
						break;

					uint streamOffset = Utilities.GetUInt32(descriptors, ref index);
					uint streamSize = Utilities.GetUInt32(descriptors, ref index);
					ushort block = Utilities.GetUInt16(descriptors, ref index);
					Utilities.GetByte(descriptors, ref index); // name length
					byte flags = Utilities.GetByte(descriptors, ref index);
					// Bit 0 of the flags marks the entry as a stream. Other entries are decrypted
					// but not kept.
					bool isStream = (flags & 1) == 1;
					Utilities.GetUInt32(descriptors, ref index); // reserved

					// The stream name is a null-terminated Unicode string
					int nameStart = index;
					byte low;
					byte high;
					do
					{
						// A name without a terminator ends the whole load.
						if (descriptors.Length - index < 2)
							return;

						low = Utilities.GetByte(descriptors, ref index);
						high = Utilities.GetByte(descriptors, ref index);
					}
					while (low != 0 || high != 0);

					// The length excludes the 2-byte terminator. For example, a 3-character name
					// spans 8 bytes, of which 6 are decoded.
					string streamName = Encoding.Unicode.GetString(descriptors, nameStart, index - nameStart - 2);

					// The range must fit inside the stream. Comparing with length minus offset
					// cannot overflow, since the offset was already checked, and the int limit
					// guards the cast below.
					if (streamOffset > encryptionStreamLength ||
						streamSize > encryptionStreamLength - streamOffset ||
						streamSize > int.MaxValue)
						break;

					reader.BaseStream.Position = streamOffset;
					byte[] streamData = reader.ReadBytes((int)streamSize);
					// Each stream's data is decrypted with its descriptor's block number.
					transform.Transform(streamData, block);

					using (MemoryStream decryptedStream = new MemoryStream(streamData))
					{
						// Leaving the using block with continue still disposes the memory stream.
						if (isStream == false)
							continue;

						switch (streamName)
						{
							case "\u0005SummaryInformation":
								summaryInformation.Load(decryptedStream);
								continue;

							case "\u0005DocumentSummaryInformation":
								documentSummaryInformation.Load(decryptedStream);
								continue;
						}

						this.Workbook.CacheAdditionalStructuredStorageFile(streamName, decryptedStream);
					}
				}
			}
		}

		/// <summary>
		/// Loads a single record at a saved position, then restores the previous stream position so
		/// the main loop resumes where it was.
		/// </summary>
		private Core.WorkItem LoadRecordDataAt(long recordPosition)
		{
			long originalPosition = this.WorkbookStream.Position;
			this.WorkbookStream.Position = recordPosition;
			return Core.Async.Using(new Excel.Serialization.BIFF8.Biff8RecordStream(this), stream => LoadRecordHelper(this._commonData.GetBiffRecord(stream.RecordType)))
				.Then(() => this.WorkbookStream.Position = originalPosition);
		}

		/// <summary>
		/// Records that are never encrypted are read with the current stream's transform suspended.
		/// The transform is resumed after the load, whether it ran synchronously or asynchronously.
		/// </summary>
		private Core.WorkItem LoadRecordHelper(BiffRecords.Biff8RecordBase record)
		{
			if (record.CanBeEncrypted == false)
				this.CurrentRecordStream.Transform.SuspendTransformations();

			return
				Core.Async.If(record.IsAsyncLoadingSupported,
				              () => record.LoadAsync(this),
				              () => { record.Load(this); return null; })
					.Then(() =>
						  {
							  if (record.CanBeEncrypted == false)
								  this.CurrentRecordStream.Transform.ResumeTransformations();
						  });
		}

		/// <summary>
		/// Maps object ids to shapes across every sheet, reserves the ids of OLE shapes and links
		/// each radio button to the shape named by IdRadNext. An id that is not found leaves the
		/// link unset.
		/// </summary>
		private void ProcessLoadedShapeIds()
		{
			Dictionary<ushort, WorksheetShape> shapeByObjIds = new Dictionary<ushort, WorksheetShape>();
			List<Excel.Serialization.BIFF8.OBJRecords.FtRboData> radioButtons = new List<Excel.Serialization.BIFF8.OBJRecords.FtRboData>();
			foreach (Sheet sheet in this.Workbook.Sheets)
			{
				this.GetShapeIdsAndRadioButtons(sheet.ShapesInternal, shapeByObjIds, radioButtons);
			}

			foreach (var kvp in shapeByObjIds)
			{
				UnknownShape unknownShape = kvp.Value as UnknownShape;
				if (unknownShape != null && unknownShape.IsOleShape)
				{
					// Excel uses ShIdTmp to generate ObjID. If we can't find existing ShIdTmp, it uses 1 as starting value.
					// We need to think what should we do with other shapes but since OLE objects are rare let's always reserve
					// ObjID for them, so that when we later generate ObjID we will know which ones are taken.
					this.Workbook.ReservedObjIds.Add(kvp.Key);
				}
			}

			for (int i = 0; i < radioButtons.Count; i++)
			{
				Excel.Serialization.BIFF8.OBJRecords.FtRboData rb = radioButtons[i];
				WorksheetShape shape;
				if (shapeByObjIds.TryGetValue(rb.IdRadNext, out shape))
				{
					rb.IdRadNextShape = shape;
				}
			}

		}

		/// <summary>
		/// Options given to the constructor. Only the user-defined function list is read from them
		/// here.
		/// </summary>
		private readonly WorkbookLoadOptions _loadOptions;

		// The name of the user-defined function (of the load options) that takes the number of
		// arguments given; with onlyIfUnique, null when several could be meant.
		private string FindCustomFunctionName(int argumentCount, bool onlyIfUnique)
		{
			string name = null;
			if (this._loadOptions == null || this._loadOptions.UserDefinedFunctions == null)
				return null;

			foreach (CalcEngine.ExcelCalcFunction function in this._loadOptions.UserDefinedFunctions)
			{
				// Min and max are inclusive. Example: with functions taking 1–2 and 2–3 arguments,
				// a count of 2 matches both and gives null when onlyIfUnique is set, while a count
				// of 3 matches only the second.
				if (function == null || argumentCount < function.MinArgs || function.MaxArgs < argumentCount)
					continue;
				if (name != null && onlyIfUnique)
					return null;
				name = function.Name;
			}
			return name;
		}

		// Binds the add-in function calls of the formula to the functions of their names.
		private static void EvaluateAddInFunctions(FormulaUtilities.FormulaContext context)
		{
			FormulaUtilities.AddInFunctionResolver.Initialize(context).Evaluate();
		}

		/// <summary>
		/// Resolves the name tokens recorded while names were still loading and names UDF calls
		/// that lack a name by a unique argument-count match. When an add-in call is present, it
		/// also runs add-in resolution.
		/// </summary>
		private void ResolveCachedNamedRecordIndexes(Formula formula)
		{
			bool containsAddInFunction = false;

			foreach (var token in formula.PostfixTokenList)
			{
				FormulaUtilities.Tokens.NameToken nameToken = token as FormulaUtilities.Tokens.NameToken;
				if (nameToken != null)
				{
					int indexToNameRecord;
					if (this._indexToNameRecordByNameToken.TryGetValue(nameToken, out indexToNameRecord))
					{
						nameToken.Accept(this._nameReferenceResolver, indexToNameRecord);
					}
				}
				else
				{
					FormulaUtilities.Tokens.FunctionVOperator fctToken = token as FormulaUtilities.Tokens.FunctionVOperator;
					// An add-in call is counted only when its function is the AddInFunction
					// instance itself.
					if (fctToken != null && fctToken.Function.ID == BIFF8.BIFF8Formula.FunctionVOperator.AddInFunctionId && fctToken.Function == FormulaUtilities.Function.AddInFunction)
					{
						containsAddInFunction =  true;
					}
					else if (fctToken != null && fctToken.Function.ID == BIFF8.BIFF8Formula.FunctionVOperator.UserDefinedFunctionId
						&& fctToken.Function.Name == null)
                    {
                        fctToken.Function.Name = this.FindCustomFunctionName(fctToken.ArgumentCount, true);
                    }
				}
			}

			if (containsAddInFunction)
			{
				EvaluateAddInFunctions(new FormulaUtilities.FormulaContext(this.Workbook, formula));
			}
		}
		#endregion //Private

		#endregion //Methods
	}
}
