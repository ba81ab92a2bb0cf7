/*
 * Cache flags a line exposes for view changes and for being cached.
 */
namespace Formula
{
    public interface ICacheLine
    {
        bool InvalidCacheOnViewChanged { get; }

        bool IsCached { set; }
    }
}
