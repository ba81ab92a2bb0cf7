/*
 * Builds the current user's menu entries from the server's menu answer and pairs each entry with
 * local launch data taken from GlobalContext.Menus. GetProductMenus is the only factory, since the
 * constructor is private. SetMenuInfo lets callers later attach a file and class to an entry.
 */
using System.Collections.Generic;
using System.Linq;
using Protocol;
using QUABETRO;
using Cubic.Connection;

namespace Cubic.GlobalInfo
{
    public class SysMenuItem
    {
        internal static List<SysMenuItem> GetProductMenus()
        {
            List<SysMenuItem> allMenus = new List<SysMenuItem>();
            // Request<T> throws a RequestException on a failed response. The null checks below
            // therefore only cover an answer of another type or one without a menu group, and both
            // yield an empty list.
            QRYSysMenuANS ans = RequestCenter.ReqCenter.Request<QRYSysMenuANS>(new QRYSysMenuREQ());
            if (ans != null && ans.SysMenuGroup != null)
            {
                MenuCfg menucfg;
                foreach (var item in ans.SysMenuGroup)
                {
                    SysMenuItem menu = new SysMenuItem(item.ProductId, item.ProductName, item.ProductType,
                        item.funcCode, item.funcName, item.funcType, item.isDisplay, item.QueryMode, item.CubicRelation, item.DisplayCategory, item.IsReadOnly);

                    // An entry without a query mode takes the config whose Name equals its
                    // CubicRelation; an entry with any query mode shares the config named
                    // "GeneralQuery". When nothing matches, Binary, Class, FilePath and Parameters
                    // stay null.
                    menucfg = GlobalContext.Menus.FirstOrDefault(
                        x => menu.QueryMode == null ? x.Name == menu.CubicRelation : x.Name == "GeneralQuery");

                    if (menucfg != null)
                    {
                        menu.Binary = menucfg.Binary;
                        menu.Class = menucfg.Class;
                        menu.FilePath = menucfg.FilePath;
                        menu.Parameters = menucfg.Parameters;
                    }
                    allMenus.Add(menu);
                }
            }

            return allMenus.OrderBy(x => x.FuncCode).ToList();
        }

        private SysMenuItem(string productID, string productName, char productType,
            string funcCode, string funcName, int funcType, char isDisplay, string queryMode, string cubicRelation, int displayCategory, char isReadOnly)
        {
            ProductID = productID;
            ProductName = productName;
            ProductType = productType;
            FuncCode = funcCode;
            FuncName = funcName;
            FuncType = funcType;
            IsDisplay = isDisplay;
            // Blank or whitespace query modes become null, so a value like "  " takes the
            // CubicRelation lookup in GetProductMenus, just as a missing one does.
            QueryMode = string.IsNullOrWhiteSpace(queryMode) ? null : queryMode;
            CubicRelation = cubicRelation;
            DisplayCategory = displayCategory;
            IsReadOnly = isReadOnly;
        }

        public void SetMenuInfo(string funcName, string filePath, string className)
        {
            // A name from the server is kept, and funcName fills it only when it is blank.
            // FilePath and Class are always overwritten, FuncType becomes 2, and Binary and
            // Parameters are left as they were.
            if (string.IsNullOrWhiteSpace(FuncName))
            {
                FuncName = funcName;
            }
            FilePath = filePath;
            Class = className;
            FuncType = 2;
        }

        public string ProductID { get; private set; }
        public string ProductName { get; private set; }
        public char ProductType { get; private set; }
        public string FuncCode { get; private set; }
        public string FuncName { get; private set; }
        public int FuncType { get; private set; }
        public char IsDisplay { get; private set; }
        public string QueryMode { get; private set; }
        public string CubicRelation { get; private set; }
        public string Binary { get; private set; }
        public string Class { get; private set; }
        public string FilePath { get; private set; }
        public string Parameters { get; private set; }
        public int DisplayCategory { get; private set; }

        public char IsReadOnly { get; private set; }
    }
}
