using System;

namespace Infragistics;

public class DropboxSharingAddFolderMemberRequest : DropboxRequestBase
{
    /**
     *  @param token -  the Token that holds all the identification information for the User interacting with Dropbox
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DropboxSharingAddFolderMemberRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
    : base("Dropbox_Sharing_AddFolderMember",token,success,error)
    {

    }

    /**
     * The ID for the shared folder that will be shared.
     */
    public String SharedFolderId { get; set; }

    /**
     * The email associated with the Dropbox user.
     */
    public String MemberEmail { get; set; }

    /**
     * The access level for collaborator.
     */
    public DropboxAccessLevel AccessLevel { get; set; }
    /**
     * Override to append to current action if need be
     *
     * @returns The base url for the request, without the action
     */
    public override String ResolveBaseURL()
    {return "https://api.dropboxapi.com/2/";}

    /**
     * @returns The requested action path
     */
    public override String ResolveAction()
    {return "sharing/add_folder_member";}

    /**
     * @returns The http method
     */
    public override SessionHTTPMethod ResolveHTTPMethod()
    {return SessionHTTPMethod.POST;}

    /**
     * @returns The posted JSON content
     */
    public override String ResolvePostContent()
    {
        var returnJson = new CPJSONObject();

        //Setters
        returnJson.SetValueForKey("shared_folder_id", SharedFolderId);

        // The body holds "members" as a list with one entry of the form {member: {.tag: "email",
        // email}, access_level}, so each request adds exactly one member.
        var membersList = new CPList();
        var member = new CPJSONObject();
        var email = new CPJSONObject();
        email.SetValueForKey(".tag", "email");
        email.SetValueForKey("email", MemberEmail);
        member.SetValueForKey("member", email.JSONObject);
        // The access level goes out as its string tag. A level with no mapping reaches this key as
        // whatever the converter returns.
        member.SetValueForKey("access_level", DropboxAccessLevelString.ConvertToString(AccessLevel));
        membersList.Add(member.JSONObject);
        returnJson.SetValueForKey("members", membersList);

        // Always sent as true, so this request never asks for notifications to be sent.
        returnJson.SetValueForKey("quiet", true);

        return returnJson.ConvertToString();
    }

    /**
     * This is called only for success Responses
     *
     * @param  response - the JSON response
     * @returns the response
     */
    public override Object ProcessJSONResponse(CPJSONObject response)
    {
        return response;
    }

    /**
     * This is called only for Error Response
     *
     * @param error the error returned
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }
}
