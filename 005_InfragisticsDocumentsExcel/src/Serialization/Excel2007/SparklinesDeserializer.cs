/*
 * Reads the sparkline groups stored in a worksheet part's XML and rebuilds the worksheet's
 * sparkline groups from them, driven by callbacks the worksheet part manager fires as elements
 * open and as their children finish. Opening sparklineGroups pushes a new deserializer onto the
 * part manager's context stack. Each sparklineGroup and sparkline element pushes a record there
 * too, and color, formula and reference elements fetch the record of the needed type from that
 * stack and fill it. A flag on the deserializer marks when reading is inside a sparklines list, so
 * a formula lands on the sparkline and not on its group. When the children of sparklineGroups are
 * done, Commit replaces the worksheet's groups with ones built from the collected records.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Sparklines;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// One instance lives for one sparklineGroups element and holds the group records gathered
	/// under it until Commit turns them into worksheet objects.
	/// </summary>
	internal class SparklinesDeserializer
	{
		/// <summary>
		/// Bit flags for where the reader currently is inside the sparkline XML.
		/// </summary>
		[Flags]
		private enum ContextFlags
		{
			None = 0,
			/// <summary>
			/// Set by LoadSparklines and cleared by LoadSparklinesEnd, so it is on only between a
			/// sparklines start tag and the end of its children.
			/// </summary>
			Sparklines = 1,
		}

		/// <summary>
		/// Every element key below is this namespace followed by the local element name, and the
		/// same string is used both to register a callback and to pick the target property in
		/// LoadColorHelper.
		/// </summary>
		private const string SparklineNamespace = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/";

		/// <summary>
		/// These are constants because LoadColorHelper switches on them, and a switch case label
		/// must be a compile-time constant.
		/// </summary>
		private const string ElementColorAxisNode = SparklineNamespace + "colorAxis";
		private const string ElementColorFirstNode = SparklineNamespace + "colorFirst";
		private const string ElementColorHighNode = SparklineNamespace + "colorHigh";
		private const string ElementColorLastNode = SparklineNamespace + "colorLast";
		private const string ElementColorLowNode = SparklineNamespace + "colorLow";
		private const string ElementColorMarkersNode = SparklineNamespace + "colorMarkers";
		private const string ElementColorNegativeNode = SparklineNamespace + "colorNegative";
		private const string ElementColorSeriesNode = SparklineNamespace + "colorSeries";

		private Worksheet _worksheet;
		/// <summary>
		/// Group records in the order their sparklineGroup elements were read, and that order is
		/// kept by Commit.
		/// </summary>
		private List<CT_SparklineGroup> _groups;
		
		private ContextFlags _contextFlags;

		public SparklinesDeserializer( Worksheet worksheet )
		{
			this._worksheet = worksheet;
		}

		/// <summary>
		/// Reports whether the Sparklines bit is set in the current context flags.
		/// </summary>
		private bool IsDeserializingSparklines
		{
			get
			{
				return ( this._contextFlags & ContextFlags.Sparklines ) == ContextFlags.Sparklines;
			}
		}

		/// <summary>
		/// Created on first access, so a sparklineGroups element with no groups still gives Commit
		/// an empty list, and the worksheet's groups end up cleared.
		/// </summary>
		public List<CT_SparklineGroup> Groups
		{
			get
			{
				if ( this._groups == null )
				{
					this._groups = new List<CT_SparklineGroup>();
				}

				return _groups;
			}
		}

		#region Helper Methods

		/// <summary>
		/// Looks up the deserializer pushed by LoadSparklineGroups and returns null when the stack
		/// holds none, which every callback treats as "not inside sparklineGroups" and stops.
		/// </summary>
		private static SparklinesDeserializer GetDeserializer( ObjectModelWorksheetPartManager partManager, bool assert = true )
		{
			SparklinesDeserializer deserializer = partManager.ContextStack.Get<SparklinesDeserializer>();

			if ( deserializer == null )
				return null;

			return deserializer;
		}

		/// <summary>
		/// Generic form of the same lookup for the group and sparkline records, returning
		/// default(T), which is null for these classes, when none is found.
		/// </summary>
		private static T Get<T>( ObjectModelWorksheetPartManager partManager, bool assert = true )
		{
			T retVal = partManager.ContextStack.Get<T>();

			if ( retVal == null )
				return default( T );

			return retVal;
		}

		#endregion Helper Methods

		#region RegisterElementCallbacks

		/// <summary>
		/// Wires each sparkline element name to its handler, giving start callbacks for all of them
		/// and end callbacks only for the two container elements whose closing changes state.
		/// </summary>
		public static void RegisterElementCallbacks( ObjectModelWorksheetPartManager wsPartManager )
		{
			// sparklineGroups

			wsPartManager.RegisterOnElementLoadedCallback( SparklineNamespace + "sparklineGroups", LoadSparklineGroups, true );
			// Running Commit on the end of the children, not on the start, makes sure every nested
			// group, color and sparkline has been read first.
			wsPartManager.RegisterOnChildrenLoadedCallback( SparklineNamespace + "sparklineGroups", LoadSparklineGroupsEnd, true );

			// sparklineGroup

			wsPartManager.RegisterOnElementLoadedCallback( SparklineNamespace + "sparklineGroup", LoadSparklineGroup, true );

			// colorAxis

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorAxisNode, LoadColorAxis, true );

			// colorFirst

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorFirstNode, LoadColorFirst, true );

			// colorHigh

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorHighNode, LoadColorHigh, true );

			// colorLast

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorLastNode, LoadColorLast, true );

			// colorLow

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorLowNode, LoadColorLow, true );

			// colorMarkers

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorMarkersNode, LoadColorMarkers, true );

			// colorNegative

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorNegativeNode, LoadColorNegative, true );

			// colorSeries

			wsPartManager.RegisterOnElementLoadedCallback( ElementColorSeriesNode, LoadColorSeries, true );

			// sparklines

			wsPartManager.RegisterOnElementLoadedCallback( SparklineNamespace + "sparklines", LoadSparklines, true );
			// Clearing the flag here makes a later formula outside the list go back to the group.
			wsPartManager.RegisterOnChildrenLoadedCallback( SparklineNamespace + "sparklines", LoadSparklinesEnd, true );

			// sparkline

			wsPartManager.RegisterOnElementLoadedCallback( SparklineNamespace + "sparkline", LoadSparkline, true );
		}

		#endregion RegisterElementCallbacks

		#region LoadSparklines

		#region LoadSparklineGroups

		/// <summary>
		/// Creates a fresh deserializer for the current worksheet and pushes it, making it visible
		/// to every nested callback through the context stack.
		/// </summary>
		public static void LoadSparklineGroups( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
			SparklinesDeserializer deserializer = new SparklinesDeserializer( worksheetPartManager.Worksheet );

			worksheetPartManager.ContextStack.Push( deserializer );
		}

		public static void LoadSparklineGroupsEnd( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;

			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager );
			if ( deserializer == null )
				return;

			// Hands the collected records and the workbook load manager to Commit, which writes
			// the result onto the worksheet.
			deserializer.Commit( deserializer._worksheet, worksheetPartManager.ExcelDocumentManager.LoadManager );
		}

		#endregion LoadSparklineGroups

		#region LoadSparklineGroup

		/// <summary>
		/// Reads one group's attributes into a new record, adds it to the deserializer's list and
		/// pushes it so that nested color and sparkline elements can find it.
		/// </summary>
		public static void LoadSparklineGroup( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;

			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager );
			if ( deserializer == null )
				return;

			double? manualMax;
			double? manualMin;
			double? lineWeight;
			ST_SparklineType? type;
			bool? dateAxis;
			ST_DispBlanksAs? displayEmptyCellsAs;
			bool? markers;
			bool? high;
			bool? low;
			bool? first;
			bool? last;
			bool? negative;
			bool? displayXAxis;
			bool? displayHidden;
			ST_SparklineAxisMinMax? minAxisType;
			ST_SparklineAxisMinMax? maxAxisType;
			bool? rightToLeft;

			// The nullable outputs are copied unchanged onto the record, so a value Read leaves
			// null stays null there.
			CT_SparklineGroup.Read( partManager,
				out manualMax, out manualMin, out lineWeight, out type, out dateAxis, out displayEmptyCellsAs,
				out markers, out high, out low, out first, out last, out negative, out displayXAxis, out displayHidden,
				out minAxisType, out maxAxisType, out rightToLeft );

			var sg = new CT_SparklineGroup()
			{
				DateAxis = dateAxis,
				DisplayEmptyCellsAs = displayEmptyCellsAs,
				DisplayHidden = displayHidden,
				DisplayXAxis = displayXAxis,
				First = first,
				High = high,
				Last = last,
				LineWeight = lineWeight,
				Low = low,
				ManualMax = manualMax,
				ManualMin = manualMin,
				Markers = markers,
				MaxAxisType = maxAxisType,
				MinAxisType = minAxisType,
				Negative = negative,
				RightToLeft = rightToLeft,
				Type = type
			};
			// Adding to Groups is what lets Commit see the group, and pushing it is what lets the
			// child callbacks reach it, so both steps are needed.
			deserializer.Groups.Add( sg );
			worksheetPartManager.ContextStack.Push( sg );
		}

		#endregion LoadSparklineGroup

		#region ColorHelper

		/// <summary>
		/// Reads the color attributes of the current element into a ColorInfo and stores it on the
		/// current group, choosing the property by elementName; for example, a colorHigh element
		/// arrives as ElementColorHighNode and sets sg.ColorHigh.
		/// </summary>
		public static void LoadColorHelper( XmlPartManagerBase partManager, string elementName )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager );
			if ( deserializer == null )
				return;

			// Returns quietly when no group record is on the stack, so a color element found
			// outside a sparklineGroup is dropped.
			CT_SparklineGroup sg = Get<CT_SparklineGroup>( worksheetPartManager );
			if ( sg == null )
				return;

			bool? auto;
			uint? indexed;
			ST_UnsignedIntHex? rgb;
			uint? theme;
			// Tint is read as a plain double, unlike the nullable fields beside it.
			double tint;

			SpreadsheetMLMain.ReadCT_ColorElement( partManager, elementName, out auto, out indexed, out rgb, out theme, out tint );

			var colorInfo = new ColorInfo()
			{
				Auto = auto,
				Indexed = indexed,
				RGB = rgb,
				Theme = theme,
				Tint = tint
			};

			// A name that matches no case leaves the group unchanged.
			switch (elementName)
			{
			case ElementColorAxisNode:
				sg.ColorAxis = colorInfo;
				break;
			case ElementColorFirstNode:
				sg.ColorFirst = colorInfo;
				break;
			case ElementColorLastNode:
				sg.ColorLast = colorInfo;
				break;
			case ElementColorHighNode:
				sg.ColorHigh = colorInfo;
				break;
			case ElementColorLowNode:
				sg.ColorLow = colorInfo;
				break;
			case ElementColorMarkersNode:
				sg.ColorMarkers = colorInfo;
				break;
			case ElementColorNegativeNode:
				sg.ColorNegative = colorInfo;
				break;
			case ElementColorSeriesNode:
				sg.ColorSeries = colorInfo;
				break;
			}
		}

		#endregion ColorHelper

		#region LoadColorAxis

		/// <summary>
		/// Each of these wrappers only binds its element name, because the registered callbacks
		/// take just the part manager.
		/// </summary>
		public static void LoadColorAxis( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorAxisNode );
		}

		#endregion LoadColorAxis

		#region LoadColorFirst

		public static void LoadColorFirst( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorFirstNode );
		}

		#endregion LoadColorFirst

		#region LoadColorHigh

		public static void LoadColorHigh( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorHighNode );
		}

		#endregion LoadColorHigh

		#region LoadColorLast

		public static void LoadColorLast( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorLastNode );
		}

		#endregion LoadColorLast

		#region LoadColorLow

		public static void LoadColorLow( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorLowNode );
		}

		#endregion LoadColorLow

		#region LoadColorMarkers

		public static void LoadColorMarkers( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorMarkersNode );
		}

		#endregion LoadColorMarkers

		#region LoadColorNegative

		public static void LoadColorNegative( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorNegativeNode );
		}

		#endregion LoadColorNegative

		#region LoadColorSeries

		public static void LoadColorSeries( XmlPartManagerBase partManager )
		{
			LoadColorHelper( partManager, ElementColorSeriesNode );
		}

		#endregion LoadColorSeries

		#region LoadSparklines

		/// <summary>
		/// Gives the current group a new sparkline list and turns on the Sparklines flag, so the
		/// sparkline and formula callbacks that follow know they are inside the list.
		/// </summary>
		public static void LoadSparklines( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager );
			if ( deserializer == null )
				return;

			CT_SparklineGroup sg = Get<CT_SparklineGroup>( worksheetPartManager );
			if ( sg == null )
				return;

			// LoadSparkline adds to this list, so it has to exist before any sparkline element is
			// handled.
			sg.Sparklines = new List<CT_Sparkline>();
			
			deserializer._contextFlags |= ContextFlags.Sparklines;
		}

		/// <summary>
		/// Turns the Sparklines flag off once the list's children are finished.
		/// </summary>
		public static void LoadSparklinesEnd( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;

			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager );
			if ( deserializer == null )
				return;

			deserializer._contextFlags &= ~ContextFlags.Sparklines;
		}
		#endregion LoadSparklines

		#region LoadSparkline

		/// <summary>
		/// Creates a record for one sparkline, pushes it so LoadF and LoadSqref can fill it, and
		/// adds it to the current group's list set up by LoadSparklines.
		/// </summary>
		public static void LoadSparkline( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;

			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager );
			if ( deserializer == null )
				return;

			CT_SparklineGroup sg = Get< CT_SparklineGroup >( worksheetPartManager );
			if ( sg == null )
				return;

			var sparkline = new CT_Sparkline();
			worksheetPartManager.ContextStack.Push( sparkline );
			sg.Sparklines.Add( sparkline );
		}

		#endregion LoadSparkline

		#region LoadF

		/// <summary>
		/// Stores the text of a formula element on the current sparkline when the Sparklines flag
		/// is on, or on the current group otherwise. It returns false when there is no deserializer
		/// or no target record, and true once the text is stored.
		/// </summary>
		public static bool LoadF( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager, false );
			if ( deserializer == null )
			{
				return false;
			}

			String s = null;
			Excel2006Main.ReadFElement( partManager, out s );

			// The same test IsDeserializingSparklines makes, written out on the flags field.
			if ( ( deserializer._contextFlags & ContextFlags.Sparklines ) == ContextFlags.Sparklines )
			{
				CT_Sparkline sparkline = Get<CT_Sparkline>( worksheetPartManager );
				if ( sparkline == null )
					return false;

				sparkline.F = s;
			}
			else
			{
				CT_SparklineGroup fillingSpreadsheet = Get<CT_SparklineGroup>( worksheetPartManager );
				if ( fillingSpreadsheet == null )
					return false;

				fillingSpreadsheet.F = s;
			}

			return true;
		}

		#endregion LoadF

		#region LoadSqref

		/// <summary>
		/// Reads a reference element for the current sparkline and stores its text as a list of
		/// entries, returning false when there is no deserializer or no sparkline on the stack.
		/// </summary>
		public static bool LoadSqref( XmlPartManagerBase partManager )
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
			SparklinesDeserializer deserializer = GetDeserializer( worksheetPartManager, false );
			if ( deserializer == null )
			{
				return false;
			}

			CT_Sparkline sl = Get<CT_Sparkline>( worksheetPartManager );
			if ( sl == null )
				return false;

			String s = null;
			
			Excel2006Main.ReadSqrefElement( partManager, out s );

			// ParseList with an identity projection splits the text into its entries and keeps
			// each one as a string.
			var refs = XmlNamespaceDefinitionBase.ParseList<String>( s, x => x );

			sl.Sqref = new CT_Sqref() { Text = refs };

			return true;
		}

		#endregion LoadSqref

		#endregion LoadSparklines

		#region Commit

		/// <summary>
		/// Builds one SparklineGroup per collected record, in list order, each initialized from its
		/// record with the worksheet and load manager, and then loads the whole set into the
		/// worksheet's collection.
		/// </summary>
		private void Commit( Worksheet ws, WorkbookLoadManagerExcel2007 loadManager )
		{
			// Clearing first means the worksheet ends up with exactly the groups read here, even
			// when the list is empty.
			ws.SparklineGroups.Clear();
			
			SparklineGroup sg = null;
			List< SparklineGroup > _sgs = new List<SparklineGroup>( this.Groups.Count );
			foreach ( CT_SparklineGroup ct_sg in Groups )
			{
				sg = new SparklineGroup( ws );
				sg.InitializeFrom( ct_sg, ws, loadManager );

				_sgs.Add( sg );
			}

			ws.SparklineGroups.InitializeFrom( _sgs );
		}

		#endregion Commit

	}
}
