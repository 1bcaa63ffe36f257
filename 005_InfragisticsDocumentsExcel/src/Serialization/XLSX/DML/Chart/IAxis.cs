/*
 * Describes one chart axis to the XLSX serializer. It gives the axis's own id and the id of the
 * axis it crosses, shared axis properties, and tick and label settings. Most of those settings are
 * nullable, so an unset value stays apart from a default one. Save writes the axis through the
 * part manager, save manager and XML writer passed in.
 */
using System;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal interface IAxis
    {
        AxisType AxisType { get; }

        uint Id { get; }

        uint CrossAxId { get; }

        EG_AxShared SharedProps { get; }

        bool AxisCrossesBetween { get; }

        /// <summary>
        /// A nullable time unit paired with a flag, so the unit can be absent while the flag still
        /// carries a value.
        /// </summary>
        Tuple<ST_TimeUnit?, bool> BaseUnit { get; }

        CT_DispUnits DispUnits { get; }

        ST_LblAlgn? TickLabelAlignment { get; }

        bool? TickLabelMultiLevel { get; }

        int? TickMarkSkipValue { get; }

        int? TickLabelSkip { get; }

        int? TickLabelOffset { get; }

        CategoryType? CategoryType { get; }

        void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer);

        /// <summary>
        /// Each out value is nullable, so a major unit can be reported without a minor one, and the
        /// reverse.
        /// </summary>
        bool TryGetMajorMinorUnit(out double? major, out double? minor);

        bool TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor);
    }
}
