/*
 * Contract for a component, identified by its key, that is told when context ids get registered.
 */
namespace Infragistics;

public interface IContextRegistrar
{
    string RegistrarKey { get;}
    void ContextIdRegistered(string contextId);
    void UniversalContextIdRegistered(string contextId);
}
