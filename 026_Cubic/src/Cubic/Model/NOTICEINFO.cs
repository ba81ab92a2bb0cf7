using System.Collections.Generic;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;

namespace Cubic
{
    /// <summary>
    /// The last system notice a user has seen (user DB), by trade date.
    /// </summary>
    [TableName(Name = "NOTICEINFO")]
    public class NOTICEINFO : ModelBase<NOTICEINFO>
    {
        /// <summary>
        /// Runs the schema updater against the user DB on first use of this type, so
        /// GlobalContext.UserContext.UserDB must already be available by then.
        /// </summary>
        static NOTICEINFO()
        {
            DBHelper.UpdateTableSchema<NOTICEINFOUpdater>(GlobalContext.UserContext.UserDB);
        }

        public string AUTHCODE { get; set; }
        public int TRADEDATE { get; set; }
        public string SERIALNO { get; set; }

        class NOTICEINFOUpdater : DBPartUpdater<NOTICEINFOUpdater>
        {
            static NOTICEINFOUpdater()
            {
                Actions[typeof(NOTICEINFOUpdater)] = new List<UpdateAction>();
                Versions[typeof(NOTICEINFOUpdater)] = 0;

                AddUpdateAction(typeof(NOTICEINFOUpdater), @"CREATE TABLE NOTICEINFO(
AUTHCODE VARCHAR2(100) NOT NULL,
TRADEDATE INT,
SERIALNO VARCHAR2(100)
);");
            }
        }
    }
}
