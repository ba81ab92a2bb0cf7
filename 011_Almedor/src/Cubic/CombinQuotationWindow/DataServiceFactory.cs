/*
 * Hands out a new DataService, typed as IDataService, on each GetInstance call.
 */
namespace Cubic.CombinQuotationWindow
{
    class DataServiceFactory
    {
        public static IDataService GetInstance()
        {
            return new DataService();
        }
    }
}
