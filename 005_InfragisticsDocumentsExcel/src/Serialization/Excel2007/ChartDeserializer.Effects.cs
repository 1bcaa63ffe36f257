/*
 * Reads DrawingML effect elements found while loading a chart part and attaches each one, as a
 * typed object-model value, to the enclosing object that owns it. Each loader first finds that
 * owner, either through SerializationUtils.GetISupportSetPropertyImpl with a list of acceptable
 * owner types, through Get<CT_EffectContainer>, or by passing the whole job to the matching
 * SerializationUtils loader. If no fitting owner is found, the loader returns without reading
 * anything. Loaders for elements that can have children (cont, blend, fill, glow, the shadows and
 * xfrm) also Push their new value, so child elements loaded afterwards can find it as their owner.
 * The remaining loaders only set a property and push nothing.
 */
#region Using directives

using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
	

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Passes the work to SerializationUtils with the owner types this element may appear
		/// under, a blip or an effect container. The other Alpha, BiLevel, Clr, Duotone, Grayscl
		/// and Hsl loaders below follow the same pattern with the same two owner types.
		/// </summary>
		public static void LoadAlphaCeiling( XmlPartManagerBase partManager)
		{
			// The 'as' cast gives null when the manager is not a chart part manager; that null is
			// passed on unchanged to SerializationUtils.
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadAlphaCeiling( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadAlphaFloor( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadAlphaFloor( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadAlphaInv( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadAlphaInv( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadAlphaModFix( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadAlphaModFix( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadAlphaRepl( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadAlphaRepl( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadBiLevel( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadBiLevel( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Unlike the alpha and color loaders, blur is also accepted under an effect list, so
		/// CT_EffectList is a third owner type here.
		/// </summary>
		public static void LoadBlur( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			// The order of this array is the order in which owner types are offered to
			// SerializationUtils; adding a type here lets blur attach to that owner as well.
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
				 typeof(CT_EffectList),
			};
			SerializationUtils.LoadBlur( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadClrChange( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadClrChange( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadClrRepl( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadClrRepl( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadDuotone( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadDuotone( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Like blur, fill overlay may sit in a blip, an effect container or an effect list, so all
		/// three types are checked.
		/// </summary>
		public static void LoadFillOverlay( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
				 typeof(CT_EffectList),
			};
			SerializationUtils.LoadFillOverlay( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadGrayscl( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadGrayscl( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		public static void LoadHsl( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 
			Type[] outerObject_TypesToCheck = new Type[] 
			{
				typeof(CT_Blip_DML),
				 typeof(CT_EffectContainer),
			};
			SerializationUtils.LoadHsl( objectModelPartManager, outerObject_TypesToCheck);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Loads a nested effect container, which may sit inside an alpha-modulate effect, another
		/// container or a blend effect.
		/// </summary>
		public static void LoadCont(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_AlphaModulateEffect), 
				typeof(CT_EffectContainer), 
				typeof(CT_BlendEffect), 
			};

			// The false argument is passed the same way by every owner lookup in this file; when
			// no acceptable owner is found, the element is dropped.
			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;

			// The container's own attributes are read from the raw part manager before it is
			// attached to its owner.
			CT_EffectContainer value = CT_EffectContainer.Read(partManager);
			outerObject.SetProperty(ElementPropertyIds.CT_EffectContainer_Cont, value);

			// Pushed so that child effects inside this container (fill, blend, xfrm, glow and so
			// on) find it through Get or GetISupportSetPropertyImpl as their owner.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Loads an effect reference, which only takes its Ref name from the element and is only
		/// accepted directly inside an effect container.
		/// </summary>
		public static void LoadEffect( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 

	
			// Only a CT_EffectContainer can own this element, so Get<CT_EffectContainer> is used
			// instead of a list of types.
			CT_EffectContainer outerObject = Get<CT_EffectContainer>(objectModelPartManager, false);
			if (null == outerObject) return;
	
			string name;
			CT_EffectReference.Read( objectModelPartManager, out name);
			CT_EffectReference value = new CT_EffectReference() {  Ref = name };
			// Sets the container's Effect property id; LoadAlphaOutset uses the same id, so the
			// property that receives both kinds of value is the same.
			outerObject.SetProperty(ElementPropertyIds.CT_EffectContainer_Effect, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Reads the optional rad attribute into a nullable long, so a missing attribute leaves Rad
		/// null rather than zero.
		/// </summary>
		public static void LoadAlphaOutset( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 

	
			CT_EffectContainer outerObject = Get<CT_EffectContainer>(objectModelPartManager, false);
			if (null == outerObject) return;
	
			long? rad;
			CT_AlphaOutsetEffect.Read( objectModelPartManager, out rad);
			CT_AlphaOutsetEffect value = new CT_AlphaOutsetEffect() {  Rad = rad };
			// Stored under the same Effect property id as an effect reference; which of the two
			// the container keeps when both occur is decided inside SetProperty.
			outerObject.SetProperty(ElementPropertyIds.CT_EffectContainer_Effect, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Loads a blend effect from its blend mode and makes it the owner for a nested container,
		/// which LoadCont accepts under a CT_BlendEffect.
		/// </summary>
		public static void LoadBlend(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;


			CT_EffectContainer outerObject = Get<CT_EffectContainer>(objectModelPartManager, false);
			if (null == outerObject) return;

			ST_BlendMode blend;
			CT_BlendEffect.Read( objectModelPartManager, out blend);
			CT_BlendEffect value = new CT_BlendEffect() {  Blend = blend };
			// Uses the container's Blend property id rather than the generic Effect id.
			outerObject.SetProperty(ElementPropertyIds.CT_EffectContainer_Blend, value);

			// Pushed so that a nested cont element resolves this blend effect as its owner.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Creates an empty fill effect, since nothing is read from the element's attributes; its
		/// content comes from child fill elements.
		/// </summary>
		public static void LoadFill(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;


			CT_EffectContainer outerObject = Get<CT_EffectContainer>(objectModelPartManager, false);
			if (null == outerObject) return;

			CT_FillEffect value = new CT_FillEffect();
			outerObject.SetProperty(ElementPropertyIds.CT_EffectContainer_Fill, value);

			// Pushed so that a child fill element such as noFill, handled by LoadNoFill, finds
			// this CT_FillEffect among its owner types.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Glow may sit either in an effect container or in an effect list; both store it under the
		/// list's Glow property id.
		/// </summary>
		public static void LoadGlow(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_EffectContainer), 
				typeof(CT_EffectList), 
			};

			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;


			long? rad;
			// rad comes back as a nullable long, so an absent attribute leaves Rad null.
			CT_GlowEffect.Read( objectModelPartManager, out rad);
			CT_GlowEffect value = new CT_GlowEffect() {  Rad = rad };
			outerObject.SetProperty(ElementPropertyIds.CT_EffectList_Glow, value);

			// Pushed so nested elements of the glow, such as its color, can find it as their
			// owner.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Inner shadow reads blur radius, distance and direction; each is nullable, so any missing
		/// attribute stays null instead of becoming zero.
		/// </summary>
		public static void LoadInnerShdw(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_EffectContainer), 
				typeof(CT_EffectList), 
			};

			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;


			long? blurRad;
			long? dist;
			int? dir;
			// This Read receives the raw part manager, while several other loaders in this file
			// pass the chart manager instead.
			CT_InnerShadowEffect.Read( partManager, out blurRad, out dist, out dir);
			CT_InnerShadowEffect value = new CT_InnerShadowEffect() {  BlurRad = blurRad, Dist = dist, Dir = dir };
			outerObject.SetProperty(ElementPropertyIds.CT_EffectList_InnerShdw, value);

			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Outer shadow reads nine attributes: blur radius, distance, direction, scale (sx, sy),
		/// skew (kx, ky), alignment and whether it rotates with the shape.
		/// </summary>
		public static void LoadOuterShdw(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_EffectContainer), 
				typeof(CT_EffectList), 
			};

			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;


			long? blurRad;
			long? dist;
			int? dir;
			int? sx;
			int? sy;
			int? kx;
			int? ky;
			ST_RectAlignment? algn;
			bool? rotWithShape;
			// All nine outputs are nullable, so the object's initializer below copies absent
			// attributes as null.
			CT_OuterShadowEffect.Read( partManager, out blurRad, out dist, out dir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);
			CT_OuterShadowEffect value = new CT_OuterShadowEffect() {  Algn = algn, BlurRad = blurRad, Dir = dir, Dist = dist, Kx = kx, Ky = ky, RotWithShape = rotWithShape, Sx = sx, Sy = sy };
			outerObject.SetProperty(ElementPropertyIds.CT_EffectList_OuterShdw, value);

			// Pushed so that the shadow's nested elements resolve this shadow as their owner.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Preset shadow reads a required preset value plus optional distance and direction; prst
		/// is not nullable, unlike the other two.
		/// </summary>
		public static void LoadPrstShdw(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_EffectContainer), 
				typeof(CT_EffectList), 
			};

			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;


			ST_PresetShadowVal prst;
			long? dist;
			int? dir;
			CT_PresetShadowEffect.Read( partManager, out prst, out dist, out dir);
			CT_PresetShadowEffect value = new CT_PresetShadowEffect() {  Prst = prst, Dist = dist, Dir = dir };
			outerObject.SetProperty(ElementPropertyIds.CT_EffectList_PrstShdw, value);

			// Pushed like the other shadows so nested children attach to this preset shadow.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Reflection reads fourteen attributes, covering blur, start and end alpha and position,
		/// distance, direction, fade direction, scale, skew, alignment and rotation with the shape.
		/// </summary>
		public static void LoadReflection( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_EffectContainer), 
				typeof(CT_EffectList), 
			};

			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;

			long? blurRad;
			int? stA;
			int? endA;
			int? stPos;
			int? endPos;
			long? dist;
			int? dir;
			int? fadeDir;
			int? sx;
			int? sy;
			int? kx;
			int? ky;
			ST_RectAlignment? algn;
			bool? rotWithShape;
			// Every output except none is nullable, so an attribute that is absent in the XML
			// stays null in the value.
			CT_ReflectionEffect.Read( partManager, out blurRad, out stA, out endA, out stPos, out endPos, out dist, out dir, out fadeDir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);
			CT_ReflectionEffect value = new CT_ReflectionEffect() {  Algn = algn, BlurRad = blurRad, Dir = dir, Dist = dist, EndA = endA, EndPos = endPos, FadeDir = fadeDir, Kx = kx, Ky = ky, RotWithShape = rotWithShape, StA = stA, StPos = stPos, Sx = sx, Sy = sy };
			// Unlike the shadow loaders, the reflection value is not pushed, so it does not become
			// the owner of any child element.
			outerObject.SetProperty(ElementPropertyIds.CT_EffectList_Reflection, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Relative offset reads optional tx and ty and belongs only to an effect container.
		/// </summary>
		public static void LoadRelOff( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager; 

	
			CT_EffectContainer outerObject = Get<CT_EffectContainer>(objectModelPartManager, false);
			if (null == outerObject) return;
	
			int? tx;
			int? ty;
			CT_RelativeOffsetEffect.Read( objectModelPartManager, out tx, out ty);
			CT_RelativeOffsetEffect value = new CT_RelativeOffsetEffect() {  Tx = tx, Ty = ty };
			// Not pushed; the relative offset is set as a property and takes no children here.
			outerObject.SetProperty(ElementPropertyIds.CT_EffectContainer_RelOff, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Soft edge is accepted under an effect container or an effect list.
		/// </summary>
		public static void LoadSoftEdge( XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_EffectContainer), 
				typeof(CT_EffectList), 
			};

			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;


			// rad is a plain long here, unlike the nullable radii of glow and alpha outset, so Rad
			// always holds a value once Read returns.
			long rad;
			CT_SoftEdgesEffect.Read( objectModelPartManager, out rad);
			CT_SoftEdgesEffect value = new CT_SoftEdgesEffect() {  Rad = rad };
			// Not pushed, so no child element treats the soft edge as its owner.
			outerObject.SetProperty(ElementPropertyIds.CT_EffectList_SoftEdge, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Transform effect reads scale (sx, sy), skew (kx, ky) and translation (tx, ty); the scale
		/// and skew values are ints while the translation values are longs.
		/// </summary>
		public static void LoadXfrm(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;


			CT_EffectContainer outerObject = Get<CT_EffectContainer>(objectModelPartManager, false);
			if (null == outerObject) return;

			// The explicit null start values are overwritten, since out parameters must be
			// assigned by Read.
			int? sx = null;
			int? sy = null;
			int? kx = null;
			int? ky = null;
			long? tx = null;
			long? ty = null;
			CT_TransformEffect.Read(partManager, out sx, out sy, out kx, out ky, out tx, out ty);
			CT_TransformEffect value = new CT_TransformEffect() { Sx = sx, Sy = sy, Kx = kx, Ky = ky, Tx = tx, Ty = ty };
			// This uses the CT_TransformEffect_Xfrm property id, while other container children
			// use CT_EffectContainer ids.
			outerObject.SetProperty(ElementPropertyIds.CT_TransformEffect_Xfrm, value);

			// Pushed so that elements nested in xfrm resolve this transform as their owner.
			Push(objectModelPartManager, value);
		}

		#endregion // Method Load (XmlPartManagerBase)

		#region Method Load (XmlPartManagerBase)

		/// <summary>
		/// Loads a noFill element, which may appear in fill effects, fill overlays, text character
		/// properties, line properties, underline fill wrappers and shape properties.
		/// </summary>
		public static void LoadNoFill(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager objectModelPartManager = partManager as ObjectModelChartPartManager;

			Type[] TypesToCheck = new Type[]
			{ 
				typeof(CT_FillEffect), 
				typeof(CT_FillOverlayEffect), 
				typeof(CT_TextCharacterProperties_DML), 
				typeof(CT_LineProperties_DML), 
				typeof(CT_TextUnderlineFillGroupWrapper), 
				typeof(CT_ShapeProperties_DML), 
			};

			// The first owner of the listed types found by SerializationUtils receives the value,
			// so noFill inside a pushed CT_FillEffect attaches to that fill effect.
			ISupportSetProperty outerObject = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, TypesToCheck, false);
			if (null == outerObject) return;


			// noFill carries no attributes, so a fresh empty object is enough and nothing is read
			// from the part.
			CT_NoFillProperties value = new CT_NoFillProperties();
			// Stored under the shared fill-properties id, the same id any of the six owner types
			// uses for its fill choice.
			outerObject.SetProperty(ElementPropertyIds.EG_FillProperties_CT_NoFillProperties, value);
		}

		#endregion // Method Load (XmlPartManagerBase)
	}
}
