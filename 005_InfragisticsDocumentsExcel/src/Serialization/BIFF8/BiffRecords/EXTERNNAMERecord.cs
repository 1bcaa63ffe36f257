/*
 * Maps a name in an external workbook, add-in, OLE link or DDE link to and from a record. For OLE
 * and DDE links, Load reads an item name and registers both a named reference and a link item
 * carrying flag bits. Otherwise it reads a sheet index, the name and a formula, and attaches the
 * formula to a named reference scoped to the workbook reference or to one of its sheets. Save
 * takes the named reference from the context stack, derives flags from the link item it finds or
 * creates, and writes either the OLE layout or the sheet-scoped layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class EXTERNNAMERecord

	internal class EXTERNNAMERecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The buffer and index persist across the FromBuffer reads, so each read continues
			// where the last one stopped.
			byte[] buffer = new byte[0];
			int index = 0;

			ushort flags = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref buffer, ref index);
			bool fBuiltIn = Utilities.TestBit(flags, 0);
			bool isOle = Utilities.TestBit(flags, 1);
			bool isOleOrDde = Utilities.TestBit(flags, 2);
			bool fIsDde = Utilities.TestBit(flags, 3);
			bool fIconified = Utilities.TestBit(flags, 4);
			
			if ( loadManager.CurrentExternalWorkbookReference is OleLinkWorkbookReference || loadManager.CurrentExternalWorkbookReference is DdeLinkWorkbookReference )
			{
				uint ixals = loadManager.CurrentRecordStream.ReadUInt32FromBuffer( ref buffer, ref index );
				string name = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.EightBit, ref buffer, ref index ).UnformattedString;

				// The named reference is registered with the workbook reference as its scope, and
				// the item added next holds the flag bits for this link.
				loadManager.CurrentExternalWorkbookReference.GetNamedReference( name, loadManager.CurrentExternalWorkbookReference, true );

				OleLinkWorkbookReference oleRef = loadManager.CurrentExternalWorkbookReference as OleLinkWorkbookReference;
				if ( oleRef != null )
				{
					oleRef.Items.Add( new OleItem( name, false, isOle, isOleOrDde ) );
				}
				else
				{
					// Reached only for a DDE link, since the enclosing test admits only OLE and
					// DDE references, so ddeRef is not null here.
					DdeLinkWorkbookReference ddeRef = loadManager.CurrentExternalWorkbookReference as DdeLinkWorkbookReference;
					ddeRef.Items.Add( new DdeItem( name, fIsDde, isOle, isOleOrDde ) );
				}
			}
			else
			{
				// cce is a 1-based sheet index, with 0 meaning the whole external workbook; see
				// the scope choice below.
				ushort cce = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );
				ushort reserved = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );

				List<WorkbookReferenceBase> refs = loadManager.WorkbookReferences;
				// The name belongs to the most recently added workbook reference, so the record
				// that added that reference must already have been loaded.
				WorkbookReferenceBase reference = refs[ refs.Count - 1 ];

				string name = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.EightBit, ref buffer, ref index ).UnformattedString;
				// Add-in names stored with the future-function prefix lose it here, the inverse of
				// Save, which adds the prefix for functions that need it.
				if ( reference is AddInFunctionsWorkbookReference && name.StartsWith( FormulaUtilities.XLSXFormulaStringGenerator.FutureFunctionNamePrefix ) )
					name = name.Substring( FormulaUtilities.XLSXFormulaStringGenerator.FutureFunctionNamePrefix.Length );

				SingleTargetFormula rgce = (SingleTargetFormula)loadManager.LoadFormula(FormulaType.ExternalNamedReferenceFormula, ref buffer, ref index);

				object scope = reference;
				// For example, cce 3 scopes the name to worksheet reference 2, while cce 0 keeps
				// the workbook reference as the scope.
				if ( cce > 0 )
				{
					scope = reference.GetWorksheetReference( cce - 1 );
				}

				if ( fBuiltIn )
				{
					// A built-in name is stored as one character whose code is the BuiltInName
					// value, and Save writes it the same way.
					name = NamedReferenceBase.NameFromBuiltInName( (BuiltInName)name[ 0 ] );
				}

				NamedReferenceBase namedReference = reference.GetNamedReference( name, scope, true );
				namedReference.SetFormulaInternal( rgce, false );
			}
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			NamedReferenceBase namedReference = saveManager.ContextStack.Get<NamedReferenceBase>( );
			// Names without a formula produce no record, but for add-in functions.
			if ( namedReference == null || ( namedReference.FormulaInternal == null && namedReference.Type != NameType.AddInFunctionName ) )
				return;

			// All four flags stay false for a name that is neither an OLE link nor a DDE link.
			bool advise = false;
			bool preferPict = false;
			bool isOle = false;
			bool isOleOrDdeReference = false;

			OleLinkNamedReference oleRef = namedReference as OleLinkNamedReference;
			if ( oleRef != null )
			{
				isOleOrDdeReference = true;
				OleLinkWorkbookReference workbookRef = oleRef.WorkbookReference as OleLinkWorkbookReference;
				if ( workbookRef != null )
				{
					// Items are matched by name, ignoring case under the invariant culture. If
					// none matches, a new item is created and added to the link, so the record has
					// flags to draw from.
					OleItem item = workbookRef.Items.FirstOrDefault( i => Core.StringUtilities.StringComparerInvariantCultureIgnoreCase.Equals( i.Name, oleRef.Name ) );

					if ( item == null )
					{
						item = new OleItem( oleRef.Name, false, true, false );
						workbookRef.Items.Add( item );
					}

					advise = item.Advise;
					preferPict = item.PreferPic;
				}
			}
			else if ( namedReference is DdeLinkNamedReference )
			{
				DdeLinkNamedReference ddeRef = (DdeLinkNamedReference)namedReference;
				DdeLinkWorkbookReference workbookRef = ddeRef.WorkbookReference as DdeLinkWorkbookReference;
				if ( workbookRef != null )
				{
					DdeItem item = workbookRef.Items.FirstOrDefault( i => Core.StringUtilities.StringComparerInvariantCultureIgnoreCase.Equals( i.Name, ddeRef.Name ) );

					if ( item == null )
					{
						// A new DDE item gets true as its second argument only for the name
						// StdDocumentName.
						item = new DdeItem( ddeRef.Name, ddeRef.Name == "StdDocumentName", false, false );
						workbookRef.Items.Add( item );
					}

					advise = item.Advise;
					preferPict = item.PreferPic;
					isOle = item.Ole;
				}
			}

			string name = namedReference.Name;
			if ( namedReference.IsBuiltIn )
			{
				name = ( (char)(int)namedReference.BuiltInName ).ToString( );
			}

			// Only add-in function names are looked up as functions; the prefix is added when the
			// function reports that it needs one in this format.
			FormulaUtilities.Function function = namedReference.Type == NameType.AddInFunctionName ? FormulaUtilities.Function.GetFunction( name ) : null;
			if ( function != null && function.NeedsFutureFunctionPrefixInXls )
				name = FormulaUtilities.XLSXFormulaStringGenerator.FutureFunctionNamePrefix + name;

			// For example, a built-in name with advise set gives 0x0003, and an OLE link with
			// neither advise nor preferPict gives 0x0010.
			ushort flags = 0;

			if ( namedReference.IsBuiltIn )
				Utilities.SetBit( ref flags, true, 0 );
			if ( advise )
				Utilities.SetBit( ref flags, true, 1 );
			if ( preferPict )
				Utilities.SetBit( ref flags, true, 2 );
			if ( isOle )
				Utilities.SetBit( ref flags, true, 3 );
			if ( isOleOrDdeReference )
				Utilities.SetBit( ref flags, true, 4 );


			saveManager.CurrentRecordStream.Write( flags );
			// OLE object names have a 32-bit zero before the name and no formula. All other names
			// have the sheet-index word, a reserved word, the name, and then a formula or a zero
			// size.
			if ( namedReference.Type == NameType.OleObject )
			{
				saveManager.CurrentRecordStream.Write( (uint)0 );
				saveManager.CurrentRecordStream.Write( name, LengthType.EightBit );
			}
			else
			{
				if ( namedReference.Scope is WorkbookReferenceBase || namedReference.Scope is Workbook )
				{
					saveManager.CurrentRecordStream.Write( (ushort)0 );
				}
				else
				{
					WorksheetReference wr = (WorksheetReference)namedReference.Scope;
					// The sheet index is stored 1-based, so sheet 0 is written as 1, matching the
					// cce - 1 in Load.
					saveManager.CurrentRecordStream.Write( (ushort)( wr.FirstWorksheetIndex + 1 ) );
				}
				saveManager.CurrentRecordStream.Write( (ushort)0 );
				saveManager.CurrentRecordStream.Write( name, LengthType.EightBit );

				// A name without a formula, which the guard at the top allows only for add-in
				// functions, gets a zero size in place of the formula.
				if ( namedReference.FormulaInternal == null )
					saveManager.CurrentRecordStream.Write( (ushort)0 );
				else
					saveManager.SaveFormula( namedReference.FormulaInternal, true, true, true );
			}
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#endregion // Methods

		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.EXTERNNAME; } }

		#endregion // Type

		#endregion // Properties
	}

	#endregion
}
