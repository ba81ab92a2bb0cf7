/*
 * Finds a futures account in FSArbAccount.Accounts by its internal account id and reads that
 * account's registration list. It either picks a default futures registration or returns the hedge
 * flag of a named one. Both methods return null when no account has the given id.
 */
using Cubic.Account;
using Cubic.Quotation;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace FSArbitragingWindow
{
   public class CommonHelper
    {
        //获取账户下指定的注册关系
        public static RegInfo GetFutureReg(long internalFutureAccountId)
        {
            var tradingAccount = FSArbAccount.Accounts.FirstOrDefault(p => p.FAccount.InternalAcctId == internalFutureAccountId);

            if (tradingAccount == null)
            {
                return null;
            }

            //取上次手工指定的
            var allManualFlag = tradingAccount.FAccount.RegList.Where(p => p.ExchID == 'F').ToList();
            // Preference order among registrations whose ExchID is 'F': first the one flagged
            // ClientPrior, then a main registration with the SPEC hedge flag, then any main
            // registration, then the first in list order. The result is null when the account has
            // no 'F' registrations.
            var manualRegInfo = allManualFlag.FirstOrDefault(x => x.ClientPrior);
            if (manualRegInfo == default(RegInfo))
            {
                var manualDefaultRegInfo = allManualFlag.Where(p => p.IsMainReg && p.F_hedgeFlag == F_HedgeFlag.SPEC);
                if (manualDefaultRegInfo.Count() > 0)
                {
                    manualRegInfo = manualDefaultRegInfo.First();
                }
                else
                {
                    manualRegInfo = allManualFlag.FirstOrDefault(x => x.IsMainReg);
                }

                if (manualRegInfo == default(RegInfo))
                {
                    manualRegInfo = allManualFlag.FirstOrDefault();
                }

            }

            return manualRegInfo;
        }


        /// <summary>
        /// Matches regId exactly against RegID. It returns null both when the account is unknown
        /// and when no registration has that id, so a caller cannot tell the two cases apart.
        /// </summary>
        public static F_HedgeFlag GetHedgeFlag(long internalFutureAccountId, string regId)
        {

            var tradingAccount = FSArbAccount.Accounts.FirstOrDefault(p => p.FAccount.InternalAcctId == internalFutureAccountId);

            if (tradingAccount == null)
            {
                return null;
            }

            var regInfo = tradingAccount.FAccount.RegList.FirstOrDefault(x => x.RegID == regId);
            if (regInfo != default(RegInfo))
            {
                return regInfo.F_hedgeFlag;
            }

            return null;
        }

    }
}
