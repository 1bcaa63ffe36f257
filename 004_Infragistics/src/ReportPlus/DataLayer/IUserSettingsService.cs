namespace Infragistics.ReportPlus.DataLayer
{
    using Api;
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// Defines the contract for user settings access and storage that are values the user expects to persist across invokes of the app, things like preferences, data source history, credentials etc.
    /// User settings are stored per host/account (not user necessarily) (ej /company/2 and /company/3 will have different settings collections)
    /// </summary>
    public interface IUserSettingsService
    {
        /// <summary>
        /// Returns the user settings collection.
        /// </summary>
        /// <param name="userContext">User Context</param>
        /// <returns>User settings collection</returns>
        UserSettings GetUserSettings(IDataLayerUserContext userContext);
    }

    /// <summary>
    /// Data Layer service that localizes widgets.
    /// </summary>
    public interface IWidgetLocalizationService
    {
        /// <summary>
        /// Localizes the widget by loading the resource files found in it
        /// </summary>
        /// <param name="widget">To localize</param>
        void LocalizeWidget(Widget widget);
    }
}
