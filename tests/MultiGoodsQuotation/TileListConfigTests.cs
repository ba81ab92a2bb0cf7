/*
 * Saves a quotation window's tile list through ConfigTool into a new UserConfig.xml in a random
 * temp folder. It then reads the node back and checks that the symbols keep their order and
 * GoodsType.
 */
using System.Collections.Generic;
using System.IO;
using Cubic.Config;
using Cubic.MultiGoodsQuotationWindow.Config;
using Xunit;

namespace Cubic.Tests.MultiGoodsQuotation
{
    public class TileListConfigTests
    {
        [Fact]
        public void TheTileListIsSavedInTheUserConfigAndReadBackInOrder()
        {
            // A new file's root is named after it, as the program's UserConfig.xml is.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "UserConfig.xml");
            // The random folder does not exist yet, so CreateUserConfig has to create it along
            // with the file.
            ConfigTool.CreateUserConfig(path);
            var config = new MultiGoodsQuotationWindow.Config.MultiGoodsQuotationWindow();
            config.Goods.Node = new List<SymbolInfo> { new SymbolInfo { SymbolID = "0600000" }, new SymbolInfo { SymbolID = "IF2403", GoodsType = 1 } };
            ConfigTool.SaveUserConfig(config);

            // Opening the same path again before reading means the assertions see what
            // SaveUserConfig wrote to the file.
            ConfigTool.CreateUserConfig(path);
            MultiGoodsQuotationWindow.Config.MultiGoodsQuotationWindow read;
            ConfigTool.GetNodeInUserConfig(out read);
            Assert.Equal(new[] { "0600000", "IF2403" }, read.Goods.Node.ConvertAll(x => x.SymbolID));
            Assert.Equal(1, read.Goods.Node[1].GoodsType);
        }
    }
}
