/*
 * Holds two OAuth providers for the Infragistics service. InfragisticsOAuthProvider targets the
 * authentication server's connect endpoints and remembers which outside identity provider the user
 * signs in through. It sends that provider as an acr_values hint and maps it to the provider's
 * logout URL. InfragisticsDemoProvider points its auth, token and logout URLs at the demo token
 * path on the service host.
 */
using System;

namespace Infragistics
{
    public class InfragisticsOAuthProvider : OAuthProvider
    {
        private Infragistics.CloudProviderType _loginProvider;
        
        public InfragisticsOAuthProvider(string contextId, Infragistics.OAuthKeys keys)
            : base(contextId, keys)
        {
            // CloudProvider always returns Infragistics here, so the login provider starts as
            // Infragistics until SetLoginProviderType is called.
            _loginProvider = this.CloudProvider;
        }

        public void SetLoginProviderType(CloudProviderType provider)
        {
            _loginProvider = provider;
        }

        #region URL Provider methods

        public override string GetAuthURL()
        {
            return InfragisticsAPIRequestBase.BaseAuthenticationURL + "/connect/";
        }

        public override string GetTokenURL()
        {
            // Token requests use the same connect endpoint as authorization.
            return GetAuthURL();
        }

        public override string GetLogoutUrl(Token token)
        {
            string idToken = token.GetIDToken();
            // Without an ID token there is no id_token_hint to send, so no logout URL is produced.
            if (idToken == null)
            {
                return null;
            }

            return InfragisticsAPIRequestBase.BaseAuthenticationURL + "/connect/endsession?id_token_hint=" + idToken;
        }


        /// <summary>
        /// Gives the logout URL of the outside provider the user signed in through. For the default
        /// Infragistics login it is null, since ResolveLogoutURLForType has no case for that type.
        /// </summary>
        public String AdditionalLogoutUrl()
        {
            return ResolveLogoutURLForType(_loginProvider);
        }

        // Unique provider params
        public override void AddAdditionalAccessCodeParams(CPDictionary json)
        {
            base.AddAdditionalAccessCodeParams(json);
			// The hint is "idp:" followed by the login provider's string form, and it is set after
			// the base parameters have been added.
			string acrValues = "idp:" + Infragistics.CloudProviderTypeUtility.ConvertTypeToString(this.LoginProvider);
            json["acr_values"] = acrValues;
        }
        #endregion
        
        #region static methods
        /// <summary>
        /// Groups provider types by identity provider. The four Google types share Google's logout
        /// URL, the three Microsoft types share Microsoft's, Box has its own, and every other type
        /// gets null.
        /// </summary>
        static public String ResolveLogoutURLForType(CloudProviderType type)
        {
            switch (type)
            {
                case CloudProviderType.Google:
                case CloudProviderType.GoogleProvider:
                case CloudProviderType.BigQuery:
                case CloudProviderType.GoogleAnalytics4:
					return GoogleOAuthProvider.ProviderLogoutUrl;

                case CloudProviderType.Box:
					return BoxOAuthProvider.ProviderLogoutUrl;

                case CloudProviderType.Microsoft:
                case CloudProviderType.MicrosoftProvider:
                case CloudProviderType.SharePoint:
					return MicrosoftOAuthProvider.ProviderLogoutUrl;
            }
            return null;
        }
        #endregion

        public override Infragistics.CloudProviderType CloudProvider
        {
            get
            {
                return Infragistics.CloudProviderType.Infragistics;
            }
        }

        public CloudProviderType LoginProvider
        {
            get { return _loginProvider; }
        }

        public override bool IsLoopbackRedirectRequired()
        {
            // This is only for authenticate provider auth code flow path
            if (_loginProvider == CloudProviderType.Google && PlatformInfo.SupportsRequestLoopBack == true)
            {
                return true;
            }
            return base.IsLoopbackRedirectRequired();
        }
    }

    /// <summary>
    /// Demo counterpart of the provider above, reporting CloudProviderType.Demo. All its URLs hang
    /// off BaseServiceFabricURL, so without a configuration they reduce to the bare paths.
    /// </summary>
    public class InfragisticsDemoProvider : OAuthProvider
    {
        private Infragistics.CloudProviderType _loginProvider;

        public InfragisticsDemoProvider(string contextId, Infragistics.OAuthKeys keys)
            : base(contextId, keys)
        {
            _loginProvider = this.CloudProvider;
        }
        
        public void SetLoginProviderType(CloudProviderType provider)
        {
            _loginProvider = provider;
        }

        #region URL Provider methods

        public override string GetAuthURL()
        {
            return InfragisticsAPIRequestBase.BaseServiceFabricURL + "/token/demo";
        }

        public override string GetTokenURL()
        {
            return GetAuthURL();
        }

        /// <summary>
        /// Takes no token, so the demo logout URL is the same for every session.
        /// </summary>
        public override string GetLogoutUrl()
        {
            return InfragisticsAPIRequestBase.BaseServiceFabricURL + "/token/demo/endsession";
        }

        #endregion

        public override Infragistics.CloudProviderType CloudProvider
        {
            get
            {
                return Infragistics.CloudProviderType.Demo;
            }
        }
    }
}
