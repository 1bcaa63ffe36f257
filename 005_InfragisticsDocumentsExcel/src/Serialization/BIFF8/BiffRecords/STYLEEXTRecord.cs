using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Reads and writes extended style information; on load it is stored and applied later.
    /// </summary>
    internal class STYLEEXTRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // collect the unprocessed records into a buffer 
            STYLEEXTRecordInfo styleExtInfo = new STYLEEXTRecordInfo();
            loadManager.CurrentRecordStream.ReadFrtHeader();
            styleExtInfo.flags = (byte)loadManager.CurrentRecordStream.ReadByte();
            styleExtInfo.iCategory = (byte)loadManager.CurrentRecordStream.ReadByte();
            styleExtInfo.builtInData = loadManager.CurrentRecordStream.ReadUInt16();
            styleExtInfo.stName = loadManager.CurrentRecordStream.ReadLPWideString();
            styleExtInfo.props = loadManager.CurrentRecordStream.ReadXFProps();

            // Deferred because the styles it refers to may not be loaded yet; LoadHelper applies
            // it later.
            loadManager.DeferredSTYLEEXTRecords.Add(styleExtInfo);
        }

        /// <summary>
        /// Matches one deferred entry to a workbook style by built-in type or name, then applies
        /// its flags and formatting.
        /// </summary>
        public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, STYLEEXTRecordInfo info)
        {
            WorkbookStyleCollection styles = loadManager.Workbook.Styles;
            List<WorkbookStyle> loadedStyles = loadManager.LoadedStyles;

            // we need to know these properties from the flags
            bool fBuiltIn = Utilities.TestBit(info.flags, 0);
            bool fHidden = Utilities.TestBit(info.flags, 1);
            bool fCustom = Utilities.TestBit(info.flags, 2);

            // and these, too, from the built-in info
            // 15819 - Properly split up the built-in style info.
            byte iLevel = (byte)(info.builtInData >> 8);
            byte iType = (byte)(info.builtInData & 0x00FF);

            // first see if there's a style with the built-in name and style reference name for this
            // gallery. This will be the case if the file was originally produced by this library, as
            // we implemented style localization to store these built-in XF names independent of the
            // culture.
            // NOTE: This is different from the notion/mechanism we use to resolve styles when the style
            //       name is blank or when the built-in flag is false.
            WorkbookStyle style = null;
            if (fBuiltIn)
                style = styles.GetBuiltInStyle((BuiltInStyleType)iType);
            if (style == null)
            {
                style = styles[info.stName];
            }
            // An entry whose style cannot be found is ignored.
            if (style == null)
                return;

            // remove the style if it is marked as hidden
            if (fHidden)
                styles.Remove(style);

            WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
            // A style found only by name but flagged as a known built-in type is replaced with a
            // built-in style keeping its format.
            if (fBuiltIn && Enum.IsDefined(typeof(BuiltInStyleType), (BuiltInStyleType)iType) && builtInStyle == null)
            {
                // if this is supposed to be a custom style but we had not already found
                // the built-in style, then it must be localized (ie. a non-en-US). For
                // this case, we need to recreate it as a built-in style as we originally
                // were not able to determine that it was built-in because we had no
                // resource file providing its name.
                int styleIndex = loadedStyles.IndexOf(style);

                builtInStyle = new WorkbookBuiltInStyle(loadManager.Workbook, style.StyleFormatInternal, (BuiltInStyleType)iType, iLevel);
                styles.Remove(style);
                styles.Add(builtInStyle);
                style = builtInStyle;

                // Set the style in the loadedStyles collection since that will get used later on
                // to set which style is used by which XF.
                if (styleIndex >= 0)
                    loadedStyles[styleIndex] = style;
            }

            // note the XF properties need to be applied AFTER the built in style type has been 
            // determined. Otherwise values will be overwritten because this function does checks on
            // the existing values and built in data before setting the properties.
            Biff8RecordStream.ApplyXFProps(loadManager.Workbook, style.StyleFormatInternal, false, info.props);
            if (builtInStyle != null)
                builtInStyle.IsCustomized = fCustom;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorkbookStyle style = saveManager.ContextStack.Get<WorkbookStyle>();
            if (style == null)
            {
                return;
            }

            WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
            bool fCustom = builtInStyle != null && builtInStyle.IsCustomized;

            // write frt header
            saveManager.CurrentRecordStream.WriteFrtHeader();

            // write flags
            byte flags = 0;
            Utilities.SetBit(ref flags, style.IsBuiltIn, 0);
            // The hidden bit is always written clear.
            Utilities.SetBit(ref flags, false, 1);
            Utilities.SetBit(ref flags, fCustom, 2);
            saveManager.CurrentRecordStream.Write(flags);

            // write style category
            saveManager.CurrentRecordStream.Write((byte)style.Category);

            // write the built-in data
            // 15819 - Properly split up the built-in style info.
            ushort buildInData = 0xFFFF;
            if (builtInStyle != null)
            {
                buildInData = (ushort)((builtInStyle.OutlineLevel << 8) | (byte)builtInStyle.Type);
            }
            saveManager.CurrentRecordStream.Write(buildInData);

            // write the style name
            saveManager.CurrentRecordStream.WriteLPWideString(style.Name);

            // write the style XF properties
            saveManager.CurrentRecordStream.WriteXFProps(style.StyleFormatInternal);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.STYLEEXT; } }
    }

    /// <summary>
    /// Raw values from one record, kept until LoadHelper can apply them.
    /// </summary>
    internal class STYLEEXTRecordInfo
    {
        public byte flags;
        public byte iCategory;
        public ushort builtInData;
        public string stName;
        public XFProp[] props;
    }
}
