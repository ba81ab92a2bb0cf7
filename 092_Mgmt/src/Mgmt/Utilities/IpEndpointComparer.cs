using System;
using System.Collections.Generic;
using System.Net;

namespace Mgmt.Utilities
{
    /// <summary>
    /// Two endpoints are equal when their addresses and ports match, so the comparer can
    /// be used in hash-based collections of endpoints.
    /// </summary>
    public class IpEndpointComparer : IEqualityComparer<IPEndPoint>
    {
        private static IpEndpointComparer _comparer = new IpEndpointComparer();
        /// <summary>
        /// Hides object.Equals(object, object) for IPEndPoint arguments and routes through the
        /// shared instance.
        /// </summary>
        public static bool Equals(IPEndPoint x, IPEndPoint y)
        {
            return _comparer.equals(x, y);
        }

        public static IpEndpointComparer GetInstance()
        {
            return _comparer;
        }

        bool IEqualityComparer<IPEndPoint>.Equals(IPEndPoint x, IPEndPoint y)
        {
            return equals(x, y);
        }

        int IEqualityComparer<IPEndPoint>.GetHashCode(IPEndPoint obj)
        {
            // Hashing the formatted address and port means equal endpoints give equal hashes no
            // matter which instance holds them.
            string strIpep = string.Format("{0}:{1}", obj.Address, obj.Port);
            return strIpep.GetHashCode();
        }

        private bool equals(IPEndPoint x, IPEndPoint y)
        {
            // Compares address and port through IPEndPoint.Equals.
            return x.Equals(y);
        }
    }
}
