/*
 * Contract for objects that run an action given one untyped parameter.
 */
namespace Mgmt.Utilities
{
    public interface IExecuteWithObject
    {
        void ExecuteWithObject(object parameter);
    }
}
