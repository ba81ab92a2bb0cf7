/*
 * Tests ConfigNode round trips. Properties map to XML attributes, child nodes map to nested
 * elements, and list items map to repeated elements. Edits are written into a fresh root with
 * UpdateNodeInfo, saved to disk and loaded again. Elements that match no typed node are carried
 * through the save.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuadeRia.Common.Config;
using QuadeRia.Common.Utils;
using Xunit;

namespace Cubic.Tests.QuadeRiaCommon
{
    /// <summary>
    /// Sets the element name; TestChild has no attribute and is matched by its class name in the
    /// XML.
    /// </summary>
    [NodeName("Settings")]
    public class TestSettings : ConfigNode
    {
        public int Count { get; set; }
        public string Title { get; set; }
        public bool? Enabled { get; set; }
        public TestChild TestChild { get; set; }
        /// <summary>
        /// Each &lt;Item&gt; element fills one TestItem in this list.
        /// </summary>
        public List<TestItem> Items { get; set; }
    }

    public class TestChild : ConfigNode
    {
        public double Rate { get; set; }
    }

    [NodeName("Item")]
    public class TestItem : ConfigNode
    {
        public string Code { get; set; }
    }

    [NodeName("Layout")]
    public class TestLayout : ConfigNode
    {
        public List<TestItem> Items { get; set; }
        /// <summary>
        /// Receives elements that match no typed property, such as the Pane elements below.
        /// </summary>
        public List<WindowNode> Windows { get; set; }
    }

    public class ConfigTests
    {
        [Fact]
        public void LoadsEditsAndSavesThroughAConfigNode()
        {
            var doc = new Document();
            // The literal 'null' attribute loads as a null bool?.
            doc.LoadXml("<Settings Count='3' Title='a' Enabled='null'><TestChild Rate='0.5'/><Item Code='600000'/><Item Code='000001'/></Settings>");
            var settings = new TestSettings();
            // The namespace lets child element names be resolved to the test classes.
            settings.LoadConfigInfo(doc.RootNode, typeof(TestSettings).Namespace);
            Assert.Equal(3, settings.Count);
            Assert.Null(settings.Enabled);
            Assert.Equal(0.5, settings.TestChild.Rate);
            Assert.Equal(new[] { "600000", "000001" }, settings.Items.Select(x => x.Code));

            settings.Count = 4;
            settings.Enabled = true;
            settings.Items.RemoveAt(0);
            // Neither the folder nor the file exists yet; the test relies on Load followed by Save
            // to create both.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.xml");
            var file = new Document();
            file.Load(path, null);
            // Writes the edited values under a fresh root named Settings.
            settings.UpdateNodeInfo(file.CreateRootNode(settings.NodeName));
            file.Save();

            var reread = new Document();
            reread.Load(path, null);
            var again = new TestSettings();
            again.LoadConfigInfo(reread.RootNode, typeof(TestSettings).Namespace);
            Assert.Equal(4, again.Count);
            // Values that were not edited, Title and the child Rate, survive the save, while the
            // removed item is gone.
            Assert.Equal("a", again.Title);
            Assert.True(again.Enabled);
            Assert.Equal(0.5, again.TestChild.Rate);
            Assert.Equal("000001", again.Items.Single().Code);
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Fact]
        public void SavingKeepsEditedListItemsAndEverySameNamedRawElement()
        {
            var doc = new Document();
            // Pane has no typed property, so it goes to Windows.
            doc.LoadXml("<Layout><Item Code='600000'/><Pane Name='a'/><Pane Name='b'/></Layout>");
            var layout = new TestLayout();
            layout.LoadConfigInfo(doc.RootNode, typeof(TestLayout).Namespace);
            layout.Items[0].Code = "000001";

            var saved = new Document();
            saved.LoadXml("<Layout/>");
            layout.UpdateNodeInfo(saved.RootNode);
            var again = new TestLayout();
            again.LoadConfigInfo(saved.RootNode, typeof(TestLayout).Namespace);

            Assert.Equal("000001", again.Items.Single().Code);
            // Both same-named Pane elements survive the save, not just one of them.
            Assert.Equal(2, again.Windows.Count(x => x.NodeName == "Pane"));
        }
    }
}
