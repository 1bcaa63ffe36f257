/*
 * Contract for managers that are told when a user, by id, is removed.
 */
namespace Infragistics;

public interface IContextualUserManager
{
    void UserRemoved(string userId);
}
