/*
 * Wraps a WCF ServiceHost for service type T behind a non-generic Start/Stop base, so hosts for
 * different service types can be held as one type. The host lives in a static field of the generic
 * class, so each closed type T has one host shared by all its instances. Starting any wrapper for
 * T therefore replaces a host that another wrapper for T opened.
 */
namespace Mgmt.Utilities
{
    using System.ServiceModel;

    #region 泛型类 ServiceHostWrapper<T>

    public abstract class ServiceHostWrapper
    {
        public abstract void Start();
        public abstract void Stop();
    }
    
    public class ServiceHostWrapper<T> : ServiceHostWrapper
    {
        internal static ServiceHost _serviceHost;

        /// <summary>
        /// 启动服务
        /// </summary>
        public override void Start()
        {
            // Start doubles as restart: any existing host is closed before a new one opens; a
            // faulted host is aborted instead.
            if (_serviceHost != null)
            {
                if (_serviceHost.State == CommunicationState.Faulted)
                {
                    _serviceHost.Abort();
                }
                else
                {
                    _serviceHost.Close();
                }
            }
            _serviceHost = new ServiceHost(typeof(T));
            _serviceHost.Open();
        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        public override void Stop()
        {
            if (_serviceHost != null)
            {
                // Stop closes an open host, aborts a faulted one and leaves other states alone. It
                // then clears the field so the next Start builds a fresh host.
                if (_serviceHost.State == CommunicationState.Opened)
                {
                    _serviceHost.Close();
                }
                else if (_serviceHost.State == CommunicationState.Faulted)
                {
                    _serviceHost.Abort();
                }
                _serviceHost = null;
            }
        }
    }
    #endregion
}
