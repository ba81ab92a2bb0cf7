/*
 * Pairs one symbol with a selection flag for the download list and raises PropertyChanged when
 * either changes, so a bound view updates. It also keeps the downloader that created it.
 * MinuteLineDownloader reads IsSelect to choose which symbols to download, and its AllSelect sets
 * the flag on every item.
 */
#region using

using System.ComponentModel;
using Cubic.Quotation;

#endregion

namespace Cubic.SymbolDataDownloadWindow
{
    /// <summary>
    /// 选择下载的商品
    /// </summary>
    public class SymbolItem : INotifyPropertyChanged
    {
        private bool isSelect;
        private SymbolBase symbol;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect
        {
            get { return isSelect; }
            set
            {
                isSelect = value;
                OnPropertyChanged("IsSelect");
            }
        }
        /// <summary>
        /// 商品
        /// </summary>
        public SymbolBase Symbol
        {
            get { return symbol; }
            set
            {
                symbol = value;
                OnPropertyChanged("Symbol");
            }
        }
        /// <summary>
        /// 商品下载
        /// </summary>
        public IDownload IDownload { get; private set; }
        /// <summary>
        /// Only code in this assembly can create items, and the downloader reference can only be
        /// set here.
        /// </summary>
        internal SymbolItem(IDownload iDownload)
        {
            this.IDownload = iDownload;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            // Raises the event only when a handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
