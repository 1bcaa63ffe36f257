/*
 * Translates CloudProviderType values to and from integer codes, stored names and titles, answers
 * per-provider capability questions, builds the matching account user info from JSON, and creates
 * and caches one CloudFileManager per provider identifier. The conversion helpers are static and
 * keep no state. The file manager cache lives in a single shared instance returned by Manager, and
 * both ResolveFileManagerForProvider and CreateFileManagerForProvider go through it. ContextReset
 * drops that cache, and the next resolve then builds fresh managers. Most helpers treat Google
 * with GoogleProvider, and Microsoft with MicrosoftProvider, as one family.
 */
using System;

namespace Infragistics
{
    public class CloudProviderTypeUtility : IContextualManager
    {
        public const string ContextManagerKey = "CloudProviderTypeUtility";
        /// <summary>
        /// The one process-wide instance, shared by every context id; see Manager.
        /// </summary>
        private static CloudProviderTypeUtility _utility;
        /// <summary>
        /// Context id captured at construction. ResolveProvider passes it to new file managers,
        /// whatever id its own caller supplied.
        /// </summary>
        private string _contextId;
        /// <summary>
        /// Cache from provider identifier to CloudFileManager. It is null until the first resolve
        /// or store, and ContextReset sets it back to null.
        /// </summary>
        private CPDictionary _fileProviderManagers;

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance from then
        /// on, ignoring contextId on later calls. For example, Manager("a") followed by
        /// Manager("b") returns the instance whose ContextId is "a" both times.
        /// </summary>
        public static CloudProviderTypeUtility Manager(string contextId)
        {
            if (_utility == null)
            {
                _utility = new CloudProviderTypeUtility(contextId);
            }
            return(_utility);
        }

        /// <summary>
        /// Public, so callers can also build standalone instances apart from the one Manager
        /// shares. Each such instance has its own independent cache.
        /// </summary>
        public CloudProviderTypeUtility(string contextId)
        {
            _contextId = contextId;
        }

        public string ContextId
        {
            get
            {
                return(_contextId);
            }
        }

        /// <summary>
        /// Empties and releases the cache so that managers created earlier are not handed out
        /// again. ResolveProvider and SetFileManagerForProvider recreate the dictionary when they
        /// next need it.
        /// </summary>
        public void ContextReset()
        {
            if (_fileProviderManagers != null)
            {
                _fileProviderManagers.Clear();
                _fileProviderManagers = null;
            }
        }

        /// <summary>
        /// Does nothing, so the cache is left as it is when a context is removed.
        /// </summary>
        public void ContextRemoved()
        {
        }

        /// <summary>
        /// Returns a fixed integer code for each type, and ConvertIntToType inverts it. Codes 7, 26
        /// and 33 are never produced. For every type with a branch here,
        /// ConvertIntToType(ConvertTypeToInt(t)) gives back t.
        /// </summary>
        public static int ConvertTypeToInt(CloudProviderType type)
        {
            if (type == CloudProviderType.NotSet)
            {
                return 0;
            }
            else if (type == CloudProviderType.Microsoft)
            {
                return 1;
            }
            else if (type == CloudProviderType.Google)
            {
                return 2;
            }
            else if (type == CloudProviderType.Box)
            {
                return 3;
            }
            else if (type == CloudProviderType.Dropbox)
            {
                return 4;
            }
            else if (type == CloudProviderType.SharePoint)
            {
                return 5;
            }
            else if (type == CloudProviderType.Infragistics)
            {
                return 6;
            }
            else if (type == CloudProviderType.MicrosoftProvider)
            {
                return 8;
            }
            else if (type == CloudProviderType.GoogleProvider)
            {
                return 9;
            }
            else if (type == CloudProviderType.Facebook)
            {
                return 10;
            }
            else if (type == CloudProviderType.ReportPlus)
            {
                return 11;
            }
            else if (type == CloudProviderType.Windows)
            {
                return 12;
            }
            else if (type == CloudProviderType.SalesForce)
            {
                return 13;
            }
            else if (type == CloudProviderType.Local)
            {
                return 14;
            }
            else if (type == CloudProviderType.AppFigures)
            {
                return 15;
            }
            else if (type == CloudProviderType.RestApi)
            {
                return 16;
            }
            else if (type == CloudProviderType.Demo)
            {
                return 17;
            }
            else if (type == CloudProviderType.BigQuery)
            {
                return 18;
            }
            else if (type == CloudProviderType.DataDotWorld)
            {
                return 19;
            }
            else if (type == CloudProviderType.Test)
            {
                return 20;
            }
            else if (type == CloudProviderType.AzureAnalysisServices)
            {
                return 21;
            }
            else if (type == CloudProviderType.Apple)
            {
                return 22;
            }
            else if (type == CloudProviderType.HubSpot)
            {
                return 23;
            }
            else if (type == CloudProviderType.QuickBooks)
            {
                return 24;
            }
            else if (type == CloudProviderType.Marketo)
            {
                return 25;
            }
            else if (type == CloudProviderType.GoogleAds)
            {
                return 27;
            }
            else if (type == CloudProviderType.Instagram)
            {
                return 28;
            }
            else if (type == CloudProviderType.LinkedIn)
            {
                return 29;
            }
            else if (type == CloudProviderType.Twitter)
            {
                return 30;
            }
            else if (type == CloudProviderType.SalesForceMarketingCloud)
            {
                return 31;
            }
            else if (type == CloudProviderType.GoogleSearch)
            {
                return 32;
            }
            else if (type == CloudProviderType.GoogleAnalytics4)
            {
                return 34;
            }
            else if (type == CloudProviderType.LinkedInOrganic)
            {
                return 35;
            }
            else if (type == CloudProviderType.FacebookOrganic)
            {
                return 36;
            }
            // Reached only for a type without a branch above, so callers must treat -1 as "no
            // code".
            return(-1);
        }

        /// <summary>
        /// Inverse of ConvertTypeToInt. Any integer without a branch falls back to NotSet,
        /// including -1, 7, 26, 33 and anything above 36. So a stored -1 reads back as NotSet, not
        /// as the type that produced it.
        /// </summary>
        public static CloudProviderType ConvertIntToType(int type)
        {
            if (type == 0)
            {
                return(CloudProviderType.NotSet);
            }
            else if (type == 1)
            {
                return(CloudProviderType.Microsoft);
            }
            else if (type == 2)
            {
                return(CloudProviderType.Google);
            }
            else if (type == 3)
            {
                return(CloudProviderType.Box);
            }
            else if (type == 4)
            {
                return(CloudProviderType.Dropbox);
            }
            else if (type == 5)
            {
                return(CloudProviderType.SharePoint);
            }
            else if (type == 6)
            {
                return(CloudProviderType.Infragistics);
            }
            else if (type == 8)
            {
                return(CloudProviderType.MicrosoftProvider);
            }
            else if (type == 9)
            {
                return(CloudProviderType.GoogleProvider);
            }
            else if (type == 10)
            {
                return(CloudProviderType.Facebook);
            }
            else if (type == 11)
            {
                return(CloudProviderType.ReportPlus);
            }
            else if (type == 12)
            {
                return(CloudProviderType.Windows);
            }
            else if (type == 13)
            {
                return(CloudProviderType.SalesForce);
            }
            else if (type == 14)
            {
                return(CloudProviderType.Local);
            }
            else if (type == 15)
            {
                return(CloudProviderType.AppFigures);
            }
            else if (type == 16)
            {
                return(CloudProviderType.RestApi);
            }
            else if (type == 17)
            {
                return(CloudProviderType.Demo);
            }
            else if (type == 18)
            {
                return(CloudProviderType.BigQuery);
            }
            else if (type == 19)
            {
                return(CloudProviderType.DataDotWorld);
            }
            else if (type == 20)
            {
                return(CloudProviderType.Test);
            }
            else if (type == 21)
            {
                return(CloudProviderType.AzureAnalysisServices);
            }
            else if (type == 22)
            {
                return(CloudProviderType.Apple);
            }
            else if (type == 23)
            {
                return(CloudProviderType.HubSpot);
            }
            else if (type == 24)
            {
                return(CloudProviderType.QuickBooks);
            }
            else if (type == 25)
            {
                return(CloudProviderType.Marketo);
            }
            else if (type == 27)
            {
                return(CloudProviderType.GoogleAds);
            }
            else if (type == 28)
            {
                return(CloudProviderType.Instagram);
            }
            else if (type == 29)
            {
                return(CloudProviderType.LinkedIn);
            }
            else if (type == 30)
            {
                return(CloudProviderType.Twitter);
            }
            else if (type == 31)
            {
                return(CloudProviderType.SalesForceMarketingCloud);
            }
            else if (type == 32)
            {
                return(CloudProviderType.GoogleSearch);
            }
            else if (type == 34)
            {
                return(CloudProviderType.GoogleAnalytics4);
            }
            else if (type == 35)
            {
                return(CloudProviderType.LinkedInOrganic);
            }
            else if (type == 36)
            {
                return(CloudProviderType.FacebookOrganic);
            }
            return(CloudProviderType.NotSet);
        }

        /// <summary>
        /// Gives a provider's title. Both members of the Google family share one title, as do both
        /// members of the Microsoft family. Types without a branch return the initial empty string;
        /// among them are NotSet, HubSpot, AppFigures, RestApi, Demo and FacebookOrganic.
        /// </summary>
        public static string ConvertTypeToTitle(CloudProviderType type)
        {
            string converted = "";

            if (type == CloudProviderType.Microsoft || type == CloudProviderType.MicrosoftProvider)
            {
                converted = "Microsoft";
            }
            else if (type == CloudProviderType.Google || type == CloudProviderType.GoogleProvider)
            {
                converted = "Google";
            }
            else if (type == CloudProviderType.Box)
            {
                converted = "Box";
            }
            else if (type == CloudProviderType.Dropbox)
            {
                converted = "Dropbox";
            }
            else if (type == CloudProviderType.SharePoint)
            {
                converted = "SharePoint";
            }
            else if (type == CloudProviderType.Infragistics)
            {
                converted = "Infragistics";
            }
            else if (type == CloudProviderType.Facebook)
            {
                converted = "Facebook";
            }
            else if (type == CloudProviderType.ReportPlus)
            {
                converted = "Report Plus";
            }
            else if (type == CloudProviderType.Windows)
            {
                converted = "Windows";
            }
            else if (type == CloudProviderType.SalesForce)
            {
                converted = "Salesforce";
            }
            else if (type == CloudProviderType.Local)
            {
                converted = "Local";
            }
            else if (type == CloudProviderType.BigQuery)
            {
                converted = "BigQuery";
            }
            else if (type == CloudProviderType.DataDotWorld)
            {
                converted = "data.world";
            }
            else if (type == CloudProviderType.Test)
            {
                converted = "Test";
            }
            else if (type == CloudProviderType.AzureAnalysisServices)
            {
                converted = "Microsoft Azure Analysis Services";
            }
            else if (type == CloudProviderType.Apple)
            {
                converted = "Apple";
            }
            else if (type == CloudProviderType.QuickBooks)
            {
                converted = "QuickBooks Online";
            }
            else if (type == CloudProviderType.Marketo)
            {
                converted = "Marketo";
            }
            else if (type == CloudProviderType.GoogleAds)
            {
                converted = "Google Ads";
            }
            else if (type == CloudProviderType.Instagram)
            {
                converted = "Instagram";
            }
            else if (type == CloudProviderType.LinkedIn)
            {
                converted = "LinkedIn Ads";
            }
            else if (type == CloudProviderType.Twitter)
            {
                converted = "Twitter";
            }
            else if (type == CloudProviderType.SalesForceMarketingCloud)
            {
                converted = "Salesforce Marketing Cloud";
            }
            else if (type == CloudProviderType.GoogleSearch)
            {
                converted = "Google Search";
            }
            else if (type == CloudProviderType.GoogleAnalytics4)
            {
                converted = "Google Analytics 4";
            }
            else if (type == CloudProviderType.LinkedInOrganic)
            {
                converted = "LinkedIn";
            }
            return(converted);
        }

        /// <summary>
        /// Differs from ConvertTypeToTitle only for the Google and Microsoft families, which get
        /// their storage service names. For example, MicrosoftProvider gives "OneDrive" here but
        /// "Microsoft" from ConvertTypeToTitle.
        /// </summary>
        public static string ConvertTypeToContentProviderTitle(CloudProviderType type)
        {
            if (type == CloudProviderType.Microsoft || type == CloudProviderType.MicrosoftProvider)
            {
                return("OneDrive");
            }
            else if (type == CloudProviderType.Google || type == CloudProviderType.GoogleProvider)
            {
                return("Google Drive");
            }
            return(ConvertTypeToTitle(type));
        }

        /// <summary>
        /// Produces the stored name that ConvertStringToType parses back. Unlike the title, it
        /// keeps the two members of each family apart, so GoogleProvider gives "GoogleProvider".
        /// NotSet, AppFigures, RestApi and Demo have no branch and return the initial empty string.
        /// </summary>
        public static string ConvertTypeToString(CloudProviderType type)
        {
            string value = "";

            if (type == CloudProviderType.Microsoft)
            {
                value = "Microsoft";
            }
            else if (type == CloudProviderType.MicrosoftProvider)
            {
                value = "MicrosoftProvider";
            }
            else if (type == CloudProviderType.Google)
            {
                value = "Google";
            }
            else if (type == CloudProviderType.GoogleProvider)
            {
                value = "GoogleProvider";
            }
            else if (type == CloudProviderType.Box)
            {
                value = "Box";
            }
            else if (type == CloudProviderType.Dropbox)
            {
                value = "Dropbox";
            }
            else if (type == CloudProviderType.SharePoint)
            {
                value = "SharePoint";
            }
            else if (type == CloudProviderType.Infragistics)
            {
                value = "Infragistics";
            }
            else if (type == CloudProviderType.Facebook)
            {
                value = "Facebook";
            }
            else if (type == CloudProviderType.ReportPlus)
            {
                value = "ReportPlus";
            }
            else if (type == CloudProviderType.Windows)
            {
                value = "Windows";
            }
            else if (type == CloudProviderType.SalesForce)
            {
                value = "SalesForce";
            }
            else if (type == CloudProviderType.Local)
            {
                value = "Local";
            }
            else if (type == CloudProviderType.BigQuery)
            {
                value = "BigQuery";
            }
            else if (type == CloudProviderType.DataDotWorld)
            {
                value = "DataDotWorld";
            }
            else if (type == CloudProviderType.Test)
            {
                value = "Test";
            }
            else if (type == CloudProviderType.AzureAnalysisServices)
            {
                value = "AzureAnalysisServices";
            }
            else if (type == CloudProviderType.Apple)
            {
                value = "Apple";
            }
            else if (type == CloudProviderType.HubSpot)
            {
                value = "HubSpot";
            }
            else if (type == CloudProviderType.QuickBooks)
            {
                value = "QuickBooks";
            }
            else if (type == CloudProviderType.Marketo)
            {
                value = "Marketo";
            }
            else if (type == CloudProviderType.GoogleAds)
            {
                value = "GoogleAds";
            }
            else if (type == CloudProviderType.Instagram)
            {
                value = "Instagram";
            }
            else if (type == CloudProviderType.LinkedIn)
            {
                value = "LinkedIn";
            }
            else if (type == CloudProviderType.Twitter)
            {
                value = "Twitter";
            }
            else if (type == CloudProviderType.SalesForceMarketingCloud)
            {
                value = "SalesForceMarketingCloud";
            }
            else if (type == CloudProviderType.GoogleSearch)
            {
                value = "GoogleSearch";
            }
            else if (type == CloudProviderType.GoogleAnalytics4)
            {
                value = "GoogleAnalytics4";
            }
            else if (type == CloudProviderType.LinkedInOrganic)
            {
                value = "LinkedInOrganic";
            }
            else if (type == CloudProviderType.FacebookOrganic)
            {
                value = "FacebookOrganic";
            }
            return(value);
        }

        /// <summary>
        /// Matches the names written by ConvertTypeToString using exact, case-sensitive comparison.
        /// A null, unknown or differently cased name falls back to Infragistics, not NotSet; for
        /// example, "google" and null both give Infragistics.
        /// </summary>
        public static CloudProviderType ConvertStringToType(string providerName)
        {
            // A null name skips every comparison and reaches the Infragistics fallback.
            if (providerName != null)
            {
                if (providerName.Equals("Google"))
                {
                    return(CloudProviderType.Google);
                }
                else if (providerName.Equals("Microsoft"))
                {
                    return(CloudProviderType.Microsoft);
                }
                else if (providerName.Equals("GoogleProvider"))
                {
                    return(CloudProviderType.GoogleProvider);
                }
                else if (providerName.Equals("MicrosoftProvider"))
                {
                    return(CloudProviderType.MicrosoftProvider);
                }
                else if (providerName.Equals("SharePoint"))
                {
                    return(CloudProviderType.SharePoint);
                }
                else if (providerName.Equals("Infragistics"))
                {
                    return(CloudProviderType.Infragistics);
                }
                else if (providerName.Equals("Box"))
                {
                    return(CloudProviderType.Box);
                }
                else if (providerName.Equals("Dropbox"))
                {
                    return(CloudProviderType.Dropbox);
                }
                else if (providerName.Equals("Facebook"))
                {
                    return(CloudProviderType.Facebook);
                }
                else if (providerName.Equals("ReportPlus"))
                {
                    return(CloudProviderType.ReportPlus);
                }
                else if (providerName.Equals("Windows"))
                {
                    return(CloudProviderType.Windows);
                }
                else if (providerName.Equals("SalesForce"))
                {
                    return(CloudProviderType.SalesForce);
                }
                else if (providerName.Equals("Local"))
                {
                    return(CloudProviderType.Local);
                }
                else if (providerName.Equals("BigQuery"))
                {
                    return(CloudProviderType.BigQuery);
                }
                else if (providerName.Equals("DataDotWorld"))
                {
                    return(CloudProviderType.DataDotWorld);
                }
                else if (providerName.Equals("Test"))
                {
                    return(CloudProviderType.Test);
                }
                else if (providerName.Equals("AzureAnalysisServices"))
                {
                    return(CloudProviderType.AzureAnalysisServices);
                }
                else if (providerName.Equals("Apple"))
                {
                    return CloudProviderType.Apple;
                }
                else if (providerName.Equals("HubSpot"))
                {
                    return CloudProviderType.HubSpot;
                }
                else if (providerName.Equals("QuickBooks"))
                {
                    return CloudProviderType.QuickBooks;
                }
                else if (providerName.Equals("Marketo"))
                {
                    return CloudProviderType.Marketo;
                }
                else if (providerName.Equals("GoogleAds"))
                {
                    return CloudProviderType.GoogleAds;
                }
                else if (providerName.Equals("Instagram"))
                {
                    return CloudProviderType.Instagram;
                }
                else if (providerName.Equals("LinkedIn"))
                {
                    return CloudProviderType.LinkedIn;
                }
                else if (providerName.Equals("Twitter"))
                {
                    return CloudProviderType.Twitter;
                }
                else if (providerName.Equals("SalesForceMarketingCloud"))
                {
                    return CloudProviderType.SalesForceMarketingCloud;
                }
                else if (providerName.Equals("GoogleSearch"))
                {
                    return CloudProviderType.GoogleSearch;
                }
                else if (providerName.Equals("GoogleAnalytics4"))
                {
                    return CloudProviderType.GoogleAnalytics4;
                }
                else if (providerName.Equals("LinkedInOrganic"))
                {
                    return CloudProviderType.LinkedInOrganic;
                }
                else if (providerName.Equals("FacebookOrganic"))
                {
                    return CloudProviderType.FacebookOrganic;
                }
            }
            return(CloudProviderType.Infragistics);
        }

        /// <summary>
        /// Picks the user info class for a provider type and passes json to it. Several types share
        /// one class, as the branches below show. Any type without a branch returns null, such as
        /// Twitter, Local or NotSet, so callers must check the result.
        /// </summary>
        public static CloudAccountUserInfo ConvertJSONToUserInfoForType(CPJSONObject json, CloudProviderType type)
        {
            if (type == CloudProviderType.Box)
            {
                return(new BoxAccountUserInfo(json));
            }
            // BigQuery, GoogleAds, GoogleSearch and GoogleAnalytics4 share the Google user info
            // class with the two Google storage types.
            if (type == CloudProviderType.Google || type == CloudProviderType.GoogleProvider || type == CloudProviderType.BigQuery || type == CloudProviderType.GoogleAds || type == CloudProviderType.GoogleSearch || type == CloudProviderType.GoogleAnalytics4)
            {
                return(new GoogleAccountUserInfo(json));
            }
            if (type == CloudProviderType.Microsoft || type == CloudProviderType.MicrosoftProvider)
            {
                return(new MicrosoftAccountUserInfo(json));
            }
            if (type == CloudProviderType.SharePoint)
            {
                return(new SharePointAccountUserInfo(json));
            }
            if (type == CloudProviderType.Dropbox)
            {
                return(new DropboxAccountUserInfo(json));
            }
            // ReportPlus uses the same user info class as Infragistics.
            if (type == CloudProviderType.Infragistics || type == CloudProviderType.ReportPlus)
            {
                return(new InfragisticsAccountUserInfo(json));
            }
            if (type == CloudProviderType.SalesForce)
            {
                return(new SalesForceAccountUserInfo(json));
            }
            if (type == CloudProviderType.DataDotWorld)
            {
                return(new DataDotWorldUserInfo(json));
            }
            if (type == CloudProviderType.AzureAnalysisServices)
            {
                // Only this type runs the json through JWTDecoder.JWT first. Every other branch
                // passes the json straight to a constructor.
                return(new CloudAccountUserInfoFromJWT(JWTDecoder.JWT(json)));
            }
            if (type == CloudProviderType.HubSpot)
            {
                return(new HubspotAccountUserInfo(json));
            }
            if (type == CloudProviderType.QuickBooks)
            {
                return(new QuickBooksUserInfo(json));
            }
            if (type == CloudProviderType.Facebook)
            {
                return(new FacebookAccountUserInfo(json));
            }
            // Instagram, and FacebookOrganic further down, reuse the Facebook user info class.
            if (type == CloudProviderType.Instagram)
            {
                return(new FacebookAccountUserInfo(json));
            }
            if (type == CloudProviderType.LinkedIn)
            {
                return(new LinkedInAccountUserInfo(json));
            }
            // SalesForceMarketingCloud reuses the SalesForce user info class, and LinkedInOrganic
            // below reuses the LinkedIn one.
            if (type == CloudProviderType.SalesForceMarketingCloud)
            {
                return(new SalesForceAccountUserInfo(json));
            }
            if (type == CloudProviderType.LinkedInOrganic)
            {
                return(new LinkedInAccountUserInfo(json));
            }
            if (type == CloudProviderType.FacebookOrganic)
            {
                return(new FacebookAccountUserInfo(json));
            }
            return(null);
        }

        /// <summary>
        /// Checks exact equality first. Otherwise Google matches GoogleProvider and Microsoft
        /// matches MicrosoftProvider, in either order. For example, (GoogleProvider, Google) is
        /// true, while (Google, BigQuery) is false even though both use the Google user info class.
        /// </summary>
        public static bool AreEqual(CloudProviderType value1, CloudProviderType value2)
        {
            if (value1 == value2)
            {
                return true;
            }
            // Reached only when the two values differ. Each family check needs both values to be
            // in the same family.
            if (value1 == CloudProviderType.Google || value1 == CloudProviderType.GoogleProvider)
            {
                if (value2 == CloudProviderType.Google || value2 == CloudProviderType.GoogleProvider)
                {
                    return true;
                }
            }
            if (value1 == CloudProviderType.Microsoft || value1 == CloudProviderType.MicrosoftProvider)
            {
                if (value2 == CloudProviderType.Microsoft || value2 == CloudProviderType.MicrosoftProvider)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// cloudFile must not be null, because its ProviderType is read directly.
        /// </summary>
        public static bool IsGoogle(CloudFile cloudFile)
        {
            if (cloudFile.ProviderType == CloudProviderType.Google || cloudFile.ProviderType == CloudProviderType.GoogleProvider)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each literal is on the left of Equals, so a null Type gives false instead of throwing.
        /// Both the Office-style type names and the native Google names count.
        /// </summary>
        public static bool IsSupportedGoogleApp(CloudFile cloudFile)
        {
            if (IsGoogle(cloudFile))
            {
                if ("Word".Equals(cloudFile.Type) || "GoogleDoc".Equals(cloudFile.Type) || "Excel".Equals(cloudFile.Type) || "GoogleSpreadSheet".Equals(cloudFile.Type) || "PowerPoint".Equals(cloudFile.Type) || "GoogleSlides".Equals(cloudFile.Type))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For Google files, both the Office-style and the native type names map to the Google app
        /// keys. For other providers only the Office-style names match, so a non-Google file typed
        /// "GoogleDoc" gets no app. The result is whatever NativeRequestLocalizeUtil.Localize
        /// returns for the chosen key, or null when nothing matches.
        /// </summary>
        public static string ResolveAppNameForFile(CloudFile cloudFile)
        {
            if (IsGoogle(cloudFile))
            {
                if ("Word".Equals(cloudFile.Type) || "GoogleDoc".Equals(cloudFile.Type))
                {
                    return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Docs));
                }
                else if ("Excel".Equals(cloudFile.Type) || "GoogleSpreadSheet".Equals(cloudFile.Type))
                {
                    return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Sheets));
                }
                else if ("PowerPoint".Equals(cloudFile.Type) || "GoogleSlides".Equals(cloudFile.Type))
                {
                    return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Slides));
                }
            }
            else
            {
                if ("Word".Equals(cloudFile.Type))
                {
                    return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Word));
                }
                else if ("Excel".Equals(cloudFile.Type))
                {
                    return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Excel));
                }
                else if ("PowerPoint".Equals(cloudFile.Type))
                {
                    return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.PowerPoint));
                }
            }
            // Also runs for Google files whose type matched none of the Google names, because the
            // Google branch returns only on a match.
            if ("OneNote".Equals(cloudFile.Type) || "OneNote Table Of Contents".Equals(cloudFile.Type))
            {
                return(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.OneNote));
            }
            return(null);
        }

        /// <summary>
        /// True for both members of the Google and Microsoft families and for SharePoint. Every
        /// other type returns false, including Box and Dropbox.
        /// </summary>
        public static bool SupportsOpenInAppForProviderType(CloudProviderType providerType)
        {
            if ((providerType == CloudProviderType.Microsoft || providerType == CloudProviderType.MicrosoftProvider || providerType == CloudProviderType.Google) || providerType == CloudProviderType.GoogleProvider || providerType == CloudProviderType.SharePoint)
            {
                return(true);
            }
            return(false);
        }

        /// <summary>
        /// Builds a new list on each call, so a caller's changes never reach later calls. Only the
        /// Google and Microsoft families have a scope; any other type returns null.
        /// </summary>
        public static CPList GetContactsScope(CloudProviderType providerType)
        {
            if (providerType == CloudProviderType.Google || providerType == CloudProviderType.GoogleProvider)
            {
                CPList scope = new CPList();

                scope.Add("https://www.googleapis.com/auth/contacts.readonly");
                return(scope);
            }
            else if (providerType == CloudProviderType.Microsoft || providerType == CloudProviderType.MicrosoftProvider)
            {
                CPList scope = new CPList();

                scope.Add("https://graph.microsoft.com/People.Read");
                return(scope);
            }
            return(null);

        }

        /// <summary>
        /// Turns the base Microsoft and Google types into their Provider counterparts and returns
        /// every other type unchanged. Applying it twice therefore gives the same result as
        /// applying it once.
        /// </summary>
        public static CloudProviderType ResolveContentProviderType(CloudProviderType providerType)
        {
            if (providerType == CloudProviderType.Microsoft)
            {
                return(CloudProviderType.MicrosoftProvider);
            }
            else if (providerType == CloudProviderType.Google)
            {
                return(CloudProviderType.GoogleProvider);
            }
            return(providerType);
        }

        /// <summary>
        /// Asks the file manager class of the matching provider; Dropbox, the Google family, Box
        /// and SharePoint each have a branch.
        /// </summary>
        public static bool HasDropCapability(CloudProviderType providerType)
        {
            if (providerType == CloudProviderType.Dropbox)
            {
                return(DropboxFileManager.HasDropCapability());
            }
            if (providerType == CloudProviderType.Google || providerType == CloudProviderType.GoogleProvider)
            {
                return(GoogleFileManager.HasDropCapability());
            }
            if (providerType == CloudProviderType.Box)
            {
                return(BoxFileManager.HasDropCapability());
            }
            if (providerType == CloudProviderType.SharePoint)
            {
                return(SharePointFileManager.HasDropCapability());
            }
            // The type test comes first and short-circuits, so MicrosoftFileManager is asked only
            // for the Microsoft family, and every remaining type gets false.
            return((providerType == CloudProviderType.Microsoft || providerType == CloudProviderType.MicrosoftProvider) && MicrosoftFileManager.HasDropCapability());
        }

        /// <summary>
        /// Lists the seven types that get token-based file managers in
        /// CreateFileManagerForProvider. Infragistics also gets a file manager there, but it does
        /// not count here.
        /// </summary>
        public static bool IsContentProvider(CloudProviderType type)
        {
            return(type == CloudProviderType.Box || type == CloudProviderType.Dropbox || type == CloudProviderType.Google || type == CloudProviderType.GoogleProvider || type == CloudProviderType.Microsoft || type == CloudProviderType.MicrosoftProvider || type == CloudProviderType.SharePoint);
        }

        /// <summary>
        /// Goes through the shared instance, so contextId matters only on the very first call to
        /// Manager, and all contexts share one cache.
        /// </summary>
        public static CloudFileManager ResolveFileManagerForProvider(string contextId, ProviderBase provider)
        {
            return(CloudProviderTypeUtility.Manager(contextId).ResolveProvider(provider));
        }

        /// <summary>
        /// Returns the cached manager for provider.Identifier when there is one. Otherwise it
        /// builds one using this instance's ContextId. provider must not be null. A type with no
        /// file manager yields null and is not cached, so each later call tries again.
        /// </summary>
        private CloudFileManager ResolveProvider(ProviderBase provider)
        {
            // Created on demand, because ContextReset sets the cache back to null.
            if (_fileProviderManagers == null)
            {
                _fileProviderManagers = new CPDictionary();
            }
            if (NativeDictionaryUtility.ContainsKey(_fileProviderManagers, provider.Identifier))
            {
                return((CloudFileManager)_fileProviderManagers[provider.Identifier]);
            }
            // CreateFileManagerForProvider also stores the new manager through Manager(...). When
            // this instance is the shared one, the assignment below writes the same key a second
            // time.
            CloudFileManager manager = CloudProviderTypeUtility.CreateFileManagerForProvider(ContextId, provider);

            if (manager != null)
            {
                // Only non-null managers are cached, so an unsupported provider is not remembered.
                _fileProviderManagers[provider.Identifier] = manager;
            }
            return (manager);
        }

        /// <summary>
        /// Stores a manager under providerId, creating the cache if needed. A null manager or id is
        /// ignored, so an existing entry is never replaced with null.
        /// </summary>
        private void SetFileManagerForProvider(CloudFileManager manager, string providerId)
        {
            if (_fileProviderManagers == null)
            {
                    _fileProviderManagers = new CPDictionary();
                }
                if (manager != null && providerId != null)
                {
                    _fileProviderManagers[providerId] = manager;
                }
        }

        /// <summary>
        /// Builds a manager by provider type without checking the cache, so each call creates a new
        /// instance and replaces any cached one with the same identifier. Token-based types must be
        /// ProviderTokenState instances and Infragistics must be a ProviderInfragisticsWebProxy, or
        /// the cast throws InvalidCastException. Types without a branch return null.
        /// </summary>
        public static CloudFileManager CreateFileManagerForProvider(string contextId, ProviderBase provider)
        {
            CloudFileManager fileManager = null;
                // provider must not be null; its Provider value decides which manager class is
                // built.
                CloudProviderType type = provider.Provider;

                if (type == CloudProviderType.Dropbox)
                {
                    fileManager = new DropboxFileManager(contextId, ((ProviderTokenState)(provider)).TokenState);
                }
                else if (type == CloudProviderType.Box)
                {
                    fileManager = new BoxFileManager(contextId, ((ProviderTokenState)(provider)).TokenState);
                }
                else if (type == CloudProviderType.Google || type == CloudProviderType.GoogleProvider)
                {
                    fileManager = new GoogleFileManager(contextId, ((ProviderTokenState)(provider)).TokenState);
                }
                else if (type == CloudProviderType.Microsoft || type == CloudProviderType.MicrosoftProvider)
                {
                    fileManager = new MicrosoftFileManager(contextId, ((ProviderTokenState)(provider)).TokenState);
                }
                else if (type == CloudProviderType.SharePoint)
                {
                    fileManager = new SharePointFileManager(contextId, ((ProviderTokenState)(provider)).TokenState);
                }
                else if (type == CloudProviderType.Infragistics)
                {
                    // The Infragistics manager is built from the provider object itself rather
                    // than from a token state.
                    fileManager = new InfragisticsWebCloudFileManager(contextId, (ProviderInfragisticsWebProxy)provider);
                }

                if (fileManager != null)
                {
                    // Gives the manager the same identifier it is cached under.
                    fileManager.Identifier = provider.Identifier;
                }

                // Registers the manager in the shared instance's cache, whatever instance or
                // context id the caller used. A null manager stores nothing.
                CloudProviderTypeUtility.Manager(contextId).SetFileManagerForProvider(fileManager, provider.Identifier);
                return(fileManager);
        }

        /// <summary>
        /// Only the Google family supports the file picker; every other type returns false.
        /// </summary>
        public static bool SupportsFilePickerForProviderType(CloudProviderType providerType)
        {
            if (providerType == CloudProviderType.Google || providerType == CloudProviderType.GoogleProvider)
            {
                return(true);
            }
            return(false);
        }
    }
}
