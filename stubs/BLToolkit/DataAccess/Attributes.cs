// Stands in for BLToolkit.DataAccess's mapping attributes (BLToolkit is not served): table name,
// primary key (with its order) and identity column of a model class.
using System;

namespace BLToolkit.DataAccess
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class TableNameAttribute : Attribute
    {
        public TableNameAttribute() { }
        public TableNameAttribute(string name) { Name = name; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute() { }
        public PrimaryKeyAttribute(int order) { Order = order; }
        public int Order { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IdentityAttribute : Attribute
    {
    }
}
