/*
 * Holds the enumerations shared by the request layer: write modes and sharing actions, session
 * content, HTTP method, task and response kinds, error and account kinds, cloud provider
 * identifiers, search and sort options, and report server item, parameter type and parameter state
 * codes.
 */
using Infragistics.Requests.Native;
using Newtonsoft.Json;

namespace Infragistics
{
  public enum DropboxWriteMode
  {
    Add,
    Overwrite
  }
  public enum DropboxAccessLevel
  {
    Owner,
    Editor,
    Viewer,
    ViewerNoComment
  }
  public enum DropboxFolderAction
  {
    ChangeOptions,
    DisableViewerInfo,
    EditContents,
    EnableViewerInfo,
    InviteEditor,
    InviteViewer,
    InviteViewerNoComment,
    RelinquishMembership,
    Unmount,
    Unshare,
    LeaveACopy,
    CreateLink,
    SetAccessInheritance
  }
  public enum DropboxFileAction
  {
    DisableViewerInfo,
    EditContents,
    EnableViewerInfo,
    InviteViewer,
    InviteViewerNoComment,
    Unshare,
    RelinquishMembership,
    CreateEditLink,
    CreateViewLink
  }

  public enum MicrosoftRole
  {
    Read,
    Write
  }
  public enum SessionContentType
  {
    JSON,
    XML,
    SoapXML,
    URLEncodeForm,
    AmazonJSON,
    MultipartFormData,
    OctetStream,
    None
  }
  public enum SessionType
  {
    Normal,
    Background
  }
  public enum SessionHTTPMethod
  {
    GET,
    POST,
    DELETE,
    PUT,
    PATCH,
    HEAD
  }
  public enum SessionTaskType
  {
    Data,
    Download
  }
  public enum SessionResponseType
  {
    STRING,
    XML,
    JSON,
    DATA,
    JSON_STREAMING,
    STREAM
  }
  public enum CloudErrorType
  {
    NoType,
    IGRefreshToken,
    NeedsOAuthorize,
    NeedsPermission
  }
  public enum AccountType
  {
    Generic,
    OAuth,
    Empty,
    Aws,
    TwoLeggedOAuth
  }
  public enum CloudProviderType
  {
    /// <summary>
    /// NotSet is zero and so is the default value of an unset field; later members take implicit
    /// values one above the previous member, so inserting or removing a member shifts the number of
    /// every member after it, including any numbers already stored or serialized.
    /// </summary>
    NotSet,

    Microsoft,
    Google,
    Box,
    Dropbox,
    SharePoint,
    Infragistics,
    GoogleAnalytics_REMOVED,
    MicrosoftProvider,
    GoogleProvider,
    Facebook,
    ReportPlus,
    Windows,
    SalesForce,
    Local,
    AppFigures,
    RestApi,
    Demo,
    BigQuery,
    DataDotWorld,
    Test,
    AzureAnalysisServices,
    Apple,
    HubSpot,
    QuickBooks,
    Marketo,
    S3,
    GoogleAds,
    Instagram,
    LinkedIn,
    Twitter,
    SalesForceMarketingCloud,
    GoogleSearch,
    InfragisticsLogin,
    GoogleAnalytics4,
    LinkedInOrganic,
    FacebookOrganic,
    ProviderTypeWorkfront,
    ProviderTypeNetSuite,
    ProviderTypeAlibaba,
    ProviderTypeZendeskSupport,
    ProviderTypeGitHub,
    ProviderTypeFlurry,
    ProviderTypeSmartsheet,
    ProviderTypeSunrise,
    ProviderTypeFreshdesk,
    ProviderTypeTalkdesk
  }
  public enum ContentPropertyType
  {
    Owner,
    FileType,
    FolderType,
    ContentLocation,
    LocationPath
  }
  public enum CookieStorageMode
  {
    Undefined,
    Request
  }
  /// <summary>
  /// Members are distinct powers of two, so several can be combined with bitwise OR and tested with
  /// AND; SearchUnsupported is zero and cannot be tested that way, and SearchByAuthor (16) and
  /// SearchByEmptyText (32) continue the 0x1, 0x2, 0x4, 0x8 sequence.
  /// </summary>
  public enum SearchCapabilities
  {
    SearchUnsupported = 0,
    SearchByText = 0x1,
    SearchByFileExtensions = 0x2,
    SearchByMimeTypes = 0x4,
    SearchByModifiedDateTime = 0x8,
    SearchByAuthor = 16,
    SearchByEmptyText = 32
  }
  public enum SessionRequestType
  {
    RTData,
    RTPlist,
    RTJSON,
    RTXML,
    RTImage,
    RTDownload,
    RTSuccess,
    RTError,
    RTDownloadStart
  }
  /// <summary>
  /// Numbers are fixed explicitly; apart from Default (0), each ascending value is followed by its
  /// descending value, e.g. DateAsc 5 and DateDesc 6.
  /// </summary>
  public enum CloudFileSortBy
  {
    Default              = 0,
    NameAsc              = 1,
    NameDesc             = 2,
    OwnerAsc             = 3,
    OwnerDesc            = 4,
    DateAsc              = 5,
    DateDesc             = 6
  }
  public enum SSRSServiceDenomination
  {
    REPORTSERVICE = 0,
    /// <summary>
    /// Has no explicit value and so is 1.
    /// </summary>
    EXECUTIONSERVICE
  }

  /// <summary>
  /// Explicit values 0 to 9 keep each item type's number fixed regardless of member order;
  /// SSRSItemTypeUnknown is the last, 9.
  /// </summary>
  public enum SSRSItemTypes
  {
    SSRSItemTypeComponent = 0,
    SSRSItemTypeDataSource = 1,
    SSRSItemTypeFolder = 2,
    SSRSItemTypeModel = 3,
    SSRSItemTypeLinkedReport = 4,
    SSRSItemTypeReport = 5,
    SSRSItemTypeResource = 6,
    SSRSItemTypeDataset = 7,
    SSRSItemTypeSite = 8,
    SSRSItemTypeUnknown = 9
  }

  public enum SSRSParameterTypeEnum
  {
    NONE = 0,
    BOOLEAN = 1,
    DATETIME = 2,
    INTEGER = 3,
    FLOAT = 4,
    STRING = 5
  }

  public enum SSRSParameterStateEnum
  {
    NONE = 0,
    HASVALIDVALUE = 1,
    MISSINGVALIDVALUE = 2,
    HASOUTSTANDINGDEPENDENCIES = 3,
    DYNAMICVALUESUNAVAILABLE = 4
  }
}
