/*
 * Plain data holder with two settable string properties and no behavior.
 */
using Newtonsoft.Json;

namespace Infragistics
{
    public class DiscoveryServices
    {
        public string RootSharePointSite { get; set; }
        public string AzureDirectory { get; set; }
    }
}
