/*
 * Container record for solver rules. One constructor builds it from a worksheet's solver records,
 * adding each as a child and then setting Instance to the resulting child count. The other
 * constructor is used before loading, and Load defers entirely to the base container.
 * ValidateChildRecord accepts only five rule record types as children.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
    using System.Collections.Generic;

    internal sealed class SolverContainer : EscherRecordContainerBase
    {
        #region Constructor

        /// <summary>
        /// Uses version 0xF with Instance and length both starting at 0. Instance is set after the
        /// children are added.
        /// </summary>
        public SolverContainer(Worksheet worksheet)
            : base(0xF, 0, 0)
        {
            List<IEscherRecord> records = worksheet.GetSolverRecords();

            foreach (IEscherRecord record in records)
            {
                // The cast requires every record returned by GetSolverRecords to derive from
                // EscherRecordBase.
                this.AddChildRecord((EscherRecordBase)record);
            }

            // Instance must be set after the loop so that it counts every added child. An empty
            // rule list leaves it at 0.
            this.Instance = (ushort)this.ChildRecordCount;
        }

        public SolverContainer(byte version, ushort instance, uint recordLength)
            : base(version, instance, recordLength) { }

        #endregion Constructor

        #region Base class overrides

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            base.Load(loadManager);
        }

        /// <summary>
        /// Accepts the connector, align, arc, client and callout rule types. Any other child type
        /// returns false.
        /// </summary>
        protected override bool ValidateChildRecord(EscherRecordBase childRecord)
        {
            EscherRecordType recordType = childRecord.Type;

            return recordType == EscherRecordType.ConnectorRule ||
                recordType == EscherRecordType.AlignRule ||
                recordType == EscherRecordType.ArcRule ||
                recordType == EscherRecordType.ClientRule ||
                recordType == EscherRecordType.CalloutRule;
        }

        public override EscherRecordType Type
        {
            get
            {
                return EscherRecordType.SolverContainer;
            }
        }
        #endregion Base class overrides
    }
}
