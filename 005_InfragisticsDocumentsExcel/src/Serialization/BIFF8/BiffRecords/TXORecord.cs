/*
 * Reads and writes the text attached to a worksheet shape. A cell comment's text becomes a
 * FormattedString with character runs, and any other shape with text gets a FormattedText whose
 * runs are spread over its paragraphs. Load takes the target shape from the load manager's context
 * stack, decodes the alignment bits, the text and an array of eight-byte formatting runs, and then
 * keeps the raw option flags and rotation on the shape. Save rebuilds those flags from the current
 * alignment and passes the text and runs to SaveText, which writes the header, the string and the
 * run array closed by a terminating run. ResolveFont adjusts system-colored fonts as runs are
 * loaded.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class TXORecord : Biff8RecordBase
    {
        /// <summary>
        /// Field order matches Save: option flags, rotation, six skipped bytes, text length,
        /// run-array length in bytes, four skipped bytes, then the text and the runs.
        /// </summary>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            ushort optionFlags = loadManager.CurrentRecordStream.ReadUInt16();
            // Bits 1 to 3 carry horizontal alignment and bits 4 to 6 vertical alignment; they are
            // applied only to text shapes that are not comments, while the whole flags value is
            // stored on the shape at the end.
            int horizontalAlignmentBits = Utilities.GetBits(optionFlags, 1, 3);
            int verticalAlignmentBits = Utilities.GetBits(optionFlags, 4, 6);
            ushort tceRotation = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.Seek(6L, System.IO.SeekOrigin.Current);
            ushort textLength = loadManager.CurrentRecordStream.ReadUInt16();
            // This is a byte count, not a run count; each run takes eight bytes.
            ushort formattingRunsLength = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.Seek(4L, System.IO.SeekOrigin.Current);
            // The shape must already be on the context stack. The comment test comes first, so a
            // shape that matches both casts is treated as a comment.
            WorksheetShape worksheetShape = loadManager.ContextStack.Get <WorksheetShape>();
            WorksheetCellComment worksheetCellComment = worksheetShape as WorksheetCellComment;
            WorksheetShapeWithText worksheetShapeWithText = worksheetShape as WorksheetShapeWithText;
            if (worksheetCellComment != null)
            {
                FormattedStringElement formattedStringElement;
                // Empty text reads neither the string nor any runs from the stream.
                if (textLength == 0)
                {
                    formattedStringElement = new FormattedStringElement();
                }
                else
                {
                    StringElement stringElement = loadManager.CurrentRecordStream.ReadFormattedString(textLength);
                    formattedStringElement = new FormattedStringElement(stringElement.UnformattedString);
                    // For example, a run array of 24 bytes gives three runs. Save always appends a
                    // final run whose first character equals the text length, and the bounds check
                    // below drops that one.
                    int runCount = formattingRunsLength / 8;
                    for (int i = 0; i < runCount; i++)
                    {
                        ushort firstChar = loadManager.CurrentRecordStream.ReadUInt16();
                        ushort fontIndex = loadManager.CurrentRecordStream.ReadUInt16();
                        loadManager.CurrentRecordStream.Seek(4L, System.IO.SeekOrigin.Current);
                        // Runs that start at or past the end of the text add nothing, which
                        // discards the terminating run.
                        if (firstChar < textLength)
                        {
                            FormattedStringRun formattedStringRun = new FormattedStringRun(formattedStringElement, firstChar);
                            // The run's own font takes the formatting of the workbook font at
                            // fontIndex, after ResolveFont has adjusted its system color for
                            // comment text.
                            formattedStringRun.GetFont(loadManager.Workbook).SetFontFormatting(TXORecord.ResolveFont(loadManager, (int)fontIndex, true));
                            formattedStringElement.FormattingRuns.Add(formattedStringRun);
                        }
                    }
                }
                worksheetCellComment.Text = new FormattedString(loadManager.Workbook, formattedStringElement, false, false);
            }
            else if (worksheetShapeWithText != null)
            {
                FormattedText formattedText;
                if (textLength == 0)
                {
                    formattedText = new FormattedText(string.Empty);
                }
                else
                {
                    StringElement textElement = loadManager.CurrentRecordStream.ReadFormattedString(textLength);
                    formattedText = new FormattedText(textElement.UnformattedString);
                    // The enumerator only moves forward, so each run is placed relative to the
                    // furthest paragraph reached so far.
                    using (System.Collections.Generic.IEnumerator<FormattedTextParagraph> enumerator = formattedText.Paragraphs.GetEnumerator())
                    {
                        if (!enumerator.MoveNext())
                        {
                            // With no paragraphs Load returns here, so the text, the alignment and
                            // the shape's TXO flags and rotation are not assigned.
                            return;
                        }
                        FormattedTextParagraph currentParagraph = enumerator.Current;
                        // nextParagraph becomes null once the last paragraph is current, which
                        // stops the boundary loop below.
                        FormattedTextParagraph nextParagraph = enumerator.MoveNext() ? enumerator.Current : null;
                        int runCount = formattingRunsLength / 8;
                        FormattedTextRun previousRun = null;
                        for (int j = 0; j < runCount; j++)
                        {
                            ushort firstChar = loadManager.CurrentRecordStream.ReadUInt16();
                            ushort fontIndex = loadManager.CurrentRecordStream.ReadUInt16();
                            loadManager.CurrentRecordStream.Seek(4L, System.IO.SeekOrigin.Current);
                            // Every paragraph boundary up to the run's first character is crossed,
                            // so the run lands in the paragraph that contains it.
                            while (nextParagraph != null && nextParagraph.StartIndex <= (int)firstChar)
                            {
                                // A run that starts past a boundary means the previous run's
                                // formatting also covers the start of the new paragraph, so a copy
                                // of it is added at offset 0. For example, with paragraphs at 0
                                // and 10 and runs at 0 and 12, reaching the run at 12 copies the
                                // run from 0 into the second paragraph and then adds the new run
                                // at offset 2.
                                if (firstChar != (ushort)nextParagraph.StartIndex && previousRun != null)
                                {
                                    FormattedTextRun continuedRun = new FormattedTextRun(nextParagraph, 0);
                                    continuedRun.InitializeFrom(previousRun, loadManager.Workbook);
                                    nextParagraph.AddFormattingRun(continuedRun);
                                }
                                currentParagraph = nextParagraph;
                                nextParagraph = (enumerator.MoveNext() ? enumerator.Current : null);
                            }
                            if (firstChar < textLength)
                            {
                                // The offset is made relative to the paragraph by subtracting its
                                // start index.
                                FormattedTextRun formattedTextRun = new FormattedTextRun(currentParagraph, (int)firstChar - currentParagraph.StartIndex);
                                formattedTextRun.GetFont(loadManager.Workbook).SetFontFormatting(TXORecord.ResolveFont(loadManager, (int)fontIndex, false));
                                currentParagraph.AddFormattingRun(formattedTextRun);
                                // previousRun keeps the last run added so that later boundary
                                // crossings can copy it.
                                previousRun = formattedTextRun;
                            }
                        }
                    }
                }
                VerticalTextAlignment verticalAlignment;
                // Only 1 and 3 give Top and Bottom; every other value, 4 and 7 included, gives
                // Center.
                switch (verticalAlignmentBits)
                {
                    case 1:
                        verticalAlignment = VerticalTextAlignment.Top;
                        break;
                    case 2:
                        verticalAlignment = VerticalTextAlignment.Center;
                        break;
                    case 3:
                        verticalAlignment = VerticalTextAlignment.Bottom;
                        break;
                    case 4:
                    case 7:
                        verticalAlignment = VerticalTextAlignment.Center;
                        break;
                    default:
                        verticalAlignment = VerticalTextAlignment.Center;
                        break;
                }
                formattedText.VerticalAlignment = verticalAlignment;
                HorizontalTextAlignment horizontalAlignment;
                // Unlisted values such as 0, 5 and 6 fall back to Center.
                switch (horizontalAlignmentBits)
                {
                    case 1:
                        horizontalAlignment = HorizontalTextAlignment.Left;
                        break;
                    case 2:
                        horizontalAlignment = HorizontalTextAlignment.Center;
                        break;
                    case 3:
                        horizontalAlignment = HorizontalTextAlignment.Right;
                        break;
                    case 4:
                        horizontalAlignment = HorizontalTextAlignment.Justified;
                        break;
                    case 7:
                        horizontalAlignment = HorizontalTextAlignment.Distributed;
                        break;
                    default:
                        horizontalAlignment = HorizontalTextAlignment.Center;
                        break;
                }
                // The single alignment from the record is applied to every paragraph, while Save
                // writes back only the first paragraph's alignment.
                for (int k = 0; k < formattedText.Paragraphs.Count; k++)
                {
                    formattedText.Paragraphs[k].Alignment = horizontalAlignment;
                }
                worksheetShapeWithText.Text = formattedText;
            }
            // Flags and rotation are stored for any shape, even one that is neither a comment nor
            // a text shape, so Save can write them back with only the alignment bits rebuilt.
            worksheetShape.TxoOptionFlags = optionFlags;
            worksheetShape.TxoRotation = tceRotation;
        }

        /// <summary>
        /// Returns the loaded font at fontIndex, or a clone with a system text color when the
        /// font's color is a system color at a palette index from 64 through 81. Index 81 for
        /// comments and index 64 for other text keep the original. For example, a comment font at
        /// index 70 gets the info-text color, and a text-box font at index 70 gets the window-text
        /// color.
        /// </summary>
        private static WorkbookFontData ResolveFont(WorkbookLoadManagerExcel2003 loadManager, int fontIndex, bool isComment)
        {
            WorkbookFontData workbookFontData = loadManager.Fonts[fontIndex];
            if (workbookFontData.ColorInfo != null && workbookFontData.ColorInfo.IsSystemColor)
            {
                int paletteIndex = loadManager.Workbook.Palette.FindIndex(workbookFontData.ColorInfo, ColorableItem.CellFont);
                if (isComment)
                {
                    if (81 == paletteIndex)
                    {
                        return workbookFontData;
                    }
                }
                else if (64 == paletteIndex || 64 == paletteIndex)
                {
                    return workbookFontData;
                }
                if (64 <= paletteIndex && paletteIndex <= 81)
                {
                    // Cloning leaves the entry in loadManager.Fonts itself unchanged.
                    workbookFontData = workbookFontData.CloneInternal();
                    workbookFontData.ColorInfo = new WorkbookColorInfo(isComment ? SystemColorsInternal.InfoTextColor : SystemColorsInternal.WindowTextColor);
                    return workbookFontData;
                }
            }
            return workbookFontData;
        }

        /// <summary>
        /// Writes the layout Load reads. Nothing is written when no shape is on the context stack.
        /// </summary>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorksheetShape worksheetShape = saveManager.ContextStack.Get <WorksheetShape>();
            if (worksheetShape == null)
            {
                return;
            }
            WorksheetCellComment worksheetCellComment = worksheetShape as WorksheetCellComment;
            WorksheetShapeWithText worksheetShapeWithText = worksheetShape as WorksheetShapeWithText;
            // Starts from the flags kept at load time, so bits this code does not model pass
            // through unchanged.
            ushort optionFlags = worksheetShape.TxoOptionFlags;
            if (worksheetShapeWithText != null)
            {
                if (worksheetShapeWithText.Text != null)
                {
                    // 65409 clears bits 1 through 6, the two alignment fields, before AddBits
                    // fills them again; all other bits are kept.
                    optionFlags &= 65409;
                    int width;
                    // Mirrors Load: Top is 1, Center is 2, Bottom is 3, and anything else is 2.
                    switch (worksheetShapeWithText.Text.VerticalAlignment)
                    {
                        case VerticalTextAlignment.Top:
                            width = 1;
                            break;
                        case VerticalTextAlignment.Center:
                            width = 2;
                            break;
                        case VerticalTextAlignment.Bottom:
                            width = 3;
                            break;
                        default:
                            width = 2;
                            break;
                    }
                    Utilities.AddBits(ref optionFlags, width, 4, 6);
                    // Horizontal alignment comes from the first paragraph only, and 2 is written
                    // when there are no paragraphs or the alignment is not listed. Justified and
                    // JustifiedLow share 4, and Distributed and ThaiDistributed share 7, so Load
                    // turns them back into Justified and Distributed.
                    int val = 2;
                    if (worksheetShapeWithText.Text.Paragraphs.Count != 0)
                    {
                        switch (worksheetShapeWithText.Text.Paragraphs[0].Alignment)
                        {
                            case HorizontalTextAlignment.Left:
                                val = 1;
                                break;
                            case HorizontalTextAlignment.Center:
                                val = 2;
                                break;
                            case HorizontalTextAlignment.Right:
                                val = 3;
                                break;
                            case HorizontalTextAlignment.Justified:
                            case HorizontalTextAlignment.JustifiedLow:
                                val = 4;
                                break;
                            case HorizontalTextAlignment.Distributed:
                            case HorizontalTextAlignment.ThaiDistributed:
                                val = 7;
                                break;
                        }
                    }
                    Utilities.AddBits(ref optionFlags, val, 1, 3);
                }
            }
            saveManager.CurrentRecordStream.Write(optionFlags);
            saveManager.CurrentRecordStream.Write(worksheetShape.TxoRotation);
            // Six zero bytes fill the gap that Load skips after the rotation.
            saveManager.CurrentRecordStream.Write(new byte[6]);
            if (worksheetCellComment != null)
            {
                // Comment text held in another element type is converted first, so that its
                // unformatted string and formatting runs are available.
                FormattedStringElement formattedStringElement = worksheetCellComment.Text.Element as FormattedStringElement;
                if (formattedStringElement == null)
                {
                    formattedStringElement = worksheetCellComment.Text.ConvertToFormattedStringElement();
                }
                // The runs are copied into the list that SaveText writes. When there are none, a
                // single run at character 0 is supplied, so at least one run precedes the
                // terminator.
                System.Collections.Generic.List<FormattingRunBase> formattingRuns = new System.Collections.Generic.List<FormattingRunBase>(formattedStringElement.FormattingRuns);
                if (formattingRuns.Count == 0)
                {
                    formattingRuns.Add(new FormattedStringRun(formattedStringElement, 0));
                }
                TXORecord.SaveText(saveManager, formattedStringElement.UnformattedString, formattingRuns);
                return;
            }
            if (worksheetShapeWithText != null)
            {
                if (worksheetShapeWithText.Text == null)
                {
                    // A text box with no text writes a zero text length, a zero run length and
                    // the trailing four bytes, as SaveText does for empty text.
                    saveManager.CurrentRecordStream.Write((ushort)0);
                    saveManager.CurrentRecordStream.Write((ushort)0);
                    saveManager.CurrentRecordStream.Write(new byte[4]);
                    return;
                }
                // Runs from all paragraphs are gathered in paragraph order, and SaveText writes
                // each one at FirstFormattedCharAbsolute, its position in the whole text.
                System.Collections.Generic.List <FormattingRunBase> formattingRuns = new System.Collections.Generic.List <FormattingRunBase>();
                for (int i = 0; i < worksheetShapeWithText.Text.Paragraphs.Count; i++)
                {
                    FormattedTextParagraph formattedTextParagraph = worksheetShapeWithText.Text.Paragraphs[i];
                    formattingRuns.AddRange(formattedTextParagraph.GetFormattingRuns(saveManager.Workbook));
                }
                if (formattingRuns.Count == 0)
                {
                    FormattedTextParagraph firstParagraph;
                    if (worksheetShapeWithText.Text.Paragraphs.Count == 0)
                    {
                        // Adding an empty paragraph changes the shape's Text, so the fallback run
                        // has a paragraph to belong to.
                        firstParagraph = worksheetShapeWithText.Text.Paragraphs.Add(string.Empty);
                    }
                    else
                    {
                        firstParagraph = worksheetShapeWithText.Text.Paragraphs[0];
                    }
                    formattingRuns.Add(new FormattedTextRun(firstParagraph, 0));
                }
                TXORecord.SaveText(saveManager, worksheetShapeWithText.Text.ToString(), formattingRuns);
            }
        }
        /// <summary>
        /// Writes the text length, the run-array length and four zero bytes. For non-empty text it
        /// then writes the string, each run as first character, font index and four zero bytes, and
        /// a closing run at the text length with font 0. For example, a 10-character string with
        /// two runs gives a run-array length of 8 * 3 = 24 bytes, which Load divides back into
        /// three runs before dropping the closing one.
        /// </summary>
        private static void SaveText(WorkbookSaveManagerExcel2003 saveManager, string unformattedString, System.Collections.Generic.List <FormattingRunBase> formattingRuns)
        {
            saveManager.CurrentRecordStream.Write((ushort)unformattedString.Length);
            int runCount = formattingRuns.Count;
            // Empty text writes a zero run length and no runs, whatever the list holds, matching
            // Load's empty case, which reads neither string nor runs.
            if (unformattedString.Length == 0)
            {
                saveManager.CurrentRecordStream.Write((ushort)0);
            }
            else
            {
                saveManager.CurrentRecordStream.Write((ushort)(8 * (runCount + 1)));
            }
            saveManager.CurrentRecordStream.Write(new byte[4]);
            if (unformattedString.Length == 0)
            {
                return;
            }
            saveManager.CurrentRecordStream.CapCurrentBlock();
            saveManager.CurrentRecordStream.Write(unformattedString);
            saveManager.CurrentRecordStream.CapCurrentBlock();
            foreach (FormattingRunBase run in formattingRuns)
            {
                WorkbookFontProxy fontInternal = run.GetFontInternal(saveManager.Workbook);
                // A font with no SaveIndex is written as font index 0.
                ushort fontIndex = fontInternal.SaveIndex.GetValueOrDefault();
                saveManager.CurrentRecordStream.Write((ushort)run.FirstFormattedCharAbsolute);
                saveManager.CurrentRecordStream.Write(fontIndex);
                saveManager.CurrentRecordStream.Write(new byte[4]);
            }
            saveManager.CurrentRecordStream.Write((ushort)unformattedString.Length);
            saveManager.CurrentRecordStream.Write((ushort)0);
            saveManager.CurrentRecordStream.Write(new byte[4]);
        }
        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.TXO;
            }
        }
    }
}
