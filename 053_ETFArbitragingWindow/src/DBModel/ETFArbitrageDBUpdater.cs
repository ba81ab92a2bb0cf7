using System.Collections.Generic;
using QuadeRia.Common.Database;

namespace ETFArbitragingWindow.DBModel
{
    /// <summary>
    /// ETFArbitrage.db 的表结构版本；版本 0 还没有表
    /// </summary>
    public class ETFArbitrageDBUpdater : DBUpdater
    {
        static ETFArbitrageDBUpdater()
        {
            Actions[typeof(ETFArbitrageDBUpdater)] = new List<UpdateAction>();
            Versions[typeof(ETFArbitrageDBUpdater)] = 0;
        }
    }
}
