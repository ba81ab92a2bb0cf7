/*
 * Holds a read-only record of one stock within a plate: plate id, exchange id, stock id and name.
 * The fields are protected and nothing here sets them, so a derived class must fill them.
 */
namespace Cubic.Quotation
{
    public class PlateDetail
    {
        protected int _PlateId;
        protected char _ExchId;
        protected string _StockId;
        protected string _StockName;

        public int PlateId
        {
            get
            {
                return _PlateId;
            }
        }
        public char ExchId
        {
            get
            {
                return _ExchId;
            }
        }
        public string StockId
        {
            get
            {
                return _StockId;
            }
        }
        public string StockName
        {
            get
            {
                return _StockName;
            }
        }
    }
}
