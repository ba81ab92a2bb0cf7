/*
 * Order states whose values are the characters '1' through '5'.
 */
namespace Cubic.WeightGroupOrderWindow
{
    public enum OrderStatus
    {
        Execute = '1',
        FullFill = '2',
        OrderFail = '3',
        OrderFinished = '4',
        WithDrawFinished = '5'
    }
}
