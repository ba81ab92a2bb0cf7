using System.IO;

namespace UpgradeUtilities
{
    /// <summary>
    /// 文件下载器（HTTP、FTP）
    /// </summary>
    public interface IFileDownload
    {
        /// <summary>
        /// 下载整个文件，返回其内容流
        /// </summary>
        Stream Download(string url);

        /// <summary>
        /// 下载升级文件，下载进度记入该文件项
        /// </summary>
        byte[] Download(UpgradeFileItem fileItem, string url);
    }
}
