/*
 * Looks up a service by its Type and returns it as an untyped object that callers must cast.
 */
using System;

namespace Infragistics.Reveal.Core
{
  public interface IServiceLocator
  {
    object GetService(Type serviceName);
  }
}
