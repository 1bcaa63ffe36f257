/*
 * Builds Uri objects that may be relative or absolute, either throwing on bad input or reporting
 * failure through a bool.
 */
using System;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Class for parsing and operating on URIs.
	/// </summary>
	internal static class UriUtilities
	{
        public static Uri CreateRelativeOrAbsoluteURI(string uriString)
        { 
            return new Uri( uriString, UriKind.RelativeOrAbsolute );  
        }

        public static bool TryCreateRelativeOrAbsoluteURI(string uriString, out Uri uri)
        {            
            // On failure, Uri.TryCreate leaves uri null.
            if (!Uri.TryCreate(uriString, UriKind.RelativeOrAbsolute, out uri))
            {
                return false;
            }
            return true;
        }
	}
}
