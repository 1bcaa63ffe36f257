/*
 * Holds one instance per service type, keyed by the type's simple Name; asking for a type with
 * nothing registered throws.
 */
using System;
using Infragistics.Reveal.Core;

namespace Infragistics.Reveal.ServiceLocator
{
    public class ServiceLocator : IServiceLocator
    {
        private readonly CPDictionary singletonServices = new CPDictionary();

        public ServiceLocator()
        {
        }

        public void AddService(Type type, object instance)
        {
            // Keys use Name only, so same-named types from different namespaces share one entry; a
            // later registration replaces an earlier one.
            singletonServices[type.Name] = instance;
        }

        public object GetService(Type type)
        {
            var service = singletonServices.Get(type.Name);
            if (service == null)
            {
                throw new Exception("No service for " + type);
            }
            return service;
        }
    }
}
