/*
 * Carries the inputs for producing a cell's display text: the column is fixed at construction,
 * while the formatting, measurement and scaling options are public fields the caller fills in
 * afterwards.
 */
using System;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
    class GetCellTextParameters
    {
        public readonly short ColumnIndex;

        public PreventTextFormattingTypes PreventTextFormattingTypes;
        public TextFormatMode TextFormatMode;

        public bool? UseCalculatedValues;

        public Func<TextMetricsProviderBase> MetricsProviderFactory;
        public ValueFormatterOptions Options;
        public float ScaleFactor;
        public int ReservedSpace;

        public GetCellTextParameters(short columnIndex)
        {
            ColumnIndex = columnIndex;
        }
    }
}
