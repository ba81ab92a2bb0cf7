/*
 * Opens the stock basket order window for one symbol. The static constructor loads the user's sale
 * category configuration once, before first use, and that configuration supplies the area
 * character. The symbol and area go to the window creator as one parameter string.
 */
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Wizard;
using static Cubic.Wizard.WindowManager;

namespace Cubic.Business
{
    public static class BasketOrderWindow
    {
        private static SaleCategory MyConfig;
        static BasketOrderWindow()
        {
            ConfigTool.GetNodeInUserConfig<SaleCategory>(out MyConfig);
        }
        /// <summary>
        /// With no area given, the literal 'B' is kept. Any area other than buy or sell falls to
        /// the knock category. Example: symbol "ABC" with no area gives "ABC|B".
        /// </summary>
        public static void Show(string symbolid, BSArea? bsarea = null, Wizard.WindowBase win = null)
        {
            char area = 'B';
            if (bsarea.HasValue)
            {
                if (bsarea.Value == BSArea.BuyArea)
                {
                    area = MyConfig.BuyAreaCategory;
                }
                else if (bsarea.Value == BSArea.SellArea)
                {
                    area = MyConfig.SellAreaCategory;
                }
                else
                {
                    area = MyConfig.KnockAreaCategory;
                }
            }

            string param = string.Format("{0}|{1}", symbolid, area);
            Wizard.WindowBase wb = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.StockBasketOrder, param, false);
            if (wb != null)
            {
                wb.Show(win);
            }
        }
    }
}
