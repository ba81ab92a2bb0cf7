/*
 * Checks that Log4cbHelper writes one line per call, at each level, to a log file named after the
 * helper under the base directory. Each line carries the level, the module tag, an optional type
 * tag and the formatted message.
 */
using System;
using System.IO;
using System.Linq;
using Log4cb;
using Xunit;

namespace Cubic.Tests.Log4cb
{
    public class Log4cbHelperTests
    {
        [Fact]
        public void LinesOfEachLevelReachTheFileInOrder()
        {
            // A unique name gives a file that no other test writes.
            string name = "Log4cbTest" + Guid.NewGuid().ToString("N");
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", name + ".log");
            using (ILog4cbHelper log = new Log4cbHelper(name, BuiltInModules.Communication))
            {
                log.LogDebugMsg("d{0}", 1);
                log.LogInfoMsg(Log4cbType.CONN, "i{0}", 2);
                // Called without arguments, the text is written as given, so "{x}" is not treated
                // as a format item.
                log.LogWarnMsg("w {x}");
                log.LogErrMsg(new InvalidOperationException("boom"), "e{0}", 4);
            }
            var lines = File.ReadAllLines(path).Where(l => l.Contains(" [Communication]")).ToArray();
            File.Delete(path);

            Assert.Equal(4, lines.Length);
            Assert.EndsWith("[Debug] [Communication] d1", lines[0]);
            Assert.EndsWith("[Info] [Communication] [CONN] i2", lines[1]);
            Assert.EndsWith("[Warn] [Communication] w {x}", lines[2]);
            // The error line ends with the formatted message rather than the exception text.
            Assert.EndsWith("[Error] [Communication] e4", lines[3]);
            // Each line starts with a 23-character timestamp.
            Assert.True(DateTime.TryParse(lines[0].Substring(0, 23), out _));
        }
    }
}
