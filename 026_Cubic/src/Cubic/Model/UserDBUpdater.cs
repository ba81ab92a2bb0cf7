using System.Collections.Generic;
using QuadeRia.Common.Database;

namespace Cubic
{
    /// <summary>
    /// Opens a user's UserData.db; each model brings its own table up to date on first use.
    /// </summary>
    public class UserDBUpdater : DBPartUpdater<UserDBUpdater>
    {
        static UserDBUpdater()
        {
            Actions[typeof(UserDBUpdater)] = new List<UpdateAction>();
            Versions[typeof(UserDBUpdater)] = 0;
        }
    }

    /// <summary>
    /// Opens the program's System.db in the same way.
    /// </summary>
    public class SystemDBUpdater : DBPartUpdater<SystemDBUpdater>
    {
        static SystemDBUpdater()
        {
            Actions[typeof(SystemDBUpdater)] = new List<UpdateAction>();
            Versions[typeof(SystemDBUpdater)] = 0;
        }
    }
}
