/*
 * Describes one item of a data source: Id, Title and the owning DataSourceInfo are fixed by the
 * constructor, while the nullable refresh rate and server-processing flag stay settable
 * afterwards.
 */
using System;

namespace Infragistics.Reveal
{
    public class DataSourceItemInfo
    {
        public string Id
        {
            get;
            private set;
        }
        public string Title
        {
            get;
            private set;
        }
        /// <summary>
        /// Holds a reference to the DataSourceInfo passed in, so changes to its settable properties
        /// show through here.
        /// </summary>
        public DataSourceInfo DataSource
        {
            get;
            private set;
        }
        public int? DefaultRefreshRate { get; set; }
        public bool? ProcessDataOnServer { get; set; }

        public DataSourceItemInfo(String id, String title, DataSourceInfo dataSource, int? defaultRefreshRate, bool? processDataOnServer)
        {
            this.Id = id;
            this.Title = title;
            this.DataSource = dataSource;
            this.DefaultRefreshRate = defaultRefreshRate;
            this.ProcessDataOnServer = processDataOnServer;
        }
    }
}
