/*
 * Builds the fill, line, effect and underline objects of a chart's DrawingML properties as a chart
 * part is read, with one static handler for each element. Each handler casts the part manager and
 * finds the object the element belongs to. It does this either with
 * SerializationUtils.GetISupportSetPropertyImpl over a list of accepted owner types or with Get
 * for a single type, and it returns with no change when nothing is found. It then creates or reads
 * the new object and attaches it to that owner through SetProperty or a property. Most handlers
 * also pass the object to Push so that handlers for nested elements can find it with Get. This
 * means a container handler such as LoadGradFill, LoadGsLst or LoadBlipFill must run before the
 * handlers of its children.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
		#region Methods

		#region Public

		#region Static

		#region LoadSolidFill

		/// <summary>
		/// Handles a solid fill. It accepts any of the six listed owner types, stores an empty
		/// CT_SolidColorFillProperties under the solid-fill id and pushes it, so that handlers for
		/// elements nested in the fill can reach it with Get.
		/// </summary>
		public static void LoadSolidFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager objectModelChartPartManager = partManager as ObjectModelChartPartManager;
			// The type list decides which objects a solid fill may attach to. If no object of
			// these types is found, the lookup yields null and the element is dropped.
			ISupportSetProperty succeedingisourcesetproperty = SerializationUtils.GetISupportSetPropertyImpl( objectModelChartPartManager, new[] {
													typeof( CT_FillEffect ), 
													typeof( CT_FillOverlayEffect ),
													typeof( CT_TextCharacterProperties_DML ),													
													typeof( CT_LineProperties_DML ),
													typeof( CT_TextUnderlineFillGroupWrapper ),
													typeof( CT_ShapeProperties_DML ) }, false );
			// With no owner found, nothing is attached or pushed, so child handlers that look for
			// a solid fill get nothing from this element.
			if ( succeedingisourcesetproperty == null )
				return;

			// The solid fill starts empty because no attributes are read for it here, unlike the
			// gradient and pattern fills.
			CT_SolidColorFillProperties ct_solidcolorfillproperties = new CT_SolidColorFillProperties();
			succeedingisourcesetproperty.SetProperty( ElementPropertyIds.SolidColorFillProperties_SolidFill, ct_solidcolorfillproperties );
			Push( objectModelChartPartManager, ct_solidcolorfillproperties );
		}

		#endregion // LoadSolidFill

		#region LoadGradFill

		/// <summary>
		/// Handles a gradient fill. It reads the flip and rotate-with-shape attributes, then
		/// creates the object that LoadGsLst, LoadLin, LoadPath, LoadTileRect and LoadGs later
		/// fetch with Get.
		/// </summary>
		public static void LoadGradFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager objectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty succeedingisourcesetproperty = SerializationUtils.GetISupportSetPropertyImpl( objectModelChartPartManager, new[] {
													typeof( CT_FillEffect ), 
													typeof( CT_FillOverlayEffect ),
													typeof( CT_TextCharacterProperties_DML ),													
													typeof( CT_LineProperties_DML ),
													typeof( CT_TextUnderlineFillGroupWrapper ),
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( succeedingisourcesetproperty == null )
				return;

			ST_TileFlipMode? nullableST_TileFlipMode;
			bool? nullableBOOL;
            // Read only fills the two out values. They are nullable and are copied to the new
            // object as they are, so whatever Read leaves unset stays unset on the gradient.
            CT_GradientFillProperties.Read( partManager, out nullableST_TileFlipMode, out nullableBOOL );			 
			CT_GradientFillProperties ct_gradientfillproperties = new CT_GradientFillProperties()
            {
                Flip = nullableST_TileFlipMode,
                RotWithShape = nullableBOOL
            };
			// The gradient is attached to its owner before it is pushed, so the owner holds it
			// even when the element has no children.
			succeedingisourcesetproperty.SetProperty( ElementPropertyIds.GradientFillProperties_GradFill, ct_gradientfillproperties );
			Push( objectModelChartPartManager, ct_gradientfillproperties );
		}

		#endregion // LoadGradFill

		#region LoadBlipFill

		/// <summary>
		/// Handles a picture fill. Its owner list has five types and leaves out
		/// CT_LineProperties_DML, which the solid, gradient and pattern fills accept, so line
		/// properties are not an owner this handler can attach to.
		/// </summary>
		public static void LoadBlipFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager objectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty succeedingisourcesetproperty = SerializationUtils.GetISupportSetPropertyImpl( objectModelChartPartManager, new[] {
													typeof( CT_FillEffect ), 
													typeof( CT_FillOverlayEffect ),
													typeof( CT_TextCharacterProperties_DML ),																										
													typeof( CT_TextUnderlineFillGroupWrapper ),
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( succeedingisourcesetproperty == null )
				return;

			// Unlike the solid fill, this object is built by CT_BlipFillProperties_DML.Read from
			// the part manager. The pushed object is what LoadSrcRect, LoadTile and LoadStretch
			// later fetch with Get.
			CT_BlipFillProperties_DML ct_blipFillProperties = CT_BlipFillProperties_DML.Read( objectModelChartPartManager );
			succeedingisourcesetproperty.SetProperty( ElementPropertyIds.BlipFillProperties_BlipFill, ct_blipFillProperties );
			Push( objectModelChartPartManager, ct_blipFillProperties );
		}

		#endregion // LoadBlipFill

		#region LoadPattFill

		/// <summary>
		/// Handles a pattern fill. It reads the preset pattern attribute first, then pushes the
		/// object so that LoadFgClr and LoadBgClr can later give it its foreground and background
		/// colours.
		/// </summary>
		public static void LoadPattFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager objectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty succeedingisourcesetproperty = SerializationUtils.GetISupportSetPropertyImpl( objectModelChartPartManager, new[] {
													typeof( CT_FillEffect ), 
													typeof( CT_FillOverlayEffect ),
													typeof( CT_TextCharacterProperties_DML ),													
													typeof( CT_LineProperties_DML ),
													typeof( CT_TextUnderlineFillGroupWrapper ),
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( succeedingisourcesetproperty == null )
				return;

			ST_PresetPatternVal? nullableST_PresetPatternVal;
			// The preset comes back as a nullable value, so an unset preset stays null on Prst.
			CT_PatternFillProperties.Read( objectModelChartPartManager, out nullableST_PresetPatternVal );			
			CT_PatternFillProperties ct_patternfillproperties = new CT_PatternFillProperties()
            {
                Prst = nullableST_PresetPatternVal
            };
			succeedingisourcesetproperty.SetProperty( ElementPropertyIds.PatternFillProperties_PattFill, ct_patternfillproperties );
			Push( objectModelChartPartManager, ct_patternfillproperties );
		}

		#endregion // LoadPattFill

		#region LoadGrpFill

		/// <summary>
		/// Handles a group fill. It uses the same five owner types as LoadBlipFill, so it also
		/// cannot attach to line properties.
		/// </summary>
		public static void LoadGrpFill( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager objectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty succeedingisourcesetproperty = SerializationUtils.GetISupportSetPropertyImpl( objectModelChartPartManager, new[] {
													typeof( CT_FillEffect ), 
													typeof( CT_FillOverlayEffect ),
													typeof( CT_TextCharacterProperties_DML ),																										
													typeof( CT_TextUnderlineFillGroupWrapper ),
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( succeedingisourcesetproperty == null )
				return;

			// No attributes are read for a group fill, so an empty object is attached and pushed.
			CT_GroupFillProperties ct_groupfillproperties = new CT_GroupFillProperties();
			succeedingisourcesetproperty.SetProperty( ElementPropertyIds.BlipFillProperties_GrpFill, ct_groupfillproperties );
			Push( objectModelChartPartManager, ct_groupfillproperties );
		}

		#endregion // LoadGrpFill

		#region LoadGsLst

		/// <summary>
		/// Starts the stop list of the gradient fill found with Get. When no gradient is found, for
		/// example for a stop list outside a gradient, it returns without creating anything.
		/// </summary>
		public static void LoadGsLst( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties gradientFillProperties = Get<CT_GradientFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( gradientFillProperties == null )
				return;

			// Gs begins as an empty list so the stop list exists before any stop arrives. LoadGs
			// calls Add on GsLst for each stop, so this handler must run before the first stop.
			CT_GradientStopList gradientStopList = new CT_GradientStopList()
            {
                Gs = new List<CT_GradientStop>()
            };
			// Assigning a new list replaces any stop list the gradient already held, so a second
			// stop-list element starts the stops over.
			gradientFillProperties.GsLst = gradientStopList;
			Push( partManagerAsObjectModelChartPartManager, gradientStopList );
		}

		#endregion // LoadGsLst

		#region LoadLin

		/// <summary>
		/// Reads a linear gradient's angle and scaled flag and stores them on the gradient fill
		/// found with Get. The object is attached through SetProperty but not pushed, so no later
		/// handler fetches it.
		/// </summary>
		public static void LoadLin( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties gradientFillProperties = Get<CT_GradientFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( gradientFillProperties == null )
				return;

			int? nullableANGLE;
			bool? nullableBool;
            CT_LinearShadeProperties.Read( partManager, out nullableANGLE, out nullableBool );			
			CT_LinearShadeProperties ct_linearshadeproperties = new CT_LinearShadeProperties()
			{
				Ang = nullableANGLE,
				Scaled = nullableBool
			};
			gradientFillProperties.SetProperty( ElementPropertyIds.LinearShadeProperties_Lin, ct_linearshadeproperties );
		}

		#endregion // LoadLin

		#region LoadPath

		/// <summary>
		/// Reads a path gradient's shade type and attaches it to the gradient. Unlike LoadLin it is
		/// pushed, because LoadFillToRect fetches it with Get to set FillToRect.
		/// </summary>
		public static void LoadPath( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties gradientFillProperties = Get<CT_GradientFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( gradientFillProperties == null )
				return;

			ST_PathShadeType? nullableST_PathShadeType;
			CT_PathShadeProperties.Read( partManagerAsObjectModelChartPartManager, out nullableST_PathShadeType );			
			CT_PathShadeProperties ct_pathshadeproperties = new CT_PathShadeProperties()
            {
                Path = nullableST_PathShadeType
            };
			gradientFillProperties.SetProperty( ElementPropertyIds.PathShadeProperties_Path, ct_pathshadeproperties );
			Push( partManagerAsObjectModelChartPartManager, ct_pathshadeproperties );
		}

		#endregion // LoadPath

		#region LoadTileRect

		/// <summary>
		/// Reads the gradient's tile rectangle with DMLUtils.Read_CT_RelativeRect and assigns it
		/// straight to TileRect instead of using SetProperty. It then pushes the rectangle.
		/// </summary>
		public static void LoadTileRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties gradientFillProperties = Get<CT_GradientFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( gradientFillProperties == null )
				return;

			CT_RelativeRect relativeRect = DMLUtils.Read_CT_RelativeRect( partManagerAsObjectModelChartPartManager );			
			gradientFillProperties.TileRect = relativeRect;
			Push( partManagerAsObjectModelChartPartManager, relativeRect );
		}

		#endregion // LoadTileRect

		#region LoadGs

		/// <summary>
		/// Loads one gradient stop. It reads its position, appends the stop to the gradient's stop
		/// list and pushes it so handlers for elements nested in the stop can reach it.
		/// </summary>
		public static void LoadGs( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_GradientFillProperties gradientFillProperties = Get<CT_GradientFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( gradientFillProperties == null )
				return;

			// Unlike the other attributes read in this file, the position is not nullable, so
			// every stop carries a Pos value from Read.
			ST_PositiveFixedPercentage positiveFixedPercentage;
			CT_GradientStop.Read( partManagerAsObjectModelChartPartManager, out positiveFixedPercentage );			
			CT_GradientStop ct_gradientstop = new CT_GradientStop()
            {
                Pos = positiveFixedPercentage
            };
			// Stops are appended in the order the handler runs, so three stops read as 0, 50000
			// and 100000 stay in that order in the list. GsLst must already have been set by
			// LoadGsLst.
			gradientFillProperties.GsLst.Add( ct_gradientstop );
			Push( partManagerAsObjectModelChartPartManager, ct_gradientstop );
		}

		#endregion // LoadGs

		#region LoadFillToRect

		/// <summary>
		/// Sets the fill-to rectangle on the path gradient pushed by LoadPath. If no path gradient
		/// is found, the rectangle is not read at all.
		/// </summary>
		public static void LoadFillToRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_PathShadeProperties pathShadeProperties = Get<CT_PathShadeProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( pathShadeProperties == null )
				return;
		
			CT_RelativeRect relativeRect = DMLUtils.Read_CT_RelativeRect( partManagerAsObjectModelChartPartManager );
			// The rectangle is complete once read, so it is assigned but not pushed.
			pathShadeProperties.FillToRect = relativeRect;            
		}

		#endregion // LoadFillToRect

		#region LoadSrcRect

		/// <summary>
		/// Sets the source rectangle of the picture fill pushed by LoadBlipFill. The rectangle is
		/// read only after the picture fill is found.
		/// </summary>
		public static void LoadSrcRect( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_BlipFillProperties_DML blipFillProperties_DML = Get<CT_BlipFillProperties_DML>( partManagerAsObjectModelChartPartManager, false );
			if ( blipFillProperties_DML == null )
				return;
		
			CT_RelativeRect relativeRect = DMLUtils.Read_CT_RelativeRect( partManagerAsObjectModelChartPartManager );			
			blipFillProperties_DML.SrcRect = relativeRect;            
		}

		#endregion // LoadSrcRect

		#region LoadTile

		/// <summary>
		/// Gives the picture fill an empty tile-info object through SetProperty. Unlike
		/// LoadStretch, nothing is read from the part manager and the object is not pushed.
		/// </summary>
		public static void LoadTile( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_BlipFillProperties_DML blipFillProperties_DML = Get<CT_BlipFillProperties_DML>( partManagerAsObjectModelChartPartManager, false );
			if ( blipFillProperties_DML == null )
				return;
			
			CT_TileInfoProperties tileRect = new CT_TileInfoProperties();
			blipFillProperties_DML.SetProperty( ElementPropertyIds.BlipFillProperties_Tile, tileRect );
		}

		#endregion // LoadTile

		#region LoadStretch

		/// <summary>
		/// Gives the picture fill an empty stretch object and pushes it, because LoadFillRect
		/// fetches it with Get to set its rectangle.
		/// </summary>
		public static void LoadStretch( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_BlipFillProperties_DML blipFillProperties_DML = Get<CT_BlipFillProperties_DML>( partManagerAsObjectModelChartPartManager, false );
			if ( blipFillProperties_DML == null )
				return;
			
			CT_StretchInfoProperties tileRect = new CT_StretchInfoProperties();
			blipFillProperties_DML.SetProperty( ElementPropertyIds.BlipFillProperties_Stretch, tileRect );
			Push( partManagerAsObjectModelChartPartManager, tileRect );
		}

		#endregion // LoadStretch

		#region LoadFillRect

		/// <summary>
		/// Sets the fill rectangle of the stretch object pushed by LoadStretch, and returns when no
		/// stretch object is found.
		/// </summary>
		public static void LoadFillRect( XmlPartManagerBase partManager )
		{			
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_StretchInfoProperties stretchInfoProperties = Get<CT_StretchInfoProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( stretchInfoProperties == null )
				return;

			CT_RelativeRect relativeRect = DMLUtils.Read_CT_RelativeRect( partManagerAsObjectModelChartPartManager );			
			stretchInfoProperties.FillRect = relativeRect;			
		}

		#endregion // LoadFillRect

		#region LoadFgClr

		/// <summary>
		/// Creates the pattern fill's foreground colour as an empty CT_Color_DML and pushes it, so
		/// handlers for the nested colour element can fill it in.
		/// </summary>
		public static void LoadFgClr( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_PatternFillProperties patternFillProperties = Get<CT_PatternFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( patternFillProperties == null )
				return;
			
			CT_Color_DML color = new CT_Color_DML();
			// Each call assigns a new object, so a second foreground element replaces the first
			// colour.
			patternFillProperties.FgClr = color;
			Push( partManagerAsObjectModelChartPartManager, color );
		}

		#endregion // LoadFgClr

		#region LoadBgClr

		/// <summary>
		/// Works like LoadFgClr but sets the pattern fill's background colour. The two handlers
		/// differ only in the property they assign.
		/// </summary>
		public static void LoadBgClr( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_PatternFillProperties patternFillProperties = Get<CT_PatternFillProperties>( partManagerAsObjectModelChartPartManager, false );
			if ( patternFillProperties == null )
				return;

			CT_Color_DML color = new CT_Color_DML();
			patternFillProperties.BgClr = color;
			Push( partManagerAsObjectModelChartPartManager, color );
		}

		#endregion // LoadBgClr

		#region LoadClrFrom

		/// <summary>
		/// Creates the from colour of the colour-change effect found with Get, using the same
		/// empty-then-push steps as the pattern colours.
		/// </summary>
		public static void LoadClrFrom( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_ColorChangeEffect colorChangeEffect = Get<CT_ColorChangeEffect>( partManagerAsObjectModelChartPartManager, false );
			if ( colorChangeEffect == null )
				return;

			CT_Color_DML color_dml = new CT_Color_DML();
			colorChangeEffect.ClrFrom = color_dml;
			Push( partManagerAsObjectModelChartPartManager, color_dml );
		}

		#endregion // LoadClrFrom

		#region LoadClrTo

		/// <summary>
		/// Creates the to colour of the same colour-change effect. Together with LoadClrFrom it
		/// gives the effect both ends, each as a pushed, initially empty colour.
		/// </summary>
		public static void LoadClrTo( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_ColorChangeEffect colorChangeEffect = Get<CT_ColorChangeEffect>( partManagerAsObjectModelChartPartManager, false );
			if ( colorChangeEffect == null )
				return;

			CT_Color_DML color_dml = new CT_Color_DML();
			colorChangeEffect.ClrTo = color_dml;
			Push( partManagerAsObjectModelChartPartManager, color_dml );
		}

		#endregion //LoadClrTo

		#region LoadTab

		/// <summary>
		/// Reads one tab stop's position and alignment and appends it to the tab stop list found
		/// with Get. Stops keep the order in which they are read, and the stop is not pushed.
		/// </summary>
		public static void LoadTab( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_TextTabStopList textTabStopList = Get<CT_TextTabStopList>( partManagerAsObjectModelChartPartManager, false );
			if ( textTabStopList == null )
				return;

			int? nullableInt32;
			ST_TextTabAlignType? nullableST_TextTabAlignType;
			// Both values come back nullable and are copied as they are, so a stop may lack a
			// position or an alignment.
			CT_TextTabStop.Read( partManager, out nullableInt32, out nullableST_TextTabAlignType );
			CT_TextTabStop ct_TextTabStop = new CT_TextTabStop()
            {
                Algn = nullableST_TextTabAlignType,
                Pos  =  nullableInt32
            };			
			textTabStopList.Tab.Add( ct_TextTabStop );			
		}

		#endregion // LoadTab

		#region LoadLn

		/// <summary>
		/// Handles line properties. Only text character properties and shape properties are
		/// accepted owners, which is a narrower set than the fills use.
		/// </summary>
		public static void LoadLn ( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty succeedingisourcesetproperty = SerializationUtils.GetISupportSetPropertyImpl( partManagerAsObjectModelChartPartManager, new[] {
													typeof( CT_TextCharacterProperties_DML ),																										
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( succeedingisourcesetproperty == null )
				return;

			// The line object is read by CT_LineProperties_DML.Read and then pushed. This is what
			// lets LoadSolidFill, LoadGradFill and LoadPattFill, whose owner lists include
			// CT_LineProperties_DML, attach a fill to it.
			CT_LineProperties_DML lineProperties_DML = CT_LineProperties_DML.Read( partManagerAsObjectModelChartPartManager );
			succeedingisourcesetproperty.SetProperty( ElementPropertyIds.LineProperties_Ln, lineProperties_DML );
			Push( partManagerAsObjectModelChartPartManager, lineProperties_DML );
		}

		#endregion // LoadLn

		#region LoadEffectLst

		/// <summary>
		/// Attaches an empty effect list to a text character or shape properties owner and pushes
		/// it for the handlers of the individual effects.
		/// </summary>
		public static void LoadEffectLst( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty textcharacterproperties = SerializationUtils.GetISupportSetPropertyImpl( partManagerAsObjectModelChartPartManager, new[] {
													typeof( CT_TextCharacterProperties_DML ),																										
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( textcharacterproperties == null )
				return;

			CT_EffectList ct_effectlist = new CT_EffectList();
			textcharacterproperties.SetProperty( ElementPropertyIds.EffectProperties_EffectLst, ct_effectlist );
			Push( partManagerAsObjectModelChartPartManager, ct_effectlist );
		}

		#endregion // LoadEffectLst

		#region LoadEffectDag

		/// <summary>
		/// Works like LoadEffectLst with the same two owner types, but the effect container is read
		/// by CT_EffectContainer.Read and stored under the effect-DAG id.
		/// </summary>
		public static void LoadEffectDag(
			XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			ISupportSetProperty textcharacterproperties = SerializationUtils.GetISupportSetPropertyImpl( partManagerAsObjectModelChartPartManager, new[] {
													typeof( CT_TextCharacterProperties_DML ),																										
													typeof( CT_ShapeProperties_DML ) }, false );
			if ( textcharacterproperties == null )
				return;

			CT_EffectContainer fillProperties = CT_EffectContainer.Read( partManager );
			textcharacterproperties.SetProperty( ElementPropertyIds.EffectProperties_EffectDag, fillProperties );
			Push( partManagerAsObjectModelChartPartManager, fillProperties );
		}

		#endregion // LoadEffectDag

		#region LoadHighlight

		/// <summary>
		/// Creates an empty highlight colour on the text character properties found with Get and
		/// pushes it so its colour child can be filled in.
		/// </summary>
		public static void LoadHighlight ( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_TextCharacterProperties_DML textCharacterProperties = Get<CT_TextCharacterProperties_DML>( partManagerAsObjectModelChartPartManager, false );
			if ( textCharacterProperties == null )
				return;
			CT_Color_DML ct_color = new CT_Color_DML();
			textCharacterProperties.Highlight = ct_color;
			Push( partManagerAsObjectModelChartPartManager, ct_color );
		}

		#endregion // LoadHighlight

		#region LoadULnTx 

		/// <summary>
		/// Attaches an empty CT_TextUnderlineLineFollowText to the text character properties under
		/// the UlnTx id and pushes it.
		/// </summary>
		public static void LoadULnTx( 
			XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_TextCharacterProperties_DML textCharacterProperties = Get<CT_TextCharacterProperties_DML>( partManagerAsObjectModelChartPartManager, false );
			if ( textCharacterProperties == null )
				return;
			CT_TextUnderlineLineFollowText ct_unln = new CT_TextUnderlineLineFollowText();
			textCharacterProperties.SetProperty( ElementPropertyIds.TextCharacterProperties_UlnTx, ct_unln );
			Push( partManagerAsObjectModelChartPartManager, ct_unln );
		}

		#endregion // LoadULnTx

		#region LoadULn

		/// <summary>
		/// Reads underline line properties with the same CT_LineProperties_DML.Read used by LoadLn,
		/// but stores them under the underline id on the text character properties. Pushing the
		/// object lets the fill handlers that accept CT_LineProperties_DML attach the underline's
		/// fill.
		/// </summary>
		public static void LoadULn(
			XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerAsObjectModelChartPartManager = partManager as ObjectModelChartPartManager;
			CT_TextCharacterProperties_DML textCharacterProperties = Get<CT_TextCharacterProperties_DML>( partManagerAsObjectModelChartPartManager, false );
			if ( textCharacterProperties == null )
				return;
			CT_LineProperties_DML lineProperties_DML = CT_LineProperties_DML.Read( partManagerAsObjectModelChartPartManager );
			textCharacterProperties.SetProperty( ElementPropertyIds.TextCharacterProperties_Uln, lineProperties_DML );
			Push( partManagerAsObjectModelChartPartManager, lineProperties_DML );
		}

		#endregion // LoadULn 
		#endregion // Static

		#endregion // Public

		#endregion // Methods
	}
}
