/*
 * Reads DrawingML color elements and the color transforms nested in them while a chart-ex part is
 * deserialized, and attaches each result to an enclosing object. Every loader receives the part
 * manager positioned on its element and casts it to ObjectModelChartExPartManager. It reads a
 * value from that element, or builds an empty transform object, then asks
 * GetISupportSetPropertyImpl for a parent among its own list of acceptable types, and hands the
 * value over through SetProperty with a distinct ElementPropertyIds key. The five color-model
 * loaders also Push their new object, and the transform loaders accept exactly those color types
 * as parents. A transform can therefore attach to a color element only when that color's loader
 * has run and pushed first.
 */
using CT_ScRgbColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor;
using CT_SRgbColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML;
using CT_HslColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor;
using CT_SystemColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor;
using CT_SchemeColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML;
using CT_PresetColor = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	using Infragistics.Documents.Excel.Serialization.XLSX;
	using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

    /// <summary>
    /// Summary description for ChartExDeserializer
    /// </summary>
    internal partial class ChartExDeserializer
    {
		#region Load - Public Methods

        #region global::Infragistics.Documents.Excel.Serialization.XLSX.DML

        #region Load (CT_SRgbColor)		

		/// <summary>
		/// Handles an srgbClr element. It reads the hex RGB value, wraps it in a CT_SRgbColor,
		/// offers it to an allowed parent under SrgbColor, and pushes it so that its transform
		/// children can find it.
		/// </summary>
		public static void LoadSrgbClr(XmlPartManagerBase partManager)
		{
			// These are the parent types that may hold an sRGB color: a generic color, solid fill
			// properties, gradient stops and several effects. The same list of ten appears in each
			// color-model loader, so a change to one list usually belongs in all five.
			var validTags = new Type[] 
			{
				typeof( CT_Color_DML ),
				typeof( CT_AlphaInverseEffect ),
				typeof( CT_SolidColorFillProperties ),
				typeof( CT_GradientStop ),
				typeof( CT_GlowEffect ),
				typeof( CT_InnerShadowEffect ),
				typeof( CT_OuterShadowEffect ),
				typeof( CT_PresetShadowEffect ),
				typeof( CT_ColorReplaceEffect ),
				typeof( CT_DuotoneEffect )
			};

			// Every loader in this class uses the ObjectModelChartExPartManager type. Reading,
			// parent lookup and Push all receive this cast instance.
			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            ST_HexColorRGB srgbValue;
            // Unlike the other color readers, this one returns its value through an out parameter
            // instead of returning a color object. A new CT_SRgbColor is therefore built around
            // the value on the next line.
            CT_SRgbColor.Read( chartExPartManager, out srgbValue );
            // The wrapper object is the instance that becomes both the parent's property value and
            // the pushed element. Later transforms therefore modify the same object that the
            // parent holds.
            CT_SRgbColor srgb = new CT_SRgbColor { Value = srgbValue };

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			// When no acceptable parent is found, the color is not assigned to anything. It is
			// still pushed below, so its child transforms have a target either way.
			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.SrgbColor, srgb );

			// Pushing makes this object the current element for nested tint, shade, alpha and
			// similar children. Their loaders list CT_SRgbColor among their valid parents. Without
			// this call those children would have no color to attach to.
			Push( chartExPartManager, srgb );
		}

        #endregion Load (CT_SRgbColor)

        #region Load (CT_HslColor)
		/// <summary>
		/// Handles an hslClr element. It follows the same read, assign and push sequence as the
		/// sRGB loader, with the same ten allowed parent types, and stores the result under
		/// HslColorModel.
		/// </summary>
		public static void LoadHslClr(XmlPartManagerBase partManager)
		{
            var validTags = new Type[]
            {
        		typeof( CT_Color_DML ),
        		typeof( CT_AlphaInverseEffect ),
        		typeof( CT_SolidColorFillProperties ),
        		typeof( CT_GradientStop ),
        		typeof( CT_GlowEffect ),
        		typeof( CT_InnerShadowEffect ),
        		typeof( CT_OuterShadowEffect ),
        		typeof( CT_PresetShadowEffect ),
        		typeof( CT_ColorReplaceEffect ),
        		typeof( CT_DuotoneEffect )
            };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
            // CT_HslColor.Read builds the complete HSL object directly from the part manager, so
            // no separate wrapping step is needed here.
            CT_HslColor hsl = CT_HslColor.Read( chartExPartManager );

            // initialize the parent element to this element
            ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

            if ( null != parentElement )
            {
                parentElement.SetProperty( ElementPropertyIds.HslColorModel, hsl );
            }
            // The HSL object is pushed after assignment so that nested transforms attach to it.
            // CT_HslColor is among the parent types accepted by every transform loader below.
            Push( chartExPartManager, hsl );
        }

        #endregion Load (CT_HslColor)

		#region Load (CT_SystemColor)

		/// <summary>
		/// Handles a sysClr element. The system color object read here is attached under
		/// SystemColor and then pushed as the target for nested transforms.
		/// </summary>
		public static void LoadSysClr(XmlPartManagerBase partManager)
		{
            var validTags = new Type[]
			{
                typeof( CT_Color_DML ),
                typeof( CT_AlphaInverseEffect ),
                typeof( CT_SolidColorFillProperties ),
                typeof( CT_GradientStop ),
                typeof( CT_GlowEffect ),
                typeof( CT_InnerShadowEffect ),
                typeof( CT_OuterShadowEffect ),
                typeof( CT_PresetShadowEffect ),
                typeof( CT_ColorReplaceEffect ),
                typeof( CT_DuotoneEffect )
			};

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
            // CT_SystemColor.Read produces the whole system color object from the current
            // element's data.
            CT_SystemColor sys = CT_SystemColor.Read( chartExPartManager );

            // initialize the parent element to this element
            ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

            if ( null != parentElement )
            {
                parentElement.SetProperty( ElementPropertyIds.SystemColor, sys );
            }
            // The push happens whether or not a parent was found, matching the other color-model
            // loaders.
            Push( chartExPartManager, sys );
		}

        #endregion Load (CT_SystemColor)

		#region Load (CT_SchemeColor)

		/// <summary>
		/// Handles a schemeClr element. The value is read as attribute text and parsed into
		/// ST_SchemeColorVal, and the resulting CT_SchemeColor is attached under SchemeColorModel
		/// and pushed.
		/// </summary>
		public static void LoadSchemeClr(XmlPartManagerBase partManager)
		{
            var validTags = new Type[]
            {
        		typeof( CT_Color_DML ),
        		typeof( CT_AlphaInverseEffect ),
        		typeof( CT_SolidColorFillProperties ),
        		typeof( CT_GradientStop ),
        		typeof( CT_GlowEffect ),
        		typeof( CT_InnerShadowEffect ),
        		typeof( CT_OuterShadowEffect ),
        		typeof( CT_PresetShadowEffect ),
        		typeof( CT_ColorReplaceEffect ),
        		typeof( CT_DuotoneEffect )
            };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
            // The scheme value comes back as raw text from ChartValAttribute.Read rather than as a
            // typed object, so it has to be converted into the enum below.
            string schemeText = global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ChartValAttribute.Read( chartExPartManager );
            // A null text yields default(ST_SchemeColorVal), the enum's zero value. Non-null text
            // goes through ParseAttributeEnumValue, which receives that same default as its
            // fallback argument. For example, an absent val attribute produces a scheme color
            // whose Value is the zero member.
            CT_SchemeColor scheme = new CT_SchemeColor
            {
                Value = schemeText == null
                    ? default( ST_SchemeColorVal )
                    : global::Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SchemeColorVal>( schemeText, default( ST_SchemeColorVal ) )
            };

            // initialize the parent element to this element
            ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

            if ( null != parentElement )
            {
                parentElement.SetProperty( ElementPropertyIds.SchemeColorModel, scheme );
            }
            // Pushing the scheme object lets a nested tint or shade attach to it. For example,
            // when a tint follows inside schemeClr, LoadTint finds CT_SchemeColor in its valid
            // types and sets Tint on this object.
            Push( chartExPartManager, scheme );
		}

        #endregion Load (CT_SchemeColor)

        #region Load (CT_PresetColor)

		/// <summary>
		/// Handles a prstClr element. It reads the preset color, attaches it under PresetColor, and
		/// pushes it as the target for nested transforms.
		/// </summary>
		public static void LoadPrstClr(XmlPartManagerBase partManager)
		{
            var validTags = new Type[]
            {
        		typeof( CT_Color_DML ),
        		typeof( CT_AlphaInverseEffect ),
        		typeof( CT_SolidColorFillProperties ),
        		typeof( CT_GradientStop ),
        		typeof( CT_GlowEffect ),
        		typeof( CT_InnerShadowEffect ),
        		typeof( CT_OuterShadowEffect ),
        		typeof( CT_PresetShadowEffect ),
        		typeof( CT_ColorReplaceEffect ),
        		typeof( CT_DuotoneEffect )
            };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
            // CT_PresetColor.Read constructs the preset color object from the current element.
            CT_PresetColor prst = CT_PresetColor.Read( chartExPartManager );

            // initialize the parent element to this element
            ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

            if ( null != parentElement )
            {
                parentElement.SetProperty( ElementPropertyIds.PresetColor, prst );
            }
            // This is the last Push in the class. The transform loaders that follow never push, so
            // they act only on the color object that one of these loaders left current.
            Push( chartExPartManager, prst );
		}

        #endregion Load (CT_PresetColor)

        #region Load (Tint)
        
		/// <summary>
        /// Loads a Tint.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadTint( XmlPartManagerBase partManager )
        {
			// A transform's parent may be any of the six color models, including scRgbClr, which
			// has no loader among these methods. Every transform loader below repeats this list of
			// six types.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The percentage is read from the part manager.
			CT_PositiveFixedPercentage percentage = DMLUtils.Read_CT_PositiveFixedPercentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			// The tint percentage is stored on the color under Tint. Nothing is pushed, so the
			// tint element has no children that attach to it.
			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.Tint, percentage );
		}

        #endregion Load (Tint)

        #region Load (Shade)
        
		/// <summary>
        /// Loads a Shade.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadShade( XmlPartManagerBase partManager )
        {
			// Shade is loaded the same way as tint: it uses the same six color parents and the
			// same positive fixed percentage reader.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The percentage is read from the part manager.
			CT_PositiveFixedPercentage percentage = DMLUtils.Read_CT_PositiveFixedPercentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			// The percentage is stored under Shade. It is the same type as the tint value but goes
			// to a separate property, so one color can carry both.
			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.Shade, percentage );
		}

        #endregion Load (Shade)

        #region Load (Comp)

        /// <summary>
        /// Loads a Comp.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadComp( XmlPartManagerBase partManager )
        {
			// Comp reads no attribute from the element. The element's presence alone is recorded
			// on the parent color.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// A fresh, empty CT_ComplementTransform is created. A new instance is made for each
			// comp element encountered.
			CT_ComplementTransform cmpl = new CT_ComplementTransform();

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.ComplementTransform, cmpl );
		}

        #endregion Load (Comp)

        #region Load (Inv)

        /// <summary>
        /// Loads a Inv.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadInv( XmlPartManagerBase partManager )
        {
			// Inv is handled like comp: the element carries no value, only its presence matters.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// An empty CT_InverseTransform object serves as the marker that is set on the color.
			CT_InverseTransform inv = new CT_InverseTransform();	

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.InverseTransform, inv );
		}

        #endregion Load (Inv)

        #region Load (Gray)

        /// <summary>
        /// Loads a Gray.
        /// </summary>
        /// <param name="partManager"></param>
        public static void LoadGray( XmlPartManagerBase partManager )
        {
			// Gray is also a valueless transform and is recorded by presence alone.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// An empty CT_GrayscaleTransform is set under GrayscaleTransform when a color parent
			// is found.
			CT_GrayscaleTransform grey = new CT_GrayscaleTransform();

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.GrayscaleTransform, grey );
		}

        #endregion Load (Gray)

		#region Load (Alpha)

		// load alpha
		public static void LoadAlpha(XmlPartManagerBase partManager)
		{
			// Alpha reads a positive fixed percentage, the same reader used by tint and shade, and
			// assigns it to the color under Alpha.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The value type here is CT_PositiveFixedPercentage, which differs from the
			// CT_FixedPercentage read for alphaOff and the CT_PositivePercentage read for
			// alphaMod.
			CT_PositiveFixedPercentage percentage = DMLUtils.Read_CT_PositiveFixedPercentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.Alpha, percentage );
		}

		#endregion Load (Alpha)

		#region Load (AlphaOff)

		public static void LoadAlphaOff(XmlPartManagerBase partManager)
		{
			// AlphaOff uses the six color types as parents and reads its value with a reader
			// different from the one alpha uses.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// Read_CT_FixedPercentage is used here instead of the positive variant, so this value
			// type is CT_FixedPercentage.
			CT_FixedPercentage percentage = DMLUtils.Read_CT_FixedPercentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.AlphaOff, percentage );
		}

		#endregion Load (AlphaOff)

		#region Load (AlphaMod)

		public static void LoadAlphaMod(XmlPartManagerBase partManager)
		{
			// AlphaMod follows the same parent lookup and stores a CT_PositivePercentage under
			// AlphaMod.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The positive percentage reader is shared with hueMod. Anything that consumes these
			// values should expect this type rather than a fixed percentage.
			CT_PositivePercentage percentage = DMLUtils.Read_CT_PositivePercentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.AlphaMod, percentage );
		}

		#endregion Load (AlphaMod)

		#region Load (Hue)

		public static void LoadHue(XmlPartManagerBase partManager)
		{
			// Hue reads an angle instead of a percentage and stores it on the color under Hue.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The value is a CT_PositiveFixedAngle. HueOff, by contrast, reads a plain CT_Angle.
			CT_PositiveFixedAngle angle = DMLUtils.Read_CT_PositiveFixedAngle( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.Hue, angle );
		}

		#endregion Load (Hue)

		#region Load (HueOff)

		public static void LoadHueOff(XmlPartManagerBase partManager)
		{
			// HueOff uses the same color parents and stores its angle under HueOff.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// Read_CT_Angle produces the general angle type, which differs from the positive fixed
			// angle that hue uses.
			CT_Angle angle = DMLUtils.Read_CT_Angle( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.HueOff, angle );
		}

		#endregion Load (HueOff)

		#region Load (HueMod)

		public static void LoadHueMod(XmlPartManagerBase partManager)
		{
			// HueMod stores a percentage rather than an angle, read with the same positive
			// percentage reader that alphaMod uses.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The CT_PositivePercentage result is assigned under HueMod when a color parent
			// exists.
			CT_PositivePercentage percentage = DMLUtils.Read_CT_PositivePercentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.HueMod, percentage );
		}

		#endregion Load (HueMod)

		#region Load (Sat)

		// load sat
		public static void LoadSat(XmlPartManagerBase partManager)
		{
			// Sat reads a CT_Percentage and attaches it to the color under Sat.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// Read_CT_Percentage is used here, and SatOff below uses it as well.
			CT_Percentage percentage = DMLUtils.Read_CT_Percentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.Sat, percentage );
		}

		#endregion Load (Sat)

		#region Load (SatOff)

		public static void LoadSatOff(XmlPartManagerBase partManager)
		{
			// SatOff is the last transform loader. It reads the same percentage type as sat but
			// stores it under its own key.
			var validTags = new Type[] 
			{
				typeof( CT_ScRgbColor ),
				typeof( CT_SRgbColor ),
				typeof( CT_HslColor ),
				typeof( CT_SystemColor ),
				typeof( CT_SchemeColor ),
				typeof( CT_PresetColor )
			};

			ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;
			// The value is read before the parent lookup, matching every other loader. If no color
			// parent is found, the value is simply not assigned.
			CT_Percentage percentage = DMLUtils.Read_CT_Percentage( chartExPartManager );

			// initialize the parent element to this element
			ISupportSetProperty parentElement = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( chartExPartManager, validTags, false );

			if ( null != parentElement )
				parentElement.SetProperty( ElementPropertyIds.SatOff, percentage );
		}

		#endregion Load (SatOff)

		#endregion global::Infragistics.Documents.Excel.Serialization.XLSX.DML

		#endregion Load - Public Methods
	}
}
