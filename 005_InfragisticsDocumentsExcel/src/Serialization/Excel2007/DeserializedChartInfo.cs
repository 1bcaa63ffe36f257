/*
 * Copies chart parts out of a ChartDeserializationCache into dictionaries typed by part kind, each
 * keyed by the cache entry's key. FromChartStylePartCache checks each cached object's runtime
 * type. Chart entries go to Charts when they are CT_ChartSpace, otherwise to ChartsEx when they
 * are CT_ChartSpaceEx. Style and color style entries are filtered the same way, and entries of any
 * other type are dropped.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.Excel2007;

internal class DeserializedChartInfo
{
    public DeserializedChartInfo()
    {
        Charts = new Dictionary<string, CT_ChartSpace>();
        ChartsEx = new Dictionary<string, CT_ChartSpaceEx>();
        Styles = new Dictionary<string, CT_ChartStyle>();
        ColorStyles = new Dictionary<string, CT_ColorStyle>();
        // CurrentIndex starts at zero; nothing in this class changes it afterwards.
        CurrentIndex = 0;
    }

    public Dictionary<string, CT_ChartSpace> Charts
    {
        get;
        private set;
    }

    public Dictionary<string, CT_ChartSpaceEx> ChartsEx
    {
        get;
        private set;
    }

    public Dictionary<string, CT_ChartStyle> Styles
    {
        get;
        private set;
    }

    public CT_StyleMatrix FormatScheme
    {
        get;
        set;
    }

    public Dictionary<string, CT_ColorStyle> ColorStyles
    {
        get;
        private set;
    }

    public int CurrentIndex
    {
        get; 
        set;
    }

    public static DeserializedChartInfo FromChartStylePartCache(ChartDeserializationCache partCache)
    {
        var toReturn = new DeserializedChartInfo();

        // Becomes null when the cached format scheme is missing or is not a CT_StyleMatrix.
        toReturn.FormatScheme = partCache._FormatScheme as CT_StyleMatrix;

        foreach (var kvp in partCache._Charts)
        {
            var val = kvp.Value as CT_ChartSpace;
            // The extended cast is tried only when the plain chart cast failed, so an entry goes
            // into at most one of the two dictionaries.
            var valEx = val == null ? kvp.Value as CT_ChartSpaceEx : null;

            if (val != null || valEx != null)
            {
                if (val != null) // This is not the prettiest code in the world, but dictionaries with Object types
                {                // would require a new cast everywhere later.
                    toReturn.Charts.Add(kvp.Key, val);
                }
                else if (valEx != null)
                {
                    toReturn.ChartsEx.Add(kvp.Key, valEx);
                }
            }
        }

        foreach (var kvp in partCache._ChartStyles)
        {
            var val = kvp.Value as CT_ChartStyle;
            // Entries whose value is not a CT_ChartStyle are skipped rather than added as null.
            if (val != null)
                toReturn.Styles.Add(kvp.Key, val);
        }

        foreach (var kvp in partCache._ColorStyles)
        {
            var val = kvp.Value as CT_ColorStyle;
            if(val != null)
            {
                toReturn.ColorStyles.Add(kvp.Key, val);
            }
        }

        return toReturn;
    }
}
