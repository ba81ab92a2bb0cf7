/*
 * Pairs a counter category definition with the definitions of its counters so both travel in one
 * data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class CounterCategoryDefinitionWithCounters
    {
        [DataMember]
        public CounterCategoryDefinition CategoryDefinition { get; set; }
        [DataMember]
        public List<CounterDefinition> CounterDefinitions { get; set; }

        /// <summary>
        /// Shows the category name, and an empty string instead of null when no category definition
        /// is set.
        /// </summary>
        public override string ToString()
        {
            if (CategoryDefinition != null)
            {
                return CategoryDefinition.Name;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
