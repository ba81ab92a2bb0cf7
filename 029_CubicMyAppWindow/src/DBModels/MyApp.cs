/*
 * Maps the MyApp table, where each row pairs an authorization code with an app key and an optional
 * sequence. It also makes sure the table exists in the current user's database: the static
 * constructor hands the nested updater to the schema helper before the model is first used.
 */
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;
using System.Collections.Generic;

namespace Cubic.MyAppWindow.DBModels
{
    [TableName(Name = "MyApp")]
    public class MyApp : ModelBase<MyApp>
    {
        static MyApp()
        {
            DBHelper.UpdateTableSchema<MyAppUpdater>(global::Cubic.GlobalInfo.GlobalContext.UserContext.UserDB);
        }

        [Required]
        public string AuthCode { get; set; }

        [Required]
        public string AppKey { get; set; }

        public int Sequence { get; set; }

        class MyAppUpdater : DBPartUpdater<MyAppUpdater>
        {
            static MyAppUpdater()
            {
                Actions[typeof(MyAppUpdater)] = new List<UpdateAction>();
                Versions[typeof(MyAppUpdater)] = 0;
                // The updater registers one create-table script, and its composite primary key
                // rejects a second row with the same AuthCode and AppKey pair.
                AddUpdateAction(typeof(MyAppUpdater),
                    @"CREATE TABLE MyApp(
AuthCode VARCHAR2(100) NOT NULL,
AppKey VARCHAR2(50) NOT NULL,
Sequence int,
primary key (AuthCode, AppKey)
);
");
            }
        }
    }
}
