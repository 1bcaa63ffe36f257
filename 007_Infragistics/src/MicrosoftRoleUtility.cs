/*
 * Turns a MicrosoftRole into the role string used in permission requests: Read becomes "read",
 * Write becomes "write", and any other value gives null.
 */
using System;

namespace Infragistics
{
    public class MicrosoftRoleUtility
    {
        public static String ConvertToString( MicrosoftRole value )
        {
            switch ( value )
            {
                case MicrosoftRole.Read:
                    {
                        return "read";
                    }
                case MicrosoftRole.Write:
                    {
                        return "write";
                    }
                default:
                    return null;
            }
        }
    }
}
