using System;
using System.Collections.Generic;
using System.IO;
using Cubic.Business;
using Cubic.GlobalInfo;
using QuadeRia.Common.Database;
using Xunit;

namespace Cubic.Tests.Business
{
    public class UserDBUpdater : DBUpdater
    {
        static UserDBUpdater()
        {
            Actions[typeof(UserDBUpdater)] = new List<UpdateAction>();
            Versions[typeof(UserDBUpdater)] = 0;
        }
    }

    public class DataManageTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            GlobalContext.UserContext.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void TheLastSavedConfirmChoiceOfAMenuIsReadBack()
        {
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            DataManage.SaveCONFIRMORDERData(new CONFIRMORDER { MeunName = "FuturePrerequisiteOrder", DirectOrder = 'Y' });
            DataManage.SaveCONFIRMORDERData(new CONFIRMORDER { MeunName = "FuturePrerequisiteOrder", DirectOrder = 'N' });

            Assert.Equal('N', DataManage.GetCONFIRMORDERData("FuturePrerequisiteOrder").DirectOrder);
            Assert.Null(DataManage.GetCONFIRMORDERData("StockPrerequisiteOrder"));
        }
    }
}
