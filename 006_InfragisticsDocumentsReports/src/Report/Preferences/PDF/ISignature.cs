/*
 * PDF signature settings: an X509Certificate2 from the .NET X509Certificates namespace plus
 * reason, location and contact strings.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface ISignature
    {
        X509Certificate2 Certificate { get; set; }
        String Reason { get; set; }
        String Location { get; set; }
        String ContactInfo { get; set; }
    }
}
