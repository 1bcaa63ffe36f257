using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Linq;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_EffectList. Complex Type <c>CT_EffectList</c> (xsd:complexType)
    /// </summary>
	internal class CT_EffectList : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_EffectList.
        /// </summary>
		/// <remarks><para class="body">Element &lt;blur&gt; (Blur Effect): If this element is omitted, no blur is applied to the parent object when rendering. An undefined blur may be inherited from the theme effect style.  Element &lt;fillOverlay&gt; (Fill Overlay Effect): If this element is omitted, no fill overlay is applied to the parent object when rendering. A fill overlay may not be inherited from the theme effect style.  Element &lt;glow&gt; (Glow Effect): If this element is omitted, no glow is applied to the parent object when rendering. An undefined glow may be inherited from the theme effect style.  Element &lt;innerShdw&gt; (Inner Shadow Effect): If this element is omitted, no inner shadow is applied to the parent object when rendering. An undefined inner shadow may be inherited from the theme effect style.  Element &lt;outerShdw&gt; (Outer Shadow Effect): If this element is omitted, no outer shadow is applied to the parent object when rendering. An undefined outer shadow may be inherited from the theme effect style.  Element &lt;prstShdw&gt; (Preset Shadow Effect): If this element is omitted, no preset shadow is applied to the parent object when rendering. An undefined preset shadow may be inherited from the theme effect style.  Element &lt;reflection&gt; (Reflection Effect): If this element is omitted, no reflection is applied to the parent object when rendering. An undefined reflection effect may be inherited from the theme effect style.  Element &lt;softEdge&gt; (Soft Edges Effect): If this element is omitted, no soft edge is applied to the parent object when rendering. Undefined edges may be inherited from the theme effect style.  Complex Type: CT_EffectList</para></remarks>
		public CT_EffectList()
		{
		}

		/// <summary>
        /// Property Blur (Associated Element: <c>blur</c>) (optional).
        /// </summary>
		public CT_BlurEffect	Blur
		{
			// Each effect property holds at most one child. A null property means the element was
			// absent.
			get { return this.blurField;}
			set { this.blurField = value; }
		}
		/// <summary>
        /// Property FillOverlay (Associated Element: <c>fillOverlay</c>) (optional).
        /// </summary>
		public CT_FillOverlayEffect	FillOverlay
		{
			get { return this.fillOverlayField;}
			set { this.fillOverlayField = value; }
		}
		/// <summary>
        /// Property Glow (Associated Element: <c>glow</c>) (optional).
        /// </summary>
		public CT_GlowEffect	Glow
		{
			get { return this.glowField;}
			set { this.glowField = value; }
		}
		/// <summary>
        /// Property InnerShdw (Associated Element: <c>innerShdw</c>) (optional).
        /// </summary>
		public CT_InnerShadowEffect	InnerShdw
		{
			get { return this.innerShdwField;}
			set { this.innerShdwField = value; }
		}
		/// <summary>
        /// Property OuterShdw (Associated Element: <c>outerShdw</c>) (optional).
        /// </summary>
		public CT_OuterShadowEffect	OuterShdw
		{
			get { return this.outerShdwField;}
			set { this.outerShdwField = value; }
		}
		/// <summary>
        /// Property PrstShdw (Associated Element: <c>prstShdw</c>) (optional).
        /// </summary>
		public CT_PresetShadowEffect	PrstShdw
		{
			get { return this.prstShdwField;}
			set { this.prstShdwField = value; }
		}
		/// <summary>
        /// Property Reflection (Associated Element: <c>reflection</c>) (optional).
        /// </summary>
		public CT_ReflectionEffect	Reflection
		{
			get { return this.reflectionField;}
			set { this.reflectionField = value; }
		}
		/// <summary>
        /// Property SoftEdge (Associated Element: <c>softEdge</c>) (optional).
        /// </summary>
		public CT_SoftEdgesEffect	SoftEdge
		{
			get { return this.softEdgeField;}
			set { this.softEdgeField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<ISupportSetProperty Members>>
		/// <summary>
		/// Method that supports the setting of properties.
		/// </summary>
		/// <param name="propId">The xml element name id (<b>Enum ElementPropertyIds</b>)</param>
		/// <param name="value">The element value.</param>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			// Only these eight ids are handled, and any other id is ignored. If an id repeats, the
			// later value replaces the earlier one.
			switch (propId)
			{
				// element blur (Blur Effect: If this element is omitted, no blur is applied to the parent object when rendering. An undefined blur may be inherited from the theme effect style.).
				case ElementPropertyIds.blur:
					// A value of the wrong type becomes null through the as cast and clears the
					// property.
					this.Blur = value as CT_BlurEffect;
					break;
				// element fillOverlay (Fill Overlay Effect: If this element is omitted, no fill overlay is applied to the parent object when rendering. A fill overlay may not be inherited from the theme effect style.).
				case ElementPropertyIds.fillOverlay:
					// A value that is not a CT_FillOverlayEffect leaves FillOverlay null.
					this.FillOverlay = value as CT_FillOverlayEffect;
					break;
				// element glow (Glow Effect: If this element is omitted, no glow is applied to the parent object when rendering. An undefined glow may be inherited from the theme effect style.).
				case ElementPropertyIds.glow:
					// A value of another type sets Glow to null rather than throwing.
					this.Glow = value as CT_GlowEffect;
					break;
				// element innerShdw (Inner Shadow Effect: If this element is omitted, no inner shadow is applied to the parent object when rendering. An undefined inner shadow may be inherited from the theme effect style.).
				case ElementPropertyIds.innerShdw:
					// A mismatched value type clears InnerShdw.
					this.InnerShdw = value as CT_InnerShadowEffect;
					break;
				// element outerShdw (Outer Shadow Effect: If this element is omitted, no outer shadow is applied to the parent object when rendering. An undefined outer shadow may be inherited from the theme effect style.).
				case ElementPropertyIds.outerShdw:
					// A mismatched value type clears OuterShdw.
					this.OuterShdw = value as CT_OuterShadowEffect;
					break;
				// element prstShdw (Preset Shadow Effect: If this element is omitted, no preset shadow is applied to the parent object when rendering. An undefined preset shadow may be inherited from the theme effect style.).
				case ElementPropertyIds.prstShdw:
					// A mismatched value type clears PrstShdw.
					this.PrstShdw = value as CT_PresetShadowEffect;
					break;
				// element reflection (Reflection Effect: If this element is omitted, no reflection is applied to the parent object when rendering. An undefined reflection effect may be inherited from the theme effect style.).
				case ElementPropertyIds.reflection:
					// A mismatched value type clears Reflection.
					this.Reflection = value as CT_ReflectionEffect;
					break;
				// element softEdge (Soft Edges Effect: If this element is omitted, no soft edge is applied to the parent object when rendering. Undefined edges may be inherited from the theme effect style.).
				case ElementPropertyIds.softEdge:
					// A mismatched value type clears SoftEdge.
					this.SoftEdge = value as CT_SoftEdgesEffect;
					break;
			}
		}
		#endregion <<ISupportSetProperty Members>>

		#region <<Object Methods>>
		/// <summary>
		/// Provides intelligible output for this object
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion <<Object Methods>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private CT_BlurEffect	blurField;
		private CT_FillOverlayEffect	fillOverlayField;
		private CT_GlowEffect	glowField;
		private CT_InnerShadowEffect	innerShdwField;
		private CT_OuterShadowEffect	outerShdwField;
		private CT_PresetShadowEffect	prstShdwField;
		private CT_ReflectionEffect	reflectionField;
		private CT_SoftEdgesEffect	softEdgeField;
		#endregion <<Backing Fields>>
		
	}
}
