/*
 * View contract with one operation: forcing a full layout of all children.
 */
namespace Infragistics;

public interface ICPViewCore
{
	void ForceFullLayoutOfChildren();
}
