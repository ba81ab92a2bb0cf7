/*
 * Creates the quotation data folder under the application data path on first use and binds a
 * QHDAP.DataAccessProxy to it. Also packs a DateTime into a yyyymmdd number.
 */
namespace Cubic.SymbolDataDownloadWindow
{
	#region Using Directives
	using System;
	using Cubic.GlobalInfo;
	using System.IO;
	#endregion


	internal static class DataHelper
	{
		internal static readonly string DataPath;
		internal static readonly QHDAP.DataAccessProxy KDataProxy;

		static DataHelper()
		{
			DataPath = Path.Combine(GlobalContext.AppDataPath, "Quotation");
			// The folder is created before the proxy is built, so the proxy is always given a
			// directory that exists.
			if (!Directory.Exists(DataPath))
			{
				Directory.CreateDirectory(DataPath);
			}
			KDataProxy = new QHDAP.DataAccessProxy(new DirectoryInfo(DataPath));
		}

		internal static long DateTimeToDate(DateTime dt)
		{
			return dt.Year * 10000 + dt.Month * 100 + dt.Day;
		}
	}
}
