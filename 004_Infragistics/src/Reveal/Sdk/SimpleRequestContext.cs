using System.Collections.Generic;

namespace Reveal.Sdk
{
    /// <summary>
    /// The request context of one call into the backend: the user it runs for and any
    /// properties the host adds.
    /// </summary>
    public class SimpleRequestContext : IRequestContext
    {
        public SimpleRequestContext(string userId)
        {
            UserId = userId;
            Properties = new Dictionary<string, object>();
        }

        public Dictionary<string, object> Properties { get; private set; }

        public string UserId { get; private set; }
    }
}
