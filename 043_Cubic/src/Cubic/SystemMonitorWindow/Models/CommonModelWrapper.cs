using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuadeRia.Common;

namespace Cubic.SystemMonitorWindow.Models
{
    /// <summary>
    /// Bindable holder of one model item, so a synced collection keeps its rows and only swaps their models.
    /// </summary>
    public class CommonModelWrapper<T> : NotifyObjectBase
    {
        private T _model;

        public T Model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged(() => Model);
            }
        }
    }

    public static class CommonModelWrapper
    {
        /// <summary>
        /// Makes target show source in order: rows are updated in place, added or removed at the end.
        /// </summary>
        public static void SyncCollection<T>(ObservableCollection<CommonModelWrapper<T>> target, IEnumerable<T> source)
        {
            int i = 0;
            if (source != null)
            {
                foreach (var item in source)
                {
                    if (i < target.Count)
                        target[i].Model = item;
                    else
                        target.Add(new CommonModelWrapper<T> { Model = item });
                    i++;
                }
            }
            while (target.Count > i)
                target.RemoveAt(target.Count - 1);
        }
    }
}
