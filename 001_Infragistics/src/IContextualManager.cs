/*
 * Contract for managers that are told when their context is reset or removed.
 */
namespace Infragistics;

public interface IContextualManager
{
    void ContextReset();
    void ContextRemoved();
}
