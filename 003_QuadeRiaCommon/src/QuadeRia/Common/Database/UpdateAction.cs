namespace QuadeRia.Common.Database
{
    /// <summary>One schema step of an updater: the SQL that brings a file to Version.</summary>
    public class UpdateAction
    {
        public int Version { get; set; }
        public string Sql { get; set; }
    }
}
