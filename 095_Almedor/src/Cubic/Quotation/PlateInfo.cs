/*
 * Holds a read-only record of a plate with its name and industry; the fields are protected and
 * have no setter or constructor here, so derived classes supply them.
 */
namespace Cubic.Quotation
{
    public class PlateInfo
    {
        protected int _PlateId;
        protected string _PlateName;
        protected string _IndustryName;

        public int PlateId
        {
            get
            {
                return _PlateId;
            }
        }
        public string PlateName
        {
            get
            {
                return _PlateName;
            }
        }
        public string IndustryName
        {
            get
            {
                return _IndustryName;
            }
        }

    }
}
