/*
 * Trade side enum whose values hold the character codes 'B' and 'S' as their integers.
 */
namespace NorraBex

{
    public enum BuySell
    {
        Buy = 'B',
        Sell = 'S',
    }
}
