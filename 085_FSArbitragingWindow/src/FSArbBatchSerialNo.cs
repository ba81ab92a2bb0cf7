/*
 * Bindable pair of an arbitraging number and a batch serial number. Each setter stores its value
 * and then raises a property-changed notice through NotifyObjectBase. The notice is raised on
 * every assignment, even when the new value equals the old one.
 */
namespace FSArbitragingWindow
{
    using QuadeRia.Common;

    public class FSArbBatchSerialNo : NotifyObjectBase
    {
        private int arbitragingNo;
        private long batchSerialNo;

        public int ArbitragingNo
        {
            get
            {
                return this.arbitragingNo;
            }
            set
            {
                this.arbitragingNo = value;
                this.OnPropertyChanged<int>(() => this.ArbitragingNo);
            }
        }

        public long BatchSerialNo
        {
            get
            {
                return this.batchSerialNo;
            }
            set
            {
                this.batchSerialNo = value;
                this.OnPropertyChanged<long>(() => this.BatchSerialNo);
            }
        }
    }
}
