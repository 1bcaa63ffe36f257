/*
 * Exposes request attributes read from the data-layer request context given at construction.
 */
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.Reveal.E2Adapter {
    public class DefaultRequestAttributes : IRequestAttributes {
        private readonly IDataLayerRequestContext dataLayerRequestContext;

        public DefaultRequestAttributes(IDataLayerRequestContext dataLayerRequestContext) {
            this.dataLayerRequestContext = dataLayerRequestContext;
        }

        /// <summary>
        /// Only a RequestContext instance supplies a time zone here. Any other context type, or a
        /// null context, yields null.
        /// </summary>
        public string UserTimeZone {
            get {
                if (!(dataLayerRequestContext is RequestContext)) {
                    return null;
                }

                return ((RequestContext)dataLayerRequestContext).UserTimeZone;
            }
        }
    }
}
