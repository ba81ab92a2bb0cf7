/*
 * Holds an algorithm category's numeric ID and name; IRepository.GetAlgorithmCategories returns
 * lists of these.
 */
using Cubic.Business;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    public class AlgorithmGroup
    {
        public AlgorithmGroup()
        {
        }

        #region Basic Properties

        public int ID { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
