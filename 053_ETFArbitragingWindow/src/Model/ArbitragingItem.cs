using System.ComponentModel;

namespace ETFArbitragingWindow.Model
{
    /// <summary>
    /// 图上一次套利的显示项：阶段、单位收益、预估实时收益、成本（由 Arbitrage 在界面线程更新）
    /// </summary>
    public class ArbitragingItem : INotifyPropertyChanged
    {
        private OptStatus optStatus;
        private double profit;
        private double estimatesRealTimeEarnings;
        private double cost;

        public event PropertyChangedEventHandler PropertyChanged;

        public OptStatus OptStatus
        {
            get { return optStatus; }
            set { optStatus = value; OnPropertyChanged("OptStatus"); }
        }

        public double Profit
        {
            get { return profit; }
            set { profit = value; OnPropertyChanged("Profit"); }
        }

        public double EstimatesRealTimeEarnings
        {
            get { return estimatesRealTimeEarnings; }
            set { estimatesRealTimeEarnings = value; OnPropertyChanged("EstimatesRealTimeEarnings"); }
        }

        public double Cost
        {
            get { return cost; }
            set { cost = value; OnPropertyChanged("Cost"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
