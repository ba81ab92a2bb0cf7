/*
 * Defines system message ID 1, described as subscription data.
 */
namespace CubeServer
{
    public static class SystemMessageType
    {
        /// <summary>
        /// 订阅数据
        /// </summary>
        public readonly static uint Package = 1;
    }
}
