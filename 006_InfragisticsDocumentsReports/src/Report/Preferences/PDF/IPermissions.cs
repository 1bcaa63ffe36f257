/*
 * Four read/write PDF permission flags, reached through IEncryptor.Permissions: add, copy, modify
 * and print.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPermissions
    {
        Boolean Add { get; set; }
        Boolean Copy { get; set; }
        Boolean Modify { get; set; }        
        Boolean Print { get; set; }
    }
}
