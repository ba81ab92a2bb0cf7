using System.Collections.Generic;
using System.Collections.ObjectModel;
using Mgmt.Utilities;

namespace Cubic.SystemMonitorWindow
{
    static class ModelExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }

        /// <summary>
        /// A copy made by DataContract serialization, so only DataMember fields are copied.
        /// </summary>
        public static object DeepClone(this object obj)
        {
            return SerializationHelper.DataContractDeserialize(SerializationHelper.DataContractSerializeToBytes(obj), obj.GetType());
        }
    }
}
