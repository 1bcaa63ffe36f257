using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Every member is a static `Save` overload chosen by the compile-time type of its receiver.
    /// Because these are extension methods, a null receiver reaches the method body rather than
    /// failing at the call site. That is why some overloads begin with a null check, while
    /// overloads that read the receiver without one require a non-null value.
    /// </summary>
    internal static class DMLExtensions
    {
        #region Save
        /// <summary>
        /// Writes the element with the 'a' prefix and, only when `FillRect` is set, a `fillRect`
        /// child. The body reads `instance.FillRect` without a null check, so the receiver must not
        /// be null.
        /// </summary>
        public static void Save(this CT_StretchInfoProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // The element name is one string that holds the namespace URI followed by the local
            // name. 'a' is passed as the prefix argument, the same position that `WriteValue`
            // below names `prefix`.
            writer.WriteStartElement(elementName, "a");
            if (instance.FillRect != null)
            {
                // The child is saved through whichever overload matches the static type of
                // `FillRect`. It is nested inside the element opened above because the closing
                // call comes after it.
                instance.FillRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillRect");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The whole element is delegated to `DMLUtils`, and no `WriteEndElement` follows, so the
        /// helper both opens and closes it. The writer and save manager parameters go unused here.
        /// </summary>
        public static void Save(this CT_TileInfoProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_TileInfoProperties(partManager, instance, elementName);
        }

        /// <summary>
        /// Same pattern as the tile overload: the `DMLUtils` helper writes the complete element,
        /// and nothing is closed afterwards. The `fillRect` and `fillToRect` children of other
        /// overloads may route here, depending on their static types.
        /// </summary>
        public static void Save(this CT_RelativeRect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_RelativeRect(partManager, instance, elementName);
        }

        /// <summary>
        /// A null blip writes nothing at all. Otherwise the blip element stays open while each
        /// non-null effect child is written in the order of the blocks below, and the last line
        /// closes it. For example, a blip with only `Blur` and `Tint` set produces blip, blur,
        /// tint, and then the blip's closing tag, whatever order the properties were set in.
        /// </summary>
        public static void Save(this CT_Blip_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/blip")
        {
            if (instance == null)
                return;

            // CT_Blip_DML.Write opens the element under elementName, together with the blip's
            // CState.
            CT_Blip_DML.Write(partManager, elementName, instance.CState);

            // `alphaBiLevel` is written inline with its `Thresh` attribute rather than through the
            // `CT_AlphaBiLevelEffect` overload, so the element name is fixed here. The
            // `WriteEndElement` that follows closes the element the static `Write` left open.
            if (instance.AlphaBiLevel != null)
            {
                CT_AlphaBiLevelEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel", instance.AlphaBiLevel.Thresh);
                writer.WriteEndElement();
            }
            // `alphaCeiling` and `alphaFloor` have no attributes or children written here. Each
            // becomes an empty element whenever its property is non-null and is omitted when the
            // property is null.
            if (instance.AlphaCeiling != null)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling", "a");
                writer.WriteEndElement();
            }
            if (instance.AlphaFloor != null)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/alphaFloor", "a");
                writer.WriteEndElement();
            }

            // From here on, each child is read into a local, tested once, and saved through the
            // overload for its type with a fixed element name. Each of those overloads closes its
            // own element, so nothing is closed in this method until the end.
            var alphaInv = instance.AlphaInv;
            if (alphaInv != null)
                alphaInv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv");

            var alphaMod = instance.AlphaMod;
            if (alphaMod != null)
                alphaMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");

            var alphaModFix = instance.AlphaModFix;
            if (alphaModFix != null)
                alphaModFix.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix");

            var alphaRepl = instance.AlphaRepl;
            if (alphaRepl != null)
                alphaRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl");

            var biLevel = instance.BiLevel;
            if (biLevel != null)
                biLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel");

            var blur = instance.Blur;
            if (blur != null)
                blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

            var clrChange = instance.ClrChange;
            if (clrChange != null)
                clrChange.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange");

            var clrRepl = instance.ClrRepl;
            if (clrRepl != null)
                clrRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl");

            var duotone = instance.Duotone;
            if (duotone != null)
                duotone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone");

            // `extLst` is written in the middle of the effect children, after `duotone` and before
            // `fillOverlay`. Moving this block would move the element in the output.
            var ext = instance.ExtLst;
            if (ext != null)
                ext.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

            var fillOverlay = instance.FillOverlay;
            if (fillOverlay != null)
                fillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

            var grayscl = instance.Grayscl;
            if (grayscl != null)
                grayscl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl");

            // `hsl`, `lum` and `tint` are written inline with the same static `Write` calls that
            // the `CT_HSLEffect`, `CT_LuminanceEffect` and `CT_TintEffect` overloads below make.
            // Each `Write` leaves its element open for the `WriteEndElement` directly after it.
            var hsl = instance.Hsl;
            if (hsl != null)
            {
                CT_HSLEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/hsl", hsl.Hue, hsl.Lum, hsl.Sat);
                writer.WriteEndElement();
            }

            var lum = instance.Lum;
            if (lum != null)
            {
                CT_LuminanceEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/lum", lum.Bright, lum.Contrast);
                writer.WriteEndElement();
            }

            var tint = instance.Tint;
            if (tint != null)
            {
                CT_TintEffect.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/tint", tint.Amt, tint.Hue);
                writer.WriteEndElement();
            }

            // Closes the blip element opened by `CT_Blip_DML.Write`. Without it, every sibling
            // written later by the caller would end up nested inside the blip.
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. A non-null one always produces the element, which is
        /// empty when `Group` is null.
        /// </summary>
        public static void Save(this CT_AlphaInverseEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaInv")
        {
            if (instance == null)
                return;

            // The optional colour group is written inside alphaInv under its own element name.
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. The optional `cont` child is built inline from the
        /// container's `Name` and `Type` only. The `CT_EffectContainer` overload further down also
        /// writes the container's `Group`, which this path does not write.
        /// </summary>
        public static void Save(this CT_AlphaModulateEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaMod")
        {
            if (instance == null)
                return;

            writer.WriteStartElement(elementName, "a");
            if (instance.Cont != null)
            {
                // The static `Write` opens `cont` with two attributes. The next line closes it
                // before `alphaMod` itself is closed two lines later.
                CT_EffectContainer.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/cont", instance.Cont.Name, instance.Cont.Type);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. The static `Write` opens the element with the `Amt`
        /// attribute, and the following `WriteEndElement` closes it, so the element never has
        /// children.
        /// </summary>
        public static void Save(this CT_AlphaModulateFixedEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix")
        {
            if (instance == null)
                return;

            CT_AlphaModulateFixedEffect.Write(partManager, elementName, instance.Amt);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. Otherwise an attribute-only element is written, carrying
        /// `A`, using the same open-by-`Write`, close-here pairing.
        /// </summary>
        public static void Save(this CT_AlphaReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl")
        {
            if (instance == null)
                return;

            CT_AlphaReplaceEffect.Write(partManager, elementName, instance.A);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. Otherwise an attribute-only element is written with
        /// `Thresh`.
        /// </summary>
        public static void Save(this CT_BiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/biLevel")
        {
            if (instance == null)
                return;

            CT_BiLevelEffect.Write(partManager, elementName, instance.Thresh);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. The default name here is `biLevel`, the same as the
        /// overload above, so a caller that wants `alphaBiLevel` must pass that name explicitly.
        /// </summary>
        public static void Save(this CT_AlphaBiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/biLevel")
        {
            if (instance == null)
                return;

            CT_AlphaBiLevelEffect.Write(partManager, elementName, instance.Thresh);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. Otherwise an empty element is written. The default name
        /// is again `biLevel`, so callers pass the name they need.
        /// </summary>
        public static void Save(this CT_AlphaCeilingEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/biLevel")
        {
            if (instance == null)
                return;

            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. Otherwise an attribute-only element is written with
        /// `Grow` and `Rad`, in the parameter order of `CT_BlurEffect.Write`.
        /// </summary>
        public static void Save(this CT_BlurEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/blur")
        {
            if (instance == null)
                return;

            CT_BlurEffect.Write(partManager, elementName, instance.Grow, instance.Rad);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null receiver writes nothing. The element is opened with `UseA`, then `clrFrom` is
        /// written before `clrTo`, and each is skipped when null.
        /// </summary>
        public static void Save(this CT_ColorChangeEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/main/clrChange")
        {
            if (instance == null)
                return;

            CT_ColorChangeEffect.Write(partManager, elementName, instance.UseA);
            var from = instance.ClrFrom;
            // `DMLUtils.Save_CT_Color` is not followed by a `WriteEndElement` here, so that helper
            // completes each colour element itself, and the next line only closes `clrChange`.
            if (from != null)
                DMLUtils.Save_CT_Color(partManager, saveManager, from, "http://purl.oclc.org/ooxml/drawingml/main/clrFrom");

            var to = instance.ClrTo;
            if (to != null)
                DMLUtils.Save_CT_Color(partManager, saveManager, to, "http://purl.oclc.org/ooxml/drawingml/main/clrTo");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The receiver is read without a null check. The element is opened with the `Name`
        /// attribute, and the four lists are written in the order background fill, effect, fill,
        /// line, each only when non-null.
        /// </summary>
        public static void Save(this CT_StyleMatrix instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_StyleMatrix.Write(partManager, elementName, instance.Name);
            if (instance.BgFillStyleLst != null)
                instance.BgFillStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgFillStyleLst");
            if (instance.EffectStyleLst != null)
                instance.EffectStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectStyleLst");
            if (instance.FillStyleLst != null)
                instance.FillStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillStyleLst");
            if (instance.LnStyleLst != null)
                instance.LnStyleLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnStyleLst");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each item in `List` is saved through the four-argument `Save` form, which takes the
        /// writer before the name. Each item supplies its own `ElementName`, so one loop can emit
        /// items of different types under different names. A null `List` still yields the empty
        /// wrapper element.
        /// </summary>
        public static void Save(this CT_BackgroundFillStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.List != null)
            {
                foreach (var item in instance.List)
                    item.Save(partManager, writer, item.ElementName, saveManager);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Every item is written under the one name `effectStyle`. For example, three items produce
        /// the wrapper with three `effectStyle` children. A null collection yields just the empty
        /// wrapper.
        /// </summary>
        public static void Save(this CT_EffectStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.EffectStyle != null)
            {
                foreach(var item in instance.EffectStyle)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectStyle");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Same scheme as the background fill list: each item names its own element through
        /// `ElementName`, and the wrapper is written even when `List` is null.
        /// </summary>
        public static void Save(this CT_FillStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.List != null)
            {
                foreach (var item in instance.List)
                    item.Save(partManager, writer, item.ElementName, saveManager);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Every item in `Ln` is written as an `ln` element inside the wrapper. A null `Ln` leaves
        /// the wrapper empty.
        /// </summary>
        public static void Save(this CT_LineStyleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Ln != null)
            {
                foreach (var item in instance.Ln)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ln");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with the `Dpi` and `RotWithShape` attributes. `blip`, `srcRect`
        /// and the group follow in that order, each only when non-null.
        /// </summary>
        public static void Save(this CT_BlipFillProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_BlipFillProperties_DML.Write(partManager, elementName, instance.Dpi, instance.RotWithShape);
            if(instance.Blip != null)
                instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");
            if (instance.SrcRect != null)
                instance.SrcRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");
            // The group is given null as its element name, so this method supplies no name for it.
            // What the group writes is left to its own `Save`.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This overload never reads the receiver, so it writes the empty element even when called
        /// on a null value.
        /// </summary>
        public static void Save(this CT_GroupFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Like the group fill overload, this writes an empty element and does not read the
        /// receiver.
        /// </summary>
        public static void Save(this CT_NoFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The receiver is read without a null check. `Prst` goes on the element as an attribute,
        /// and `bgClr` is written before `fgClr`.
        /// </summary>
        public static void Save(this CT_PatternFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PatternFillProperties.Write(partManager, elementName, instance.Prst);
            if(instance.BgClr != null)
                instance.BgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");

            if (instance.FgClr != null)
                instance.FgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element's only possible content is `Group`. With no group, an empty element is
        /// written.
        /// </summary>
        public static void Save(this CT_SolidColorFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an empty element. Unlike the null-checked effect overloads above, it has no
        /// default name and no null check, so the caller always supplies the name.
        /// </summary>
        public static void Save(this CT_AlphaFloorEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is a wrapper whose only content is the optional group. A null group yields an empty
        /// element.
        /// </summary>
        public static void Save(this CT_ColorReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is a wrapper whose only content is the optional group, written with a null element
        /// name like the other group calls.
        /// </summary>
        public static void Save(this CT_DuotoneEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Every `extLst` child in this class is written through this overload or the cast in the
        /// hyperlink overload. The list's content comes solely from `Group`.
        /// </summary>
        public static void Save(this CT_OfficeArtExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with the `Blend` attribute, and the optional group is written
        /// inside it before it is closed.
        /// </summary>
        public static void Save(this CT_FillOverlayEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_FillOverlayEffect.Write(partManager, elementName, instance.Blend);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an empty element. The receiver's properties are not read.
        /// </summary>
        public static void Save(this CT_GrayscaleEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Hue`, `Lum` and `Sat`. The blip overload
        /// above makes the same call inline.
        /// </summary>
        public static void Save(this CT_HSLEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_HSLEffect.Write(partManager, elementName, instance.Hue, instance.Lum, instance.Sat);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Bright` and `Contrast`. The blip overload
        /// makes the same call inline.
        /// </summary>
        public static void Save(this CT_LuminanceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LuminanceEffect.Write(partManager, elementName, instance.Bright, instance.Contrast);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Amt` and `Hue`. The blip overload makes the
        /// same call inline.
        /// </summary>
        public static void Save(this CT_TintEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TintEffect.Write(partManager, elementName, instance.Amt, instance.Hue);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete element is produced by the `DMLUtils` helper, so no end call follows. The
        /// next two overloads use the same arrangement.
        /// </summary>
        public static void Save(this CT_PositiveFixedPercentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PositiveFixedPercentage(partManager, instance, elementName);
        }

        public static void Save(this CT_FixedPercentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_FixedPercentage(partManager, instance, elementName);
        }

        public static void Save(this CT_Percentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Percentage(partManager, instance, elementName);
        }

        /// <summary>
        /// Complement, gamma and grayscale transforms carry nothing written here. Each becomes an
        /// empty element under the caller's name.
        /// </summary>
        public static void Save(this CT_ComplementTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        public static void Save(this CT_GammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        public static void Save(this CT_GrayscaleTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The angle and percentage value types below are written entirely by `DMLUtils` helpers,
        /// with no element opened or closed in this class.
        /// </summary>
        public static void Save(this CT_PositiveFixedAngle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PositiveFixedAngle(partManager, instance, elementName);
        }

        public static void Save(this CT_PositivePercentage instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PositivePercentage(partManager, instance, elementName);
        }

        public static void Save(this CT_Angle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Angle(partManager, instance, elementName);
        }

        /// <summary>
        /// The inverse and inverse gamma transforms are empty elements, written without reading the
        /// receiver.
        /// </summary>
        public static void Save(this CT_InverseTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        public static void Save(this CT_InverseGammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `Name` and `Type` and then holds the optional group. This is
        /// the full container path, as opposed to the attribute-only `cont` written inside
        /// `alphaMod`.
        /// </summary>
        public static void Save(this CT_EffectContainer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_EffectContainer.Write(partManager, elementName, instance.Name, instance.Type);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Rad`.
        /// </summary>
        public static void Save(this CT_AlphaOutsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_AlphaOutsetEffect.Write(partManager, elementName, instance.Rad);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with the `Blend` attribute. Its `cont` child goes through the
        /// container overload above, so the container's group is included here.
        /// </summary>
        public static void Save(this CT_BlendEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_BlendEffect.Write(partManager, elementName, instance.Blend);
            if (instance.Cont != null)
                instance.Cont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Ref`.
        /// </summary>
        public static void Save(this CT_EffectReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_EffectReference.Write(partManager, elementName, instance.Ref);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is a wrapper holding only the optional group.
        /// </summary>
        public static void Save(this CT_FillEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `Rad`, and the optional group is nested inside it.
        /// </summary>
        public static void Save(this CT_GlowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_GlowEffect.Write(partManager, elementName, instance.Rad);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `BlurRad`, `Dir` and `Dist`, and the optional group follows
        /// inside it.
        /// </summary>
        public static void Save(this CT_InnerShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_InnerShadowEffect.Write(partManager, elementName, instance.BlurRad, instance.Dir, instance.Dist);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Nine attribute values are passed positionally. Their order must match the parameter
        /// order of `CT_OuterShadowEffect.Write`, or the values would land on the wrong attributes.
        /// The optional group follows.
        /// </summary>
        public static void Save(this CT_OuterShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_OuterShadowEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.Kx, instance.Ky, instance.RotWithShape, instance.Sx, instance.Sy);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `Dir`, `Dist` and `Prst`, and the optional group is nested
        /// inside it.
        /// </summary>
        public static void Save(this CT_PresetShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PresetShadowEffect.Write(partManager, elementName, instance.Dir, instance.Dist, instance.Prst);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Fourteen values are passed positionally and no children are written. The argument order
        /// must match `CT_ReflectionEffect.Write`.
        /// </summary>
        public static void Save(this CT_ReflectionEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_ReflectionEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.EndA, instance.EndPos, instance.FadeDir, instance.Kx, instance.Ky, instance.RotWithShape, instance.StA, instance.StPos, instance.Sx, instance.Sy);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying the `Tx` and `Ty` offsets.
        /// </summary>
        public static void Save(this CT_RelativeOffsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_RelativeOffsetEffect.Write(partManager, elementName, instance.Tx, instance.Ty);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Rad`.
        /// </summary>
        public static void Save(this CT_SoftEdgesEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_SoftEdgesEffect.Write(partManager, elementName, instance.Rad);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with six positional values: `Kx`, `Ky`, `Sx`,
        /// `Sy`, `Tx`, `Ty`.
        /// </summary>
        public static void Save(this CT_TransformEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TransformEffect.Write(partManager, elementName, instance.Kx, instance.Ky, instance.Sx, instance.Sy, instance.Tx, instance.Ty);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is a wrapper whose content is the optional group. An empty element is written when
        /// there is none.
        /// </summary>
        public static void Save(this CT_Color_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the `Uri` attribute is written, and no element content is produced by this
        /// overload.
        /// </summary>
        public static void Save(this CT_OfficeArtExtension instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_OfficeArtExtension.Write(partManager, elementName, instance.Uri);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each stop in `Gs` becomes a `gs` child through the gradient stop overload below. A null
        /// `Gs` leaves the wrapper empty.
        /// </summary>
        public static void Save(this CT_GradientStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Gs != null)
            {
                foreach (var item in instance.Gs)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gs");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Ang` and `Scaled`.
        /// </summary>
        public static void Save(this CT_LinearShadeProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LinearShadeProperties.Write(partManager, elementName, instance.Ang, instance.Scaled);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with the `Path` attribute, followed by an optional `fillToRect`
        /// child.
        /// </summary>
        public static void Save(this CT_PathShadeProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PathShadeProperties.Write(partManager, elementName, instance.Path);
            if (instance.FillToRect != null)
                instance.FillToRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillToRect");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with the `Pos` attribute, and the optional group is nested inside
        /// it.
        /// </summary>
        public static void Save(this CT_GradientStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_GradientStop.Write(partManager, elementName, instance.Pos);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// `scene3d` and `sp3d` are written before the group, so the group's output always comes
        /// last in the item.
        /// </summary>
        public static void Save(this CT_EffectStyleItem instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Scene3d != null)
                instance.Scene3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/scene3d");
            if (instance.Sp3d != null)
                instance.Sp3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sp3d");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each effect is optional and written in a fixed order: `blur`, `fillOverlay`, `glow`,
        /// `innerShdw`, `outerShdw`, `prstShdw`, `reflection`, `softEdge`. An effect list with
        /// nothing set still produces the empty wrapper.
        /// </summary>
        public static void Save(this CT_EffectList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Blur != null)
                instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");
            if (instance.FillOverlay != null)
                instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");
            if (instance.Glow != null)
                instance.Glow.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow");
            if (instance.InnerShdw != null)
                instance.InnerShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw");
            if (instance.OuterShdw != null)
                instance.OuterShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw");
            if (instance.PrstShdw != null)
                instance.PrstShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw");
            if (instance.Reflection != null)
                instance.Reflection.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection");
            if (instance.SoftEdge != null)
                instance.SoftEdge.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The children are written in the order `backdrop`, `camera`, `extLst`, `lightRig`, each
        /// only when non-null.
        /// </summary>
        public static void Save(this CT_Scene3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Backdrop != null)
                instance.Backdrop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/backdrop");
            if (instance.Camera != null)
                instance.Camera.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/camera");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            if (instance.LightRig != null)
                instance.LightRig.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lightRig");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with four attributes. Two bevels, contour colour, `extLst` and
        /// extrusion colour follow in that order.
        /// </summary>
        public static void Save(this CT_Shape3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Shape3D.Write(partManager, elementName, instance.ContourW, instance.ExtrusionH, instance.PrstMaterial, instance.Z);
            if (instance.BevelB != null)
                instance.BevelB.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelB");
            if (instance.BevelT != null)
                instance.BevelT.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelT");
            if (instance.ContourClr != null)
                instance.ContourClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/contourClr");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            if (instance.ExtrusionClr != null)
                instance.ExtrusionClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extrusionClr");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The children are written in the order `anchor`, `extLst`, `norm`, `up`, each only when
        /// non-null.
        /// </summary>
        public static void Save(this CT_Backdrop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Anchor != null)
                instance.Anchor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/anchor");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            if (instance.Norm != null)
                instance.Norm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/norm");
            if (instance.Up != null)
                instance.Up.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/up");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `Fov`, `Zoom` and `Prst`, and holds an optional `rot` child.
        /// </summary>
        public static void Save(this CT_Camera instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Camera.Write(partManager, elementName, instance.Fov, instance.Zoom, instance.Prst);
            if (instance.Rot != null)
                instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `Dir` and `Rig`, and holds an optional `rot` child saved
        /// through the overload for its type.
        /// </summary>
        public static void Save(this CT_LightRig instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LightRig.Write(partManager, elementName, instance.Dir, instance.Rig);
            if (instance.Rot != null)
                instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `X`, `Y`, `Z`.
        /// </summary>
        public static void Save(this CT_Point3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Point3D.Write(partManager, elementName, instance.X, instance.Y, instance.Z);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Dx`, `Dy`, `Dz`.
        /// </summary>
        public static void Save(this CT_Vector3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Vector3D.Write(partManager, elementName, instance.Dx, instance.Dy, instance.Dz);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Lat`, `Lon`, `Rev`.
        /// </summary>
        public static void Save(this CT_SphereCoords instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_SphereCoords.Write(partManager, elementName, instance.Lat, instance.Lon, instance.Rev);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `H`, `Prst`, `W`.
        /// </summary>
        public static void Save(this CT_Bevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Bevel.Write(partManager, elementName, instance.H, instance.Prst, instance.W);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an empty element and does not read the receiver.
        /// </summary>
        public static void Save(this CT_LineJoinBevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each entry in `Ds` becomes a `ds` element through the dash stop overload, which hands
        /// the whole element to `DMLUtils`.
        /// </summary>
        public static void Save(this CT_DashStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Ds != null)
            {
                foreach (var item in instance.Ds)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ds");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The line end, miter join and preset dash overloads are each written completely by their
        /// `DMLUtils` helper.
        /// </summary>
        public static void Save(this CT_LineEndProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_LineEndProperties(partManager, instance, elementName);
        }

        public static void Save(this CT_LineJoinMiterProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_LineJoinMiterProperties(partManager, instance, elementName);
        }

        public static void Save(this CT_PresetLineDashProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PresetLineDashProperties(partManager, instance, elementName);
        }

        /// <summary>
        /// Writes an empty element and does not read the receiver.
        /// </summary>
        public static void Save(this CT_LineJoinRound instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete `ds` element comes from the `DMLUtils` helper, so `DashStopList` only has
        /// to open and close its wrapper.
        /// </summary>
        public static void Save(this CT_DashStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_DashStop(partManager, instance, elementName);
        }

        /// <summary>
        /// The two follow-text underline forms are empty elements written under the caller's name.
        /// </summary>
        public static void Save(this CT_TextUnderlineFillFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        public static void Save(this CT_TextUnderlineLineFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is a wrapper whose only content is the optional group.
        /// </summary>
        public static void Save(this CT_TextUnderlineFillGroupWrapper instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This helper takes the element name before the instance, the reverse of most other
        /// `DMLUtils` calls here. It writes the complete element.
        /// </summary>
        public static void Save(this CT_TextFont instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_TextFont(partManager, elementName, instance);
        }

        /// <summary>
        /// Unlike most `DMLUtils.Write_` calls in this class, this one is followed by a
        /// `WriteEndElement`, so the helper leaves the hyperlink element open for `extLst` and
        /// `snd`.
        /// </summary>
        public static void Save(this CT_Hyperlink instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Hyperlink(partManager, elementName, instance);
            // `ExtLst` is cast with `as`. If it holds some other type, the cast yields null and no
            // `extLst` is written, without any exception.
            var ext = instance.ExtLst as CT_OfficeArtExtensionList;
            if (ext != null)
                ext.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            if (instance.Snd != null)
                instance.Snd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/snd");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete element is written by the helper, so nothing is closed here.
        /// </summary>
        public static void Save(this CT_EmbeddedWAVAudioFile instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_EmbeddedWAVAudioFile(partManager, elementName, instance);
        }

        /// <summary>
        /// `WriteStartElement` is called without a prefix, unlike the 'a'-prefixed overloads. The
        /// prefix then depends on the writer's behaviour for that case.
        /// </summary>
        public static void Save(this CT_FillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with the `Idx` attribute, and the optional group is nested inside
        /// it.
        /// </summary>
        public static void Save(this CT_StyleMatrixReference_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_StyleMatrixReference_DML.Write(partManager, elementName, instance.Idx);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is opened without a prefix, like the fill properties overload, and holds only the
        /// optional group.
        /// </summary>
        public static void Save(this CT_EffectProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The follow-text bullet colour and size forms are empty elements.
        /// </summary>
        public static void Save(this CT_TextBulletColorFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        public static void Save(this CT_TextBulletSizeFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Val`.
        /// </summary>
        public static void Save(this CT_TextBulletSizePercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextBulletSizePercent.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Val`.
        /// </summary>
        public static void Save(this CT_TextBulletSizePoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextBulletSizePoint.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The typeface follow-text and no-bullet forms are empty elements.
        /// </summary>
        public static void Save(this CT_TextBulletTypefaceFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        public static void Save(this CT_TextNoBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `StartAt` and `Type`.
        /// </summary>
        public static void Save(this CT_TextAutonumberBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextAutonumberBullet.Write(partManager, elementName, instance.StartAt, instance.Type);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Char`.
        /// </summary>
        public static void Save(this CT_TextCharBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextCharBullet.Write(partManager, elementName, instance.Char);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is opened without a prefix, and holds the optional `blip` child saved through the
        /// blip overload above.
        /// </summary>
        public static void Save(this CT_TextBlipBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (instance.Blip != null)
                instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is opened without a prefix. The default paragraph properties come first, then
        /// levels 1 through 9 in order, then `extLst`, each only when non-null.
        /// </summary>
        public static void Save(this CT_TextListStyle_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (instance.DefPPr != null)
                instance.DefPPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defPPr");
            if (instance.Lvl1pPr != null)
                instance.Lvl1pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr");
            if (instance.Lvl2pPr != null)
                instance.Lvl2pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr");
            if (instance.Lvl3pPr != null)
                instance.Lvl3pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr");
            if (instance.Lvl4pPr != null)
                instance.Lvl4pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr");
            if (instance.Lvl5pPr != null)
                instance.Lvl5pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr");
            if (instance.Lvl6pPr != null)
                instance.Lvl6pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr");
            if (instance.Lvl7pPr != null)
                instance.Lvl7pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr");
            if (instance.Lvl8pPr != null)
                instance.Lvl8pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr");
            if (instance.Lvl9pPr != null)
                instance.Lvl9pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Nineteen attribute values are passed positionally and must match the parameter order of
        /// `CT_TextBodyProperties_DML.Write`. The children follow in the order `prstTxWarp`,
        /// `scene3d`, `extLst`, then the two groups, so `extLst` comes before both groups.
        /// </summary>
        public static void Save(this CT_TextBodyProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextBodyProperties_DML.Write(partManager, elementName, instance.Anchor, instance.AnchorCtr, instance.BIns, instance.CompatLnSpc, instance.ForceAA, instance.FromWordArt, instance.HorzOverflow, instance.LIns, instance.NumCol, instance.RIns, instance.Rot, instance.RtlCol, instance.SpcCol, instance.SpcFirstLastPara, instance.TIns, instance.Upright, instance.Vert, instance.VertOverflow, instance.Wrap);
            if (instance.PrstTxWarp != null)
                instance.PrstTxWarp.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstTxWarp");
            if (instance.Scene3d != null)
                instance.Scene3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/scene3d");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            if (instance.Group1 != null)
                instance.Group1.Save(partManager, saveManager, writer, null);
            if (instance.Group2 != null)
                instance.Group2.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `Algn` and `Pos`.
        /// </summary>
        public static void Save(this CT_TextTabStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextTabStop.Write(partManager, elementName, instance.Algn, instance.Pos);
            writer.WriteEndElement();
        }

        /// <summary>
        /// This is opened without a prefix. A null `Runs` simply yields a paragraph with no runs.
        /// </summary>
        public static void Save(this CT_TextParagraph_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Paragraph properties are written before the runs, and the end-of-paragraph run
            // properties come last. Changing this order changes the element order in the output.
            if (instance.PPr != null)
                instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");
            if (instance.Runs != null)
            {
                // Every run is passed null as its element name, so the element name used by each
                // run is decided inside that run's `Save`.
                foreach (var item in instance.Runs)
                    item.Save(partManager, saveManager, writer, null);
            }
            if (instance.EndParaRPr != null)
                instance.EndParaRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete element comes from the `DMLUtils` helper.
        /// </summary>
        public static void Save(this CT_Transform2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Transform2D(partManager, elementName, instance);
        }

        /// <summary>
        /// The element is opened with `BwMode`. Children follow in the order `xfrm`, first group,
        /// second group, `ln`, third group, `scene3d`, `sp3d`, `extLst`, so `ln` always sits
        /// between the second and third groups.
        /// </summary>
        public static void Save(this CT_ShapeProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_ShapeProperties_DML.Write(partManager, elementName, instance.BwMode);
            if (instance.Xfrm != null)
                instance.Xfrm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/xfrm");
            if (instance.Group1 != null)
                instance.Group1.Save(partManager, saveManager, writer, null);
            if (instance.Group2 != null)
                instance.Group2.Save(partManager, saveManager, writer, null);
            if (instance.Ln != null)
                instance.Ln.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ln");
            if (instance.Group3 != null)
                instance.Group3.Save(partManager, saveManager, writer, null);
            if (instance.Scene3d != null)
                instance.Scene3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/scene3d");
            if (instance.Sp3d != null)
                instance.Sp3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sp3d");
            if (instance.ExtLst != null)
                instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element carrying `Z`.
        /// </summary>
        public static void Save(this CT_FlatText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_FlatText.Write(partManager, elementName, instance.Z);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an empty element and does not read the receiver.
        /// </summary>
        public static void Save(this CT_TextNoAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This writes an attribute-only element with `FontScale` and `LnSpcReduction`.
        /// </summary>
        public static void Save(this CT_TextNormalAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextNormalAutofit.Write(partManager, elementName, instance.FontScale, instance.LnSpcReduction);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The element is opened with `Prst`. When `AvLst` is non-null, an `avLst` wrapper is
        /// written directly here around one `gd` per item, so an empty collection gives an empty
        /// `avLst`, while a null one gives no `avLst` at all.
        /// </summary>
        public static void Save(this CT_PresetTextShape instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PresetTextShape.Write(partManager, elementName, instance.Prst);
            if (instance.AvLst != null)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");
                foreach(var item in instance.AvLst)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an empty element and does not read the receiver.
        /// </summary>
        public static void Save(this CT_TextShapeAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each guide in `Gd` becomes a `gd` element written completely by the guide overload
        /// below. A null `Gd` leaves the wrapper empty.
        /// </summary>
        public static void Save(this CT_GeomGuideList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Gd != null)
            {
                foreach(var item in instance.Gd)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete element, including its attributes, comes from the `DMLUtils` helper.
        /// </summary>
        public static void Save(this CT_GeomGuide instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_GeomGuide(partManager, elementName, instance);
        }

        /// <summary>
        /// The receiver is read without a null check. The lists are written in the order `ahLst`,
        /// `avLst`, `cxnLst`, `gdLst`, `pathLst`, then `rect`, each only when non-null.
        /// </summary>
        public static void Save(this CT_CustomGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.AhLst != null)
                instance.AhLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahLst");
            if (instance.AvLst != null)
                instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");
            if (instance.CxnLst != null)
                instance.CxnLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxnLst");
            if (instance.GdLst != null)
                instance.GdLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gdLst");
            if (instance.PathLst != null)
                instance.PathLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pathLst");
            if (instance.Rect != null)
                instance.Rect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rect");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This `DMLUtils` helper is followed by a `WriteEndElement`, so it leaves the element open
        /// for the optional `avLst` child.
        /// </summary>
        public static void Save(this CT_PresetGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PresetGeometry2D(partManager, elementName, instance);
            if (instance.AvLst != null)
                instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");
            writer.WriteEndElement();
        }

        /// <summary>
        /// `Handles` is iterated without a null check, so it must be non-null. For example, a list
        /// holding a polar handle, an XY handle and an item of some other type writes `ahPolar`,
        /// then `ahXY`, and nothing for the third item.
        /// </summary>
        public static void Save(this CT_AdjustHandleList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");

            foreach (var item in instance.Handles)
            {
                var handlePolar = item as CT_PolarAdjustHandle;
                // The XY cast is attempted only when the polar cast failed, so each item is
                // written at most once.
                var handleXY = handlePolar == null ? item as CT_XYAdjustHandle : null;

                if (handlePolar != null)
                    handlePolar.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahPolar");
                // An item that is neither handle type falls through both checks and is left out of
                // the output.
                if (handleXY != null)
                    handleXY.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahXY");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each site in `Cxn` becomes a `cxn` child. A null `Cxn` leaves the wrapper empty.
        /// </summary>
        public static void Save(this CT_ConnectionSiteList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Cxn != null)
            {
                foreach(var  item in instance.Cxn)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxn");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each path in `Path` becomes a `path` child through the `CT_Path2D` overload below.
        /// </summary>
        public static void Save(this CT_Path2DList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (instance.Path != null)
            {
                foreach (var item in instance.Path)
                    item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/path");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The helper opens the path element, and the `WriteEndElement` at the end closes it.
        /// Commands are written between the two, in list order.
        /// </summary>
        public static void Save(this CT_Path2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Path2D(partManager, elementName, instance);
            if (instance.Commands != null)
            {
                foreach (var item in instance.Commands)
                {
                    // Only commands that implement `ISaveToXLSX` are written. Each is saved under
                    // its own `ElementName`, so one loop can emit commands of different kinds, and
                    // any other object in the list is left out.
                    var saveable = item as ISaveToXLSX;
                    if (saveable != null)
                        saveable.Save(partManager, writer, saveable.ElementName, saveManager);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete `rect` element comes from the `DMLUtils` helper.
        /// </summary>
        public static void Save(this CT_GeomRect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_GeomRect(partManager, instance, elementName);
        }

        /// <summary>
        /// The helper leaves the handle element open. `pos` is written through a two-argument
        /// `Save` that takes only the part manager, and the element is then closed here.
        /// </summary>
        public static void Save(this CT_PolarAdjustHandle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_PolarAdjustHandle(partManager, instance, elementName);
            if (instance.Pos != null)
                instance.Pos.Save(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pos");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Same arrangement as the polar handle: the helper opens the element, the optional `pos`
        /// is written, and then the element is closed.
        /// </summary>
        public static void Save(this CT_XYAdjustHandle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_XYAdjustHandle(partManager, instance, elementName);
            if (instance.Pos != null)
                instance.Pos.Save(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pos");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The helper opens the connection site, an optional `pos` follows, and the site is closed
        /// here.
        /// </summary>
        public static void Save(this CT_ConnectionSite instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_ConnectionSite(partManager, instance, elementName);
            if (instance.Pos != null)
                instance.Pos.Save(partManager, "http://purl.oclc.org/ooxml/drawingml/main/pos");
            writer.WriteEndElement();
        }

        /// <summary>
        /// The complete element comes from the `DMLUtils` helper.
        /// </summary>
        public static void Save(this CT_Point2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            DMLUtils.Write_CT_Point2D(partManager, instance, elementName);
        }

        /// <summary>
        /// The run is opened with a null prefix. `rPr` is written before `t`. A null `T` omits `t`
        /// entirely, while an empty string still writes an empty `t` element through `WriteValue`.
        /// </summary>
        public static void Save(this CT_RegularTextRun_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, null);
            if (instance.RPr != null)
                instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");
            if (instance.T != null)
                instance.T.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/t", "a");
            writer.WriteEndElement();
        }

        /// <summary>
        /// This extension on `string` writes one element whose text is the receiver. A null or
        /// empty receiver produces the element with no text. For example, "Hi" with name `t` and
        /// prefix 'a' yields a `t` element containing Hi.
        /// </summary>
        public static void WriteValue(this string instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, string prefix)
        {
            writer.WriteStartElement(elementName, prefix);
            if (!string.IsNullOrEmpty(instance))
                writer.WriteValue(instance);
            writer.WriteEndElement();
        }
        #endregion Save
    }
}
