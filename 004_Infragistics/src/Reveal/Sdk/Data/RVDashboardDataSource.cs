using Infragistics;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using System.ComponentModel;
using System.Linq;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// The base class for all Reveal SDK data sources that connect to data.
	/// </summary>
	public abstract class RVDashboardDataSource : IDataSource
	{
		/// <summary>
		/// The unique identifier of the data source
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// The name displayed to the user in the dashboard. As a best practice, use alphanumeric characters and be descriptive for your users, 
		/// for example QA_DB or UserInfo_engineering.
		/// </summary>
		public string Title { get; set;  }
		/// <summary>
		/// The subtitle sometimes displayed to the user in the dashboard. This property may be blank.
		/// </summary>
		public string Subtitle { get;set;}
		/// <summary>
		/// The data refresh rate, in number of seconds, used in the dashboard designer. Set to null if you do not want to set a value.
		/// The interval at which Reveal attempts to update visualizations. This value is used by PagedDataSource and LivePanels.
		/// Use this property on visualization items to set the data refresh rate at the visualization level. 
		/// Use the Reveal.sdk.RevealView.DefaultRefreshRate property to set the data refresh rate for the entire dashboard layer.
		/// </summary>
		public int? DefaultRefreshRate { get; set; }

		/// <summary>
		/// A constructor to create a new, empty data source of this type.
		/// </summary>
		public RVDashboardDataSource()
		{
			// Each new instance gets a fresh id, so two newly built sources never share an Id even
			// with identical settings.
			this.Id = NativeStringUtility.GenerateUID();
			// New server-processing-capable sources default to processing on the server.
			if (this is IProcessDataOnServerDataSource)
			{
				((IProcessDataOnServerDataSource)this).ProcessDataOnServerDefaultValue = true;
			}
		}

		/// <summary>
		/// A protected constructor that creates a data source instance from the native, Platform model data source.
		/// </summary>
		/// <param name="modelDataSource">The Platform data source.</param>
		protected RVDashboardDataSource(BaseDataSource modelDataSource)
		{
			this.Title = modelDataSource.Description;
			this.Id = modelDataSource.Id;
			this.Subtitle = modelDataSource.Subtitle;
			this.DefaultRefreshRate = modelDataSource.DefaultExpiration;
			if (this is IProcessDataOnServerDataSource)
			{
				IProcessDataOnServerDataSource aggSource = (IProcessDataOnServerDataSource)this;
				// Missing keys default to server processing enabled and not read-only.
				aggSource.ProcessDataOnServerDefaultValue =
					modelDataSource.Properties.GetBoolValue(ProviderKeys.ServerAggregationModeDefaultValue, true);
				aggSource.ProcessDataOnServerReadOnly =
					modelDataSource.Properties.GetBoolValue(ProviderKeys.ServerAggregationModeReadOnly, false);
			}
		}

		/// <summary>
		/// A protected virtual method which converts the Reveal SDK data source instance to a Platform data source form.
		/// </summary>
		/// <returns>The new Platform data source instance.</returns>
		protected virtual BaseDataSource ToModelDataSource()
		{
			var dsrc = new DataSource();
			dsrc.Id = this.Id;
			dsrc.Provider = this.ProviderKey;
			dsrc.Description = this.Title;
			dsrc.Subtitle = this.Subtitle;
			dsrc.DefaultExpiration = this.DefaultRefreshRate;

			if (this is IProcessDataOnServerDataSource)
			{
				var aggSource = (IProcessDataOnServerDataSource)this;
				dsrc.Properties.SetBoolValue(ProviderKeys.ServerAggregationModeDefaultValue, aggSource.ProcessDataOnServerDefaultValue);
				dsrc.Properties.SetBoolValue(ProviderKeys.ServerAggregationModeReadOnly, aggSource.ProcessDataOnServerReadOnly);
			}

			return dsrc;
		}

		/// <summary>
		/// Returns a Platform data source instance containing all the data source options configured in the Reveal SDK data source object.
		/// </summary>
		/// <returns>The Platform data source instance.</returns>
		public BaseDataSource CreateModelDataSource()
		{
			// Subclasses may clear the Id; a null Id is replaced by the property-derived
			// identifier, so equal configurations get equal ids.
			BaseDataSource ds = this.ToModelDataSource();
			if (ds.Id == null)
			{
				ds.Id = DashboardModelUtils.GetNonCanonicalUniqueDataSourceIdentifier(ds);
			}
			return ds;
		}

		/// <summary>
		/// Do not override this method. Internal use only. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool HasValuesForServerSideOnlyProperties()
		{
			return false;
		}

		/// <summary>
		/// A property that indicates this data source's provider.
		/// </summary>
		protected abstract string ProviderKey
		{
			get;
		}

	}
}
