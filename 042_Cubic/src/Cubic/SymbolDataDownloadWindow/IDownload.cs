namespace Cubic.SymbolDataDownloadWindow
{
    using System;
    using System.Threading;

    /// <summary>
    /// One kind of history data download (day lines, minute lines): checks its inputs, then
    /// downloads the selected symbols, reporting progress as a fraction from 0 to 1.
    /// </summary>
    public interface IDownload
    {
        bool IsSelect { get; }

        bool VerifyData();

        bool Download(CancellationTokenSource TaskToken, Action<double> UpdateProcessingPercentage);
    }
}
