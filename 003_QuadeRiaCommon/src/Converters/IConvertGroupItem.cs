namespace QuadeRia.Common.Converters
{
    /// <summary>
    /// Marks a converter of the items of a group (a list of global constants).
    /// </summary>
    public interface IConvertGroupItem
    {
    }
}
