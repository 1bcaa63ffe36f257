/*
 * Describes a data source. Id, Title, ProviderType and Subtitle are fixed by the constructor
 * through private setters. The refresh rate and the two server-processing flags stay publicly
 * settable and nullable, so they may be left without a value.
 */
using System;

namespace Infragistics.Reveal
{
    public class DataSourceInfo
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
        public string ProviderType
        {
            get;
            private set;
        }
        public string Subtitle
        {
            get;
            private set;
        }
        public int? DefaultRefreshRate { get; set; }
        public bool? ProcessDataOnServerDefaultValue { get; set; }
        public bool? ProcessDataOnServerReadOnly { get; set; }

        public DataSourceInfo(String id, String title, String providerType, String subtitle, int? defaultRefreshRate, bool? processDataOnServerDefaultValue, bool? processDataOnServerReadOnly)
        {
            this.Id = id;
            this.Title = title;
            this.ProviderType = providerType;
            this.Subtitle = subtitle;
            this.DefaultRefreshRate = defaultRefreshRate;
            this.ProcessDataOnServerDefaultValue = processDataOnServerDefaultValue;
            this.ProcessDataOnServerReadOnly = processDataOnServerReadOnly;
        }
    }
}
