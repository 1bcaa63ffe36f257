using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.Reveal.E2Adapter
{
    /// <summary>
    /// Gives each request the services the connectors look up: the data layer context, the
    /// request's attributes (user time zone) and the credentials resolver.
    /// </summary>
    public class DefaultServiceLocatorFactory : IServiceLocatorFactory
    {
        public IServiceLocator Create(IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            var serviceLocator = new ServiceLocator.ServiceLocator();
            serviceLocator.AddService(typeof(IDataLayerContext), dataLayerContext);
            serviceLocator.AddService(typeof(IDataLayerRequestContext), requestContext);
            serviceLocator.AddService(typeof(IRequestAttributes), new DefaultRequestAttributes(requestContext));
            serviceLocator.AddService(typeof(ICredentialsResolver), new DefaultCredentialsResolver(dataLayerContext, requestContext));
            return serviceLocator;
        }
    }
}
