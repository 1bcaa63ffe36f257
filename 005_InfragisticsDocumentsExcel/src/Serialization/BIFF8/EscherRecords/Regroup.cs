/*
 * Reads and writes a record made of Instance pairs of 16-bit values, stored in two parallel arrays
 * named fridNews and fridOlds. Load sizes both arrays from Instance and reads each pair, new value
 * first. Save writes the base output and then the pairs in the same interleaved order. ToString
 * prints one line per pair.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
    using System.Text;

    internal class Regroup : EscherRecordBase
    {
        #region Constructor

        public Regroup(byte version, ushort instance, uint recordLength) : base (version, instance, recordLength) { }

        #endregion Constructor

        #region Base class overrides

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // Instance is the pair count. An Instance of 0 gives empty arrays and reads nothing.
            this.fridNews = new ushort[this.Instance];
            this.fridOlds = new ushort[this.Instance];

            for (int i = 0; i < this.fridNews.Length; i++)
            {
                this.fridNews[i] = loadManager.CurrentRecordStream.ReadUInt16();
                this.fridOlds[i] = loadManager.CurrentRecordStream.ReadUInt16();
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            base.Save(saveManager);

            // Both arrays are null when Load never ran, so only the base output is written. The
            // loop relies on fridOlds having the same length as fridNews, which Load guarantees.
            if (this.fridNews != null)
            {
                for (int i = 0; i < this.fridNews.Length; i++)
                {
                    saveManager.CurrentRecordStream.Write(this.fridNews[i]);
                    saveManager.CurrentRecordStream.Write(this.fridOlds[i]);
                }
            }
        }

        #endregion Load/Save

        #region ToString

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("------------------------------");
            builder.Append("\n");
            builder.Append(base.ToString());
            builder.Append("\n\n");

            if (this.fridNews != null)
            {
                for (int i = 0; i < this.fridNews.Length; i++)
                {
                    // Each line has the form "index: new, old", for example "0: 5, 3".
                    builder.Append(i);
                    builder.Append(": ");
                    builder.Append(this.fridNews[i]);
                    builder.Append(", ");
                    builder.Append(this.fridOlds[i]);
                    builder.AppendLine();
                }
            }


            builder.Append("------------------------------");

            return builder.ToString();
        }

        #endregion ToString

        #endregion Base class overrides

        #region Properties

        public override EscherRecordType Type
        {
            get
            {
                return EscherRecordType.Regroup;
            }
        }

        #endregion Properties

        #region Fields

        private ushort[] fridNews;
        private ushort[] fridOlds;

        #endregion Fields
    }
}
