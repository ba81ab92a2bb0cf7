/*
 * Static entry point that hands out the single shared instances of the connection, quotation,
 * trade, request and account centers. It also relays the application quit notification to whoever
 * subscribed to QuitEvent.
 */
using System;
using System.Reflection;
using Cubic.Account;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using DM;

namespace Cubic.Business
{
    public static class BusinessCenter
    {
        #region Public
        public  static ConnectionCenter ConnectionCenter { get { return ConnectionCenter.ConnCenter; } }
        public static QuotationCenter QuotationCenter { get { return QuotationCenter.QuotCenter; } }
        public static TradeCenter TradeCenter { get { return TradeCenter.TraCenter; } }
        public static RequestCenter RequestCenter { get { return RequestCenter.ReqCenter; } }
        public static AccountCenter AccountCenter { get { return AccountCenter.Instance; } }

        public static event Action QuitEvent;

        public static void OnQuit()
        {
            // The calling assembly is passed to DeveloperManager.AccessValidation with the
            // InternalDev level before any subscriber runs.
            DeveloperManager.AccessValidation(Assembly.GetCallingAssembly(), DeveloperLevel.InternalDev);

            // QuitEvent is null while nobody is subscribed, so this check avoids invoking a null
            // delegate.
            if (QuitEvent != null)
            {
                QuitEvent();
            }
        }

        #endregion
    }
}
