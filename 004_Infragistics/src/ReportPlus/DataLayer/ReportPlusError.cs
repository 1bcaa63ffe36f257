/*
 * Describes a failure by code, message, detail, optional exception and a dictionary of extra
 * string values, with a dictionary form for transport. Every convenience constructor funnels into
 * the five-argument one, which also captures the exception's stack trace text. The static
 * CreateError factories turn exceptions and CPError values into errors with code Other. The JSON
 * form carries only the code, message, detail and extra info, so an error rebuilt from a
 * dictionary has no NativeError or StackTrace.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
  {
  public class ReportPlusError
    {
    // Additional info
    public static readonly string ADDITIONAL_INFO_NOT_FOUND = "not-found";
    /// <summary>
    /// Each constant is a key for the AdditionalInfo dictionary, set through AddAdditionalInfo and
    /// read back through GetAdditionalInfo.
    /// </summary>
    public static readonly string ADDITIONAL_INFO_DS_ID = "ds-id";
    public static readonly string ADDITIONAL_INFO_CLOUD_PROVIDER_ID = "cloud-prov-id";
    public static readonly string ADDITIONAL_INFO_CLOUD_PROVIDER_MISSING_SCOPES = "cloud-prov-scopes";
    public static readonly string ADDITIONAL_INFO_NOT_MATCH_ACCOUNTS = "different-accounts";
    public static readonly string ADDITIONAL_INFO_CLOUD_FILE_OWNER = "cloud-file-owner";
    public static readonly string ADDITIONAL_INFO_CLOUD_FILE_NAME = "cloud-file-name";
    public static readonly string ADDITIONAL_INFO_TUPLE_IDENTITY_FIELD_NAME = "tuple-id-field-name";

    private const string ATTR_ERRORMESSAGE = "errorMessage";
    private const string ATTR_ERRORCODE = "errorCode";
    private const string ATTR_ERRORDETAIL = "errorDetail";
    private const string ATTR_ADDITIONAL_INFO = "additionalInfo";

    public ReportPlusErrorCode ErrorCode { get; private set; }
    public string ErrorMessage { get; private set; }
    public string ErrorDetail { get; private set; }
    public System.Exception NativeError { get; private set; }
    public string StackTrace { get; private set; }
    public Dictionary<string, object> AdditionalInfo { get; private set; }

    public ReportPlusError ( ReportPlusErrorCode code, string message, string detail, Dictionary<string, object> additionalInfo, System.Exception error )
      {
      ErrorCode = code;
      ErrorMessage = message;
      ErrorDetail = detail;
      NativeError = error;
      AdditionalInfo = additionalInfo;
      StackTrace = NativeDataLayerUtility.GetStackTrace(error);
      }

    public ReportPlusError ( ReportPlusErrorCode code, string message, string detail, System.Exception error )
      : this(code, message, detail, null, error)
      {
      }

    public ReportPlusError ( ReportPlusErrorCode code, string message, System.Exception error )
      : this(code, message, null, null, error)
      {
      }

    public ReportPlusError ( ReportPlusErrorCode code, string message )
      : this(code, message, null, null, null)
      {
      }

    public ReportPlusError ( string message, string detail )
      : this(ReportPlusErrorCode.Other, message, detail, null, null)
      {
      }

    public ReportPlusError ( string message )
      : this(ReportPlusErrorCode.Other, message, null, null, null)
      {
      }

    /// <summary>
    /// Rebuilds an error from ToJson output. NativeError and StackTrace stay null, so ToString on
    /// the result shows only the code, message and detail.
    /// </summary>
    public ReportPlusError ( Dictionary<string, object> json )
      {
      ErrorCode = (ReportPlusErrorCode)JsonUtility.LoadInt(json, ATTR_ERRORCODE);
      ErrorMessage = JsonUtility.LoadString(json, ATTR_ERRORMESSAGE);
      ErrorDetail = JsonUtility.LoadString(json, ATTR_ERRORDETAIL);
      AdditionalInfo = (Dictionary<string, object>)JsonUtility.LoadObject(json, ATTR_ADDITIONAL_INFO);
      }

    public Dictionary<string, object> ToJson ()
      {
      var result = new Dictionary<string, object>();
      // The code is written directly as an int, and the JSON constructor casts it back with
      // LoadInt.
      result[ATTR_ERRORCODE] = (int)ErrorCode;
      JsonUtility.SaveObject(result, ATTR_ERRORMESSAGE, ErrorMessage);
      JsonUtility.SaveObject(result, ATTR_ERRORDETAIL, ErrorDetail);
      JsonUtility.SaveObject(result, ATTR_ADDITIONAL_INFO, AdditionalInfo);
      return result;
      }

    public static ReportPlusError CreateError ( System.Exception error )
      {
      // Only one level of AggregateException is unwrapped. If it has no inner exception, the
      // aggregate itself is reported.
      if (error is System.AggregateException)
        {
        error = error.InnerException != null ? error.InnerException : error;
        }
      // Falls back to the exception's full ToString text when its Message is null or empty, so the
      // resulting error always carries some text.
      string message = string.IsNullOrEmpty(error.Message) ? error.ToString() : error.Message;
      return new ReportPlusError(ReportPlusErrorCode.Other, message, error);
      }

    public static ReportPlusError CreateError ( System.Exception error, string message )
      {
      return new ReportPlusError(ReportPlusErrorCode.Other, message, error);
      }

    public static ReportPlusError CreateError ( CPError error )
      {
      return new ReportPlusError(ReportPlusErrorCode.Other, error.ErrorMessage, error.ErrorDetail, error.NativeError);
      }

    public static ReportPlusError CreateDownloadSizeLimitReachedError ()
      {
      return new ReportPlusError(ReportPlusErrorCode.DataSizeLimitReached_FileSize,
              "The data you are trying to download is too large. Please contact us if you would like to increase these limits.",
              null);
      }

    /// <summary>
    /// Builds a message naming the data source by description, or by Id when the description is
    /// empty. A long name is shortened; for example, a 40-character description becomes its first
    /// 25 characters followed by "...". The isSdk flag does not change the message.
    /// </summary>
    public static ReportPlusError CreateProviderNotFoundError ( BaseDataSource dataSource, bool isSdk )
      {
      string dsDescription = dataSource.Description;
      if (CPStringUtility.IsNullOrEmpty(dsDescription))
        {
        dsDescription = dataSource.Id;
        }
      if (dsDescription.Length > 25)
        {
        dsDescription = CPStringUtility.Substring(dsDescription, 0, 25) + "...";
        }
      string message = "The data source '" + dsDescription +
              "' is of an unknown type ('" + dataSource.Provider + "'). Please make sure the appropriate data source package has been imported and registered.";
      return new ReportPlusError(ReportPlusErrorCode.Other, message, null);
      }

    /// <summary>
    /// Null values are ignored, the dictionary is created on first use, and a repeated key
    /// overwrites the earlier value.
    /// </summary>
    public void AddAdditionalInfo ( string key, string info )
      {
      if (info != null)
        {
        if (AdditionalInfo == null)
          {
          AdditionalInfo = new Dictionary<string, object>();
          }
        AdditionalInfo[key] = info;
        }
      }

    public bool ContainsAdditionalInfo ( string key )
      {
      if (AdditionalInfo == null)
        {
        return false;
        }
      return AdditionalInfo.ContainsKey(key);
      }

    public string GetAdditionalInfo ( string key )
      {
      if (!ContainsAdditionalInfo(key))
        {
        return null;
        }
      // The stored value is cast to string, which fits the values added through AddAdditionalInfo
      // but assumes the same of values loaded from JSON.
      return (string)AdditionalInfo[key];
      }

    public override string ToString ()
      {
      string result = "Code " + ErrorCode.ToString() + ": " + (ErrorMessage != null ? ErrorMessage : "<no message>");
      if (ErrorDetail != null)
        {
        result += "\n Detail: " + ErrorDetail;
        }
      // The exception's own text is preferred. The captured StackTrace is appended only when no
      // exception is held.
      if (NativeError != null)
        {
        result += "\n" + NativeStringUtility.NativeErrorToString(NativeError);
        }
      else if (StackTrace != null)
        {
        result += "\n" + StackTrace;
        }
      return result;
      }

    public System.Exception CreateException ()
      {
      // The original exception becomes the inner exception, so callers that catch this exception
      // can still reach it.
      return new System.Exception("Code: " + ErrorCode.ToString() + ", Message: " + ErrorMessage, NativeError);
      }
    }
  }
