using System;

namespace Infragistics;

/// <summary>
/// Maps each folder action to the lowercase snake_case tag used in the JSON.
/// </summary>
public class DropboxFolderActionString
{
    public static String ConvertToString(DropboxFolderAction folderAction)
    {
        if (folderAction == DropboxFolderAction.ChangeOptions)
        {return "change_options";}
        else if(folderAction == DropboxFolderAction.DisableViewerInfo)
        {return "disable_viewer_info";}
        else if(folderAction == DropboxFolderAction.EditContents)
        {return "edit_contents";}
        else if(folderAction == DropboxFolderAction.EnableViewerInfo)
        {return "enable_viewer_info";}
        else if(folderAction == DropboxFolderAction.InviteEditor)
        {return "invite_editor";}
        else if(folderAction == DropboxFolderAction.InviteViewer)
        {return "invite_viewer";}
        else if(folderAction == DropboxFolderAction.InviteViewerNoComment)
        {return "invite_viewer_no_comment";}
        else if(folderAction == DropboxFolderAction.RelinquishMembership)
        {return "relinquish_membership";}
        else if(folderAction == DropboxFolderAction.Unmount)
        {return "unmount";}
        else if(folderAction == DropboxFolderAction.Unshare)
        {return "unshare";}
        else if(folderAction == DropboxFolderAction.LeaveACopy)
        {return "leave_a_copy";}
        else if(folderAction == DropboxFolderAction.CreateLink)
        {return "create_link";}
        else if(folderAction == DropboxFolderAction.SetAccessInheritance)
        {return "set_access_inheritance";}

        // Any value not listed above, including one added to the enum later, yields null, so new
        // members need a branch here.
        return null;
    }
}


public class DropboxSharingShareFolderRequest : DropboxRequestBase
{
    /**
     *  @param token -  the Token that holds all the identification information for the User interacting with Dropbox
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DropboxSharingShareFolderRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
    : base("Dropbox_Sharing_ShareFolder",token,success,error)
    {

    }

    /**
     * The path to the folder to share.
     */
    public String Path { get; set; }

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
    {return "sharing/share_folder";}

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
        // Only "path" is sent. If Path is null, the key is set with a null value.
        var returnJson = new CPJSONObject();

        //Setters
        returnJson.SetValueForKey("path", Path);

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

    /// <summary>
    /// True only for a 409 response whose JSON body has error.bad_path..tag equal to
    /// "already_shared". A missing message, another status code or a different tag all give false.
    /// </summary>
    public static bool IsAlreadySharedError(CloudError e)
    {
        // Parse only when a message is present, since a null ErrorMessage cannot be read as JSON.
        var errorJson = e.ErrorMessage != null? CPJSONObject.CreateFromString(e.ErrorMessage) : null;

        // The literal comes first in the comparison, so a missing key that resolves to null just
        // compares unequal.
        if (e.ErrorCode == 409 && errorJson != null)
        {return "already_shared" == errorJson.ResolveStringForKeyPath(new CPList {"error", "bad_path", ".tag"});}

        return false;
    }
}
