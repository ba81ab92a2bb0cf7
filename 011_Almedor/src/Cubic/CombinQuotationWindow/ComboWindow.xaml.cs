/*
 * Distinguishes editing an existing item (value 0) from adding a new one (value 1).
 */
namespace Cubic.CombinQuotationWindow
{
    public enum OperationMode
    {
        Edit = 0,
        Add = 1,
    }

}
