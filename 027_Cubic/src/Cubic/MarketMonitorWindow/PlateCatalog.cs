namespace Cubic.MarketMonitorWindow
{
    /// <summary>
    /// One plate (板块) and the catalog it is listed under, as StaticVariant reads them from
    /// PlateParam.PlateDetails.
    /// </summary>
    public class PlateCatalog
    {
        public PlateCatalog(int plateID, string plateName, string catalogName)
        {
            PlateID = plateID;
            PlateName = plateName;
            CatalogName = catalogName;
        }
        public int PlateID { get; private set; }
        public string PlateName { get; private set; }
        public string CatalogName { get; private set; }
    }
}
