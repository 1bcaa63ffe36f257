using System;

namespace Infragistics;

public class DropboxSharingMountFolderRequest : DropboxRequestBase
{
    /**
     *  @param token -  the Token that holds all the identification information for the User interacting with Dropbox
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DropboxSharingMountFolderRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
    : base("Dropbox_Sharing_MountFolder",token,success,error)
    {

    }

    /**
     * The ID of the shared folder to mount.
     */
    public String SharedFolderId { get; set; }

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
    {return "sharing/mount_folder";}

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
    /// True only for a 409 whose JSON error..tag equals "already_mounted". The tag sits one level
    /// higher than in the share-folder error, which reads error.bad_path..tag.
    /// </summary>
    public static bool IsAlreadyMountedError(CloudError e)
    {
        // A null ErrorMessage skips parsing and leads straight to false.
        var errorJson = e.ErrorMessage != null? CPJSONObject.CreateFromString(e.ErrorMessage) : null;

        if (e.ErrorCode == 409 && errorJson != null)
        {return "already_mounted" == errorJson.ResolveStringForKeyPath(new CPList {"error", ".tag"});}

        return false;
    }
}
