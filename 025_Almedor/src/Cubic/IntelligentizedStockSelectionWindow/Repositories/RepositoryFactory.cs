/*
 * Gives callers an IRepository by delegating to Repository.GetInstance, without constructing one
 * itself.
 */
namespace Cubic.IntelligentizedStockSelectionWindow.Repositories
{
    public class RepositoryFactory
    {
        public static IRepository GetRepository()
        {
            return Repository.GetInstance();
        }
    }
}
