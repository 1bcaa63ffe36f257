/*
 * Handlers that turn chart-ex DrawingML elements into object-model values and attach them to an
 * enclosing object found through the part manager. The color-transform loaders read a percentage,
 * or create an empty gamma object, and hand it to whichever object of six color types
 * `SerializationUtils.GetISupportSetPropertyImpl` returns, keyed by an `ElementPropertyIds` entry.
 * The extension loader appends a uri-only `CT_OfficeArtExtension` to a `CT_OfficeArtExtensionList`
 * obtained by `Get`. The paragraph-level loaders read `CT_TextParagraphProperties_DML`, place it
 * in one slot of a `CT_TextListStyle`, then pass it to `Push`. Each handler quietly drops its
 * value when no target is found.
 */
using System;
using DrawingCore = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {
        /// <summary>
        /// Reads the satMod element's percentage and stores it on the enclosing color under
        /// `_satMod`. The percentage loaders that follow, lum through blueMod, share this exact
        /// shape and differ only in the property id they set.
        /// </summary>
        public static void LoadSatMod(XmlPartManagerBase partManager)
        {
            // These are the six color kinds that can carry a transform. The same list is rebuilt
            // in every color-transform loader, so a new color type has to be added to each copy.
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};

            // The `as` cast gives null instead of throwing when the manager is of another kind,
            // and that null is passed on to both helper calls.
            var opm = partManager as ObjectModelChartExPartManager;
            // The value is read before any target is looked up, so it is parsed even when no color
            // will accept it.
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            // Only an object of one of the listed types can receive the value. When none is
            // returned, the method ends without error and the percentage is lost.
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._satMod, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`. The percentage is stored under `_lum`.
        /// </summary>
        public static void LoadLum(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._lum, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_lumOff`.
        /// </summary>
        public static void LoadLumOff(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._lumOff, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_lumMod`.
        /// </summary>
        public static void LoadLumMod(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._lumMod, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_red`.
        /// </summary>
        public static void LoadRed(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._red, val);
            }
        }

        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_redOff`.
        /// </summary>
        public static void LoadRedOff(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._redOff, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`. For example, if the object returned for the type list is a
        /// `CT_SchemeColor_DML`, a redMod element ends with that scheme color holding the read
        /// `CT_Percentage` under `_redMod`.
        /// </summary>
        public static void LoadRedMod(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._redMod, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_green`.
        /// </summary>
        public static void LoadGreen(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._green, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_greenOff`.
        /// </summary>
        public static void LoadGreenOff(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._greenOff, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_greenMod`.
        /// </summary>
        public static void LoadGreenMod(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._greenMod, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_blue`.
        /// </summary>
        public static void LoadBlue(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._blue, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_blueOff`.
        /// </summary>
        public static void LoadBlueOff(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._blueOff, val);
            }
        }
        /// <summary>
        /// Same flow as `LoadSatMod`, storing the read percentage under `_blueMod`.
        /// </summary>
        public static void LoadBlueMod(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_Percentage val = DMLUtils.Read_CT_Percentage(opm);
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._blueMod, val);
            }
        }
        /// <summary>
        /// Unlike the percentage loaders, this one reads nothing from the part manager. A new
        /// `CT_GammaTransform` is created and stored under `_gamma`, so only the fact that the
        /// element occurred is recorded on the color.
        /// </summary>
        public static void LoadGamma(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            // The part manager is never consulted for a value here. The new instance carries
            // whatever its constructor sets.
            CT_GammaTransform val = new CT_GammaTransform();
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._gamma, val);
            }
        }
        /// <summary>
        /// Mirrors `LoadGamma`: a new `CT_InverseGammaTransform` with nothing read into it is
        /// stored under `_invGamma` on the matching color.
        /// </summary>
        public static void LoadInvGamma(XmlPartManagerBase partManager)
        {
            var types = new Type[]{
				typeof(CT_ScRgbColor),
				typeof(CT_SRgbColor_DML),
				typeof(CT_HslColor),
				typeof(CT_SystemColor),
				typeof(CT_SchemeColor_DML),
				typeof(CT_PresetColor),
			};
            var opm = partManager as ObjectModelChartExPartManager;
            CT_InverseGammaTransform val = new CT_InverseGammaTransform();
            var iset = SerializationUtils.GetISupportSetPropertyImpl(opm, types, false);
            if (iset != null)
            {
                iset.SetProperty(ElementPropertyIds._invGamma, val);
            }
        }
        /// <summary>
        /// Adds one extension entry to the list that `Get` returns. When that list is null, the
        /// element is ignored and nothing is read.
        /// </summary>
        public static void LoadExt_DML(XmlPartManagerBase partManager)
        {
            var pm = partManager as ObjectModelChartExPartManager;
            // The lookup happens before reading, unlike the paragraph loaders, so a missing list
            // stops the handler before `CT_OfficeArtExtension.Read` is ever called.
            CT_OfficeArtExtensionList record = Get<CT_OfficeArtExtensionList>(pm, true);
            if (record == null)
                return;
            string uri;
            // `Read` only returns the uri through its out parameter. The appended extension is
            // built from that uri alone.
            CT_OfficeArtExtension.Read(pm, out uri);
            CT_OfficeArtExtension ext = new CT_OfficeArtExtension() { Uri = uri };
            record.Group.Ext.Add(ext);
        }
        /// <summary>
        /// Reads default paragraph properties into the `DefPPr` slot of the list style returned by
        /// `Get`. The level loaders below follow the same steps for their own slots.
        /// </summary>
        public static void LoadDefPPr(XmlPartManagerBase partManager)
        {
            var pm = partManager as ObjectModelChartExPartManager;
            // The properties are read before the list style is looked up, so when `Get` returns
            // null the freshly read value is simply discarded.
            CT_TextParagraphProperties_DML e = CT_TextParagraphProperties_DML.Read(pm);
            var record = Get<CT_TextListStyle>(pm, true);
            if (record == null)
                return;
            // This is a plain assignment, so a second defPPr element under the same list style
            // replaces the first one.
            record.DefPPr = e;
            // `e` is pushed only after it is attached to the list style. On the early return it is
            // neither attached nor pushed.
            Push(pm, e);
        }
        /// <summary>
        /// Same steps as `LoadDefPPr`, filling `Lvl1pPr`. A repeated element overwrites the earlier
        /// value.
        /// </summary>
        public static void LoadLvl1pPr(XmlPartManagerBase partManager)
        {
            var pm = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML e = CT_TextParagraphProperties_DML.Read(pm);
            var record = Get<CT_TextListStyle>(pm, true);
            if (record == null)
                return;
            record.Lvl1pPr = e;
            Push(pm, e);
        }
        /// <summary>
        /// Same steps as `LoadDefPPr`, filling `Lvl2pPr`. A repeated element overwrites the earlier
        /// value.
        /// </summary>
        public static void LoadLvl2pPr(XmlPartManagerBase partManager)
        {
            var pm = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML e = CT_TextParagraphProperties_DML.Read(pm);
            var record = Get<CT_TextListStyle>(pm, true);
            if (record == null)
                return;
            record.Lvl2pPr = e;
            Push(pm, e);
        }
        /// <summary>
        /// Same steps as `LoadDefPPr`, filling `Lvl3pPr`. A repeated element overwrites the earlier
        /// value.
        /// </summary>
        public static void LoadLvl3pPr(XmlPartManagerBase partManager)
        {
            var pm = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML e = CT_TextParagraphProperties_DML.Read(pm);
            var record = Get<CT_TextListStyle>(pm, true);
            if (record == null)
                return;
            record.Lvl3pPr = e;
            Push(pm, e);
        }
        /// <summary>
        /// Same steps as `LoadDefPPr`, filling `Lvl4pPr`. A repeated element overwrites the earlier
        /// value.
        /// </summary>
        public static void LoadLvl4pPr(XmlPartManagerBase partManager)
        {
            var pm = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML e = CT_TextParagraphProperties_DML.Read(pm);
            var record = Get<CT_TextListStyle>(pm, true);
            if (record == null)
                return;
            record.Lvl4pPr = e;
            // As in every paragraph loader, `Push` follows the assignment, so whatever is pushed
            // is the same object now held in the list style's slot.
            Push(pm, e);
        }
    }
}
