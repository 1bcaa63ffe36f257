/*
 * Builds a service locator for a given data layer context and request context.
 */
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.Reveal.E2Adapter
{
  public interface IServiceLocatorFactory
  {
    IServiceLocator Create(IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext);
  }
}
