/*
 * Converts one data validation rule between the worksheet model and a binary record. Load decodes
 * a packed 32-bit flag word into the rule kind, operator, alert style, IME mode and display
 * switches, and builds the matching rule subclass. It then reads four message strings, two
 * size-prefixed formulas and the list of target ranges before adding the rule to the worksheet.
 * Save reverses this, taking the rule and its pending range list from the context stack and
 * patching each formula's size once the formula is written. Empty message strings travel as a
 * single null character, and commas in an inline list travel as null characters.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class DVRecord

	internal class DVRecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
                return;
            
			// The buffer and index are passed by ref to every FromBuffer read, so each read
			// continues from where the previous one stopped.
			byte[] buffer = new byte[0];
			int index = 0;

			uint flags = loadManager.CurrentRecordStream.ReadUInt32FromBuffer( ref buffer, ref index );
			// Flag layout: bits 0-3 type, 4-6 alert style, 7 mapped strings, 8 allow-null, 9 hide
			// dropdown, 10-17 IME mode, 18 prompt, 19 error, 20-23 operator. For example,
			// 0x00140103 gives type 3, allow-null set, prompt set, error clear and operator 1.
			DataValidationType valType = (DataValidationType)(byte)( flags & 0x0F );
			ErrorAlertStyle errAlertStyle = (ErrorAlertStyle)(byte)( ( flags & 0x70 ) >> 4 );
			bool fMapCfStrings = ( flags & 0x80 ) != 0;
			bool f_allow_null = ( flags & 0x100 ) != 0;
			bool f_suppress_arrow = ( flags & 0x200 ) != 0;
			uint imeMode = ( flags & 0x3FC00 ) >> 10;
			bool fPrompt = ( flags & 0x40000 ) != 0;
			bool fErr = ( flags & 0x80000 ) != 0;
			DataValidationOperatorType operatorType = (DataValidationOperatorType)(byte)( ( flags & 0xF00000 ) >> 20 );

			DataValidationRule rule = null;

			// A type or operator that the switch does not handle makes Load return before reading
			// the rest of the record, so no rule is added.
			switch ( valType )
			{
				case DataValidationType.AnyValue:
					rule = new AnyValueDataValidationRule( );
					break;

				case DataValidationType.List:
					ListDataValidationRule listRule = new ListDataValidationRule( );
					listRule.ShowDropdown = !f_suppress_arrow;
					rule = listRule;
					break;

				case DataValidationType.Formula:
					rule = new CustomDataValidationRule( );
					break;

				case DataValidationType.WholeNumber:
				case DataValidationType.Decimal:
                case DataValidationType.Date:
                case DataValidationType.Time:
                case DataValidationType.TextLength:
					// The operator and type values are cast directly into the constraint enums, so
					// those enums must share their numeric values with the record's fields.
					switch ( operatorType )
					{
						case DataValidationOperatorType.Between:
						case DataValidationOperatorType.NotBetween:
							rule = new TwoConstraintDataValidationRule((TwoConstraintDataValidationOperator)operatorType, (DataValidationCriteria)valType);
							break;

						case DataValidationOperatorType.Equal:
						case DataValidationOperatorType.NotEqual:
						case DataValidationOperatorType.GreaterThan:
						case DataValidationOperatorType.LessThan:
						case DataValidationOperatorType.GreaterThanOrEqual:
						case DataValidationOperatorType.LessThanOrEqual:
							rule = new OneConstraintDataValidationRule((OneConstraintDataValidationOperator)operatorType, (DataValidationCriteria)valType);
							break;

						default:
							return;

					}
					break;

				default:return;
			}

			rule.AllowNullInternal = f_allow_null;

			// The alert style and IME mode are cast directly from the extracted bit fields into
			// the model enums.
			rule.ErrorStyle = (DataValidationErrorStyle)errAlertStyle;
			rule.ImeMode = (DataValidationImeMode)(byte)imeMode;
			rule.ShowInputMessage = fPrompt;
			rule.ShowErrorMessageForInvalidValue = fErr;

			// The four strings come in a fixed order: prompt title, error title, prompt text,
			// error text. Each is decoded, so a lone null character becomes empty.
			string title = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.SixteenBit, ref buffer, ref index ).UnformattedString;
			DecodeDVString( ref title );
			rule.InputMessageTitle = title;

			string errorTitle = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.SixteenBit, ref buffer, ref index ).UnformattedString;
			DecodeDVString( ref errorTitle );
			rule.ErrorMessageTitle = errorTitle;

			string contents = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.SixteenBit, ref buffer, ref index ).UnformattedString;
			DecodeDVString( ref contents );
			rule.InputMessageDescription = contents;

			string errorMsg = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.SixteenBit, ref buffer, ref index ).UnformattedString;
			DecodeDVString( ref errorMsg );
			rule.ErrorMessageDescription = errorMsg;

			// Each formula is preceded by its 16-bit size and two more bytes, which the index
			// skips without reading. The size is passed to LoadFormula.
			ushort fmla1Size = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );
			index += 2;
			// A null result passes the cast, and the check below allows for it.
			SingleTargetFormula fmla1 = (SingleTargetFormula)loadManager.LoadFormula( rule.FormulaType, fmla1Size, ref buffer, ref index );
			rule.SetFormula1( fmla1, null );

			// Check if this is a list data validation created in quote-delimited mode and 
			// replace the null characters inserted by Excel by commas again.
			if ( fMapCfStrings 
                && fmla1 != null 
                && fmla1.PostfixTokenList.Length == 1 
                && fmla1.PostfixTokenList[ 0 ] as StrToken != null )
			{
				StrToken strToken = fmla1.PostfixTokenList[ 0 ] as StrToken;
				// For example, a stored token "a\0b\0c" becomes "a,b,c". Only a formula made of a
				// single string token is changed.
				fmla1.PostfixTokenList[ 0 ] = new StrToken( strToken.Value.Replace( '\0', ',' ) );				
			}

			ushort fmla2Size = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );
			index += 2;
			SingleTargetFormula fmla2 = (SingleTargetFormula)loadManager.LoadFormula( rule.FormulaType, fmla2Size, ref buffer, ref index );
			rule.SetFormula2( fmla2, null );

			// Ranges are resolved against this worksheet, and any range for which GetTargetRegion
			// returns null is skipped rather than failing the load.
			List<CellAddressRange> cellRefs = loadManager.CurrentRecordStream.ReadFormulaCellAddressRangeListFromBuffer( ref buffer, ref index );
            WorksheetReferenceCollection references = new WorksheetReferenceCollection( worksheet );
            foreach ( CellAddressRange cellRef in cellRefs )
            {
                WorksheetRegion region = cellRef.GetTargetRegion( worksheet, -1, -1, false );
                if ( region != null )
                    references.Add( region );
            }
			// The rule is added with whatever regions survived, which may be none.
			worksheet.DataValidationRules.AddInternal( rule, references );
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Both the rule and the list of ranges still to be written are needed; if either is
			// missing from the context stack, nothing is written.
			DataValidationRule rule = saveManager.ContextStack.Get<DataValidationRule>( );
			List<CellAddressRange> cellRefs = saveManager.ContextStack.Get<List<CellAddressRange>>( );
			if ( rule == null || cellRefs == null )
				return;

			ListDataValidationRule listRule = rule as ListDataValidationRule;
			Formula fmla1 = rule.GetFormula1( null );

			uint flags = 0;

			// The flag word uses the bit positions that Load reads. For example, ValidationType 1,
			// ErrorStyle 2 and ImeMode 0 start the word at 0x21.
			flags |= (byte)rule.ValidationType;
			flags |= ( (uint)(int)rule.ErrorStyle ) << 4;
            flags |= ( (uint)(byte)rule.ImeMode ) << 10;
            
            if ( listRule != null && fmla1 != null && fmla1.PostfixTokenList.Length == 1 && fmla1.PostfixTokenList[ 0 ] as StrToken != null )
			{
				// The commas are replaced on the result of Clone rather than on the rule's own
				// formula. For example, "a,b,c" is written as "a\0b\0c".
				fmla1 = fmla1.Clone( );
				StrToken fmla1strToken = (StrToken)fmla1.PostfixTokenList[ 0 ];
				fmla1.PostfixTokenList[ 0 ] = new StrToken( fmla1strToken.Value.Replace( ",", "\0" ) );
				// 128 is bit 7, the mapped-strings bit that Load checks before turning null
				// characters back into commas.
				flags |= 128;
			}

			// 256, 512, 262144 and 524288 are bits 8, 9, 18 and 19, matching the masks 0x100,
			// 0x200, 0x40000 and 0x80000 in Load.
			if ( rule.AllowNullInternal )
				flags |= 256;

			// Set only for list rules whose dropdown is off; Load sets ShowDropdown to the inverse
			// of this bit.
			if ( listRule != null && !listRule.ShowDropdown )
				flags |= 512;

			if ( rule.ShowInputMessage )
				flags |= 262144;

			if ( rule.ShowErrorMessageForInvalidValue )
				flags |= 524288;

			flags |= ( (uint)(byte)rule.OperatorType ) << 20;

			saveManager.CurrentRecordStream.Write( flags );

			string title = rule.InputMessageTitle;
			EncodeDVString( ref title );
			saveManager.CurrentRecordStream.Write( title, LengthType.SixteenBit );

			string errorTitle = rule.ErrorMessageTitle;
			EncodeDVString( ref errorTitle );
			saveManager.CurrentRecordStream.Write( errorTitle, LengthType.SixteenBit );

			// Carriage returns are stripped from the two message texts, while the titles are
			// written as they are.
			string contents = rule.InputMessageDescription;

			// Remove carriage returns.
			contents = Utilities.RemoveCarriageReturns( contents );

			EncodeDVString( ref contents );
			saveManager.CurrentRecordStream.Write( contents, LengthType.SixteenBit );

			string errorMsg = rule.ErrorMessageDescription;

			// Remove carriage returns.
			errorMsg = Utilities.RemoveCarriageReturns( errorMsg );

			EncodeDVString( ref errorMsg );
			saveManager.CurrentRecordStream.Write( errorMsg, LengthType.SixteenBit );

			// Two zero words are reserved for the size and the two bytes after it. Once the
			// formula is saved, the stream seeks back here, overwrites them with the value
			// SaveFormula returned, and returns to the end. With no formula they stay zero.
			long tmp_pos = saveManager.CurrentRecordStream.Position;
			saveManager.CurrentRecordStream.Write( (ushort)0 );
			saveManager.CurrentRecordStream.Write( (ushort)0 );

			if ( fmla1 != null )
			{
				int sizef1_pos = saveManager.SaveFormula( fmla1, false, false, false );
				long tmp_posf1 = saveManager.CurrentRecordStream.Position;
				saveManager.CurrentRecordStream.Position = tmp_pos;
				saveManager.CurrentRecordStream.Write( sizef1_pos );
				saveManager.CurrentRecordStream.Position = tmp_posf1;
			}
			
			long tmp_pos2 = saveManager.CurrentRecordStream.Position;
			saveManager.CurrentRecordStream.Write( (ushort)0 );
			saveManager.CurrentRecordStream.Write( (ushort)0 );

			Formula fmla2 = rule.GetFormula2( null );

			if ( fmla2 != null )
			{
				int sizef2_pos = saveManager.SaveFormula( fmla2, false, false, false );
				long tmp_pos2f2 = saveManager.CurrentRecordStream.Position;
				saveManager.CurrentRecordStream.Position = tmp_pos2;
				saveManager.CurrentRecordStream.Write( sizef2_pos );
				saveManager.CurrentRecordStream.Position = tmp_pos2f2;
			}

			// Write reports how many ranges it put into this record, and those ranges are removed
			// from the shared list. Whatever is left is what has not yet been written.
			int count = saveManager.CurrentRecordStream.Write( cellRefs, false );

			cellRefs.RemoveRange( 0, count ); 
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#region Private Methods

		#region DecodeDVString
		/// <summary>
		/// Only a string of exactly one null character becomes empty; any other string, including a
		/// longer one containing null characters, is kept.
		/// </summary>
		private static void DecodeDVString( ref string promptBoxTitle )
		{
			if ( promptBoxTitle.Length == 1 && promptBoxTitle[ 0 ] == '\0' )
				promptBoxTitle = string.Empty;
		}
		#endregion // DecodeDVString

		#region EncodeDVString
		/// <summary>
		/// Null and empty both become one null character, the inverse of DecodeDVString, so an
		/// empty text reloads as empty.
		/// </summary>
		private static void EncodeDVString( ref string promptBoxTitle )
		{
			if ( string.IsNullOrEmpty( promptBoxTitle ) )
				promptBoxTitle = "\0";
		}
		#endregion // EncodeDVString

		#endregion // Private Methods

		#endregion // Methods


		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.DV; } }

		#endregion // Type

		#endregion // Properties

	}

	#endregion
}
