/*
 * Declares a byte-sized connection state enum whose only member is STATE_NORMAL.
 */
namespace Cubic.Connection
{
    internal enum StateEnum : byte
    {
        /// <summary>
        /// Zero, so a default StateEnum value equals STATE_NORMAL.
        /// </summary>
        STATE_NORMAL = 0
    }
}
