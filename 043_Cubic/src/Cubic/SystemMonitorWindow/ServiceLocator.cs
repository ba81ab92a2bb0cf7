/*
 * Returns one DataService, created once for the type and shared by all callers.
 */
namespace Cubic.SystemMonitorWindow 
{
    class ServiceLocator
    {
        static IDataService service = new DataService();


        public static IDataService GetService()
        {
            return service;
        }
    }
}
