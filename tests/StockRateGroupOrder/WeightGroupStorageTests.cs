using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cubic.GlobalInfo;
using Cubic.Tests.Account;
using Cubic.Tests.Business;
using Cubic.WeightGroupOrderWindow;
using QuadeRia.Common.Database;
using Xunit;

namespace Cubic.Tests.StockRateGroupOrder
{
    public class WeightGroupStorageTests
    {
        [Fact]
        public void ANewGroupWithoutAnAccountLeavesTheSavedGroupsStored()
        {
            // The price strategies the server sends at logon (GlobalConst.InitGlobalConst).
            var strategy = GlobalConst.GetBlankGlobalConst();
            foreach (var p in new[] { Tuple.Create("ConstName", "PriceStrategy"), Tuple.Create("InteriorId", "AT"), Tuple.Create("DisplayName", "对手价") })
                typeof(GlobalConst).GetProperty(p.Item1).SetValue(strategy, p.Item2);
            typeof(GlobalConst).GetField("GlobalConstDatas", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<GlobalConst> { strategy });
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            try
            {
                var saved = new WeightOrderGroup("A") { MyAccount = AccountCenterTests.CenterWithCashAccount().AccountInfos.Single() };
                WeightOrderManager.SaveWeightGroup(new List<WeightOrderGroup> { saved });
                // 新建组合 adds a group with no account yet; saving again keeps A.
                WeightOrderManager.SaveWeightGroup(new List<WeightOrderGroup> { new WeightOrderGroup("B"), saved });
                using (GlobalContext.UserContext.UserDB.GetConnection())
                    Assert.Equal(new[] { "A" }, WEIGHTGROUP.Records.Select(x => x.GROUPNAME).ToList());
                // A group loaded with a stored strategy that matches no entry has none selected:
                // its save fails and keeps A (the tables are made once a process, so on this file).
                var broken = new WeightOrderGroup("C") { MyAccount = saved.MyAccount, SelectedStrategy = null };
                Assert.Throws<NullReferenceException>(() => WeightOrderManager.SaveWeightGroup(new List<WeightOrderGroup> { broken, saved }));
                using (GlobalContext.UserContext.UserDB.GetConnection())
                    Assert.Equal(new[] { "A" }, WEIGHTGROUP.Records.Select(x => x.GROUPNAME).ToList());
            }
            finally
            {
                typeof(GlobalConst).GetField("GlobalConstDatas", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                GlobalContext.UserContext.Dispose();
                File.Delete(file);
            }
        }
    }
}
