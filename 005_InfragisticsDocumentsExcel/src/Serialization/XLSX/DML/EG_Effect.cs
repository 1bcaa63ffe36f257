/*
 * Holds one optional object for each of thirty DrawingML effect kinds and writes the ones that are
 * set. Parsing code hands each child object to SetProperty together with its ElementPropertyIds
 * value. The switch casts the object to the matching CT_ type and stores it in the property of the
 * same name. Save later walks the properties in alphabetical order of property name and asks each
 * non-null object to write itself under its own qualified element name. HasProperty answers true
 * for the same thirty ids that SetProperty handles, so adding or removing a kind means editing the
 * property list, Save and both switches together.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// The class has only auto-properties and no constructor logic. A new instance therefore has
    /// every effect slot null, and calling Save on it writes nothing.
    /// </summary>
    class EG_Effect
    {
        #region Infragistics Source Cleanup (Region)




        /// <summary>
        /// The eight alpha-prefixed properties, from AlphaBiLevel through AlphaRepl, are
        /// independent slots with their own ids and types. Setting one never clears another, so any
        /// combination of them can be present and all of them are written.
        /// </summary>
        public CT_AlphaBiLevelEffect AlphaBiLevel { get; set; }

        public CT_AlphaCeilingEffect AlphaCeiling { get; set; }

        public CT_AlphaFloorEffect AlphaFloor { get; set; }

        public CT_AlphaInverseEffect AlphaInv { get; set; }

        public CT_AlphaModulateEffect AlphaMod { get; set; }

        public CT_AlphaModulateFixedEffect AlphaModFix { get; set; }

        public CT_AlphaOutsetEffect AlphaOutset { get; set; }

        public CT_AlphaReplaceEffect AlphaRepl { get; set; }

        /// <summary>
        /// BiLevel, Blend and Blur are separate slots. Each is filled only through its own id, and
        /// each is written under its own element name when it is non-null.
        /// </summary>
        public CT_BiLevelEffect BiLevel { get; set; }

        public CT_BlendEffect Blend { get; set; }

        public CT_BlurEffect Blur { get; set; }

        /// <summary>
        /// ClrChange and ClrRepl take different types, CT_ColorChangeEffect and
        /// CT_ColorReplaceEffect. A value meant for one becomes null if it is routed with the
        /// other's id, unless its type derives from the target type.
        /// </summary>
        public CT_ColorChangeEffect ClrChange { get; set; }

        public CT_ColorReplaceEffect ClrRepl { get; set; }

        /// <summary>
        /// Cont holds a CT_EffectContainer. Save writes it at its alphabetical position between
        /// ClrRepl and Duotone, not first, even though SetProperty lists it first.
        /// </summary>
        public CT_EffectContainer Cont { get; set; }

        public CT_DuotoneEffect Duotone { get; set; }

        /// <summary>
        /// This property is named Effect and is set by the Effect id, but it holds a
        /// CT_EffectReference. Searches by type name will find the property type, not the id or the
        /// case label.
        /// </summary>
        public CT_EffectReference Effect { get; set; }

        /// <summary>
        /// Fill and FillOverlay are distinct ids with distinct types. A value routed with the Fill
        /// id that is not a CT_FillEffect, or a type derived from it, is stored as null.
        /// </summary>
        public CT_FillEffect Fill { get; set; }

        public CT_FillOverlayEffect FillOverlay { get; set; }

        public CT_GlowEffect Glow { get; set; }

        public CT_GrayscaleEffect Grayscl { get; set; }

        public CT_HSLEffect Hsl { get; set; }

        /// <summary>
        /// InnerShdw, OuterShdw and PrstShdw are three independent slots with three different
        /// types. Each has its own id, case and Save block.
        /// </summary>
        public CT_InnerShadowEffect InnerShdw { get; set; }

        public CT_LuminanceEffect Lum { get; set; }

        public CT_OuterShadowEffect OuterShdw { get; set; }

        public CT_PresetShadowEffect PrstShdw { get; set; }

        public CT_ReflectionEffect Reflection { get; set; }

        public CT_RelativeOffsetEffect RelOff { get; set; }

        public CT_SoftEdgesEffect SoftEdge { get; set; }

        public CT_TintEffect Tint { get; set; }

        /// <summary>
        /// Xfrm is the last slot in alphabetical order. When it is set, its element always follows
        /// every other effect present.
        /// </summary>
        public CT_TransformEffect Xfrm { get; set; }


        /// <summary>
        /// Each block below tests one property and, when it is set, calls that object's Save. The
        /// call reuses the same partManager, saveManager and writer and adds a fixed qualified
        /// element name for that child. The order of the blocks is the order of the output. The
        /// elementName received here is not forwarded, so each child is named by its own block. For
        /// example, with Blur and Glow set and all else null, the blur element is written first and
        /// the glow element second, because the Blur block comes earlier. With all thirty slots
        /// null, the method writes nothing.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The blocks run in alphabetical order of property name, starting with the eight alpha
            // members. Placing a new block at its alphabetical position keeps this method aligned
            // with the property list and with the output order that existing files show.
            if (this.AlphaBiLevel != null)
                this.AlphaBiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel");

            if (this.AlphaCeiling != null)
                this.AlphaCeiling.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling");

            if (this.AlphaFloor != null)
                this.AlphaFloor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaFloor");

            if (this.AlphaInv != null)
                this.AlphaInv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv");

            if (this.AlphaMod != null)
                this.AlphaMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");

            if (this.AlphaModFix != null)
                this.AlphaModFix.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix");

            if (this.AlphaOutset != null)
                this.AlphaOutset.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaOutset");

            if (this.AlphaRepl != null)
                this.AlphaRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl");

            if (this.BiLevel != null)
                this.BiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel");

            if (this.Blend != null)
                this.Blend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blend");

            if (this.Blur != null)
                this.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

            if (this.ClrChange != null)
                this.ClrChange.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange");

            if (this.ClrRepl != null)
                this.ClrRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl");

            // Cont is written here, after ClrRepl and before Duotone. Output order is decided only
            // by this method, not by the order of the cases in SetProperty.
            if (this.Cont != null)
                this.Cont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont");

            if (this.Duotone != null)
                this.Duotone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone");

            // The CT_EffectReference in the Effect slot is written between Duotone and Fill, with
            // the local element name effect.
            if (this.Effect != null)
                this.Effect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effect");

            if (this.Fill != null)
                this.Fill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fill");

            if (this.FillOverlay != null)
                this.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

            if (this.Glow != null)
                this.Glow.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow");

            if (this.Grayscl != null)
                this.Grayscl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl");

            if (this.Hsl != null)
                this.Hsl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hsl");

            if (this.InnerShdw != null)
                this.InnerShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw");

            if (this.Lum != null)
                this.Lum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum");

            if (this.OuterShdw != null)
                this.OuterShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw");

            if (this.PrstShdw != null)
                this.PrstShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw");

            if (this.Reflection != null)
                this.Reflection.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection");

            if (this.RelOff != null)
                this.RelOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/relOff");

            if (this.SoftEdge != null)
                this.SoftEdge.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge");

            if (this.Tint != null)
                this.Tint.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint");

            // Xfrm is written last, after Tint, so it closes the sequence whenever it is present.
            if (this.Xfrm != null)
                this.Xfrm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/xfrm");
        }

        /// <summary>
        /// Stores value in the property selected by propId, converting it with as. A null value, or
        /// a value of an unrelated type, leaves that property null. A repeated id therefore
        /// replaces the earlier object, and a wrongly typed value erases it. An id outside the
        /// thirty listed falls through with no effect and no error. For example,
        /// SetProperty(ElementPropertyIds.Glow, glow) followed by
        /// SetProperty(ElementPropertyIds.Glow, null) leaves Glow null, and Save then skips the
        /// glow element.
        /// </summary>
        public void SetProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Cont and Effect come first in this switch. The order of cases in a switch does
                // not change which branch runs, and it does not change the order in which Save
                // writes.
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cont:
                    this.Cont = value as CT_EffectContainer;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Effect:
                    this.Effect = value as CT_EffectReference;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaBiLevel:
                    this.AlphaBiLevel = value as CT_AlphaBiLevelEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaCeiling:
                    this.AlphaCeiling = value as CT_AlphaCeilingEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaFloor:
                    this.AlphaFloor = value as CT_AlphaFloorEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaInv:
                    this.AlphaInv = value as CT_AlphaInverseEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaMod:
                    this.AlphaMod = value as CT_AlphaModulateEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaModFix:
                    this.AlphaModFix = value as CT_AlphaModulateFixedEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaOutset:
                    this.AlphaOutset = value as CT_AlphaOutsetEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaRepl:
                    this.AlphaRepl = value as CT_AlphaReplaceEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BiLevel:
                    this.BiLevel = value as CT_BiLevelEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blend:
                    this.Blend = value as CT_BlendEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blur:
                    this.Blur = value as CT_BlurEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrChange:
                    this.ClrChange = value as CT_ColorChangeEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrRepl:
                    this.ClrRepl = value as CT_ColorReplaceEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Duotone:
                    this.Duotone = value as CT_DuotoneEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Fill:
                    this.Fill = value as CT_FillEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FillOverlay:
                    this.FillOverlay = value as CT_FillOverlayEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Glow:
                    this.Glow = value as CT_GlowEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Grayscl:
                    this.Grayscl = value as CT_GrayscaleEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Hsl:
                    this.Hsl = value as CT_HSLEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InnerShdw:
                    this.InnerShdw = value as CT_InnerShadowEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lum:
                    this.Lum = value as CT_LuminanceEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.OuterShdw:
                    this.OuterShdw = value as CT_OuterShadowEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstShdw:
                    this.PrstShdw = value as CT_PresetShadowEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Reflection:
                    this.Reflection = value as CT_ReflectionEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RelOff:
                    this.RelOff = value as CT_RelativeOffsetEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SoftEdge:
                    this.SoftEdge = value as CT_SoftEdgesEffect;
                    break;

                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Tint:
                    this.Tint = value as CT_TintEffect;
                    break;

                // Like every case above, this one assigns only its own property. No case resets
                // the others, so values from earlier calls remain until their own id is used
                // again.
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Xfrm:
                    this.Xfrm = value as CT_TransformEffect;
                    break;
            }
        }

        /// <summary>
        /// Returns true for exactly the thirty ids that SetProperty assigns, in the same grouping
        /// of Cont and Effect first and then the rest. An id accepted here but missing from
        /// SetProperty would be reported as handled while its value was silently dropped.
        /// </summary>
        public bool HasProperty(global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cont:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Effect:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaBiLevel:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaCeiling:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaFloor:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaInv:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaMod:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaModFix:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaOutset:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaRepl:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BiLevel:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blend:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blur:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrChange:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrRepl:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Duotone:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Fill:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FillOverlay:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Glow:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Grayscl:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Hsl:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InnerShdw:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lum:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.OuterShdw:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstShdw:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Reflection:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RelOff:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SoftEdge:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Tint:
                case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Xfrm:
                    return true;
            }

            // Any other id returns false. For example, ElementPropertyIds.HslClr returns false
            // here even though Hsl returns true, because they are different ids that belong to
            // different groups.
            return false;
        }

        #endregion // Infragistics Source Cleanup (Region)
    }
}
