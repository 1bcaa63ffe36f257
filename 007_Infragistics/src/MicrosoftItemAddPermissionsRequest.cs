using System;

#if POCKET_PC || WINCE || DOTNET_FRAMEWORK || MONOTOUCH || MONODROID || MIN_CF
#endif

namespace Infragistics
{
    /// <summary>
    /// Request to add permissions to a OneDrive item.
    /// </summary>    
    public class MicrosoftItemAddPermissionsRequest : MicrosoftFileRequest
    {
    	private CPList _emailRecipients;
    	private CPList _roles;
    	
    	
    	public MicrosoftItemAddPermissionsRequest( String contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error ) : base( contextId, "MS_ItemAddPermissions", token, success, error )
        {
            _emailRecipients = new CPList();
            _roles = new CPList();
        }
        
        public bool RequireSignIn
        {
            get; set;
        }
        
        public bool SendInvitation
        {
            get; set;
        }
        
        public String Message
        {
            get; set;
        }
        
        public void AddEmailRecipient( String email )
        {
        	CPJSONObject emailRecipient = new CPJSONObject();
        	emailRecipient.SetValueForKey( "email", email );
            _emailRecipients.Add( emailRecipient.JSONObject );
        }

        public void AddRole( MicrosoftRole role )
        {       
            _roles.Add(MicrosoftRoleUtility.ConvertToString(role));
        }

        public override string ResolveAction()
        {
            return base.ResolveAction() + "/invite";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolvePostContent() 
        {
            CPJSONObject filterJSON = new CPJSONObject();
            
            filterJSON.SetValueForKey("requireSignIn", RequireSignIn );
            filterJSON.SetValueForKey("sendInvitation", SendInvitation );
            filterJSON.SetValueForKey("message", Message );
            filterJSON.SetValueForKey("recipients", _emailRecipients );
            filterJSON.SetValueForKey("roles", _roles );
            
            return filterJSON.ConvertToString();
        }

        public override Object ProcessJSONResponse( CPJSONObject response)
        {
            return response;
        }
    }
}
