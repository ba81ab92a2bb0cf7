/*
 * Holds a bindable snapshot of one server's status. Each property stores a private field. Its
 * setter calls NotifyObjectBase.OnPropertyChanged only when the new value differs from the stored
 * one, so re-assigning equal values on every refresh raises no notification. The collection
 * properties hold ObservableCollections that the owner creates once and then fills in place.
 * ProcessorInfo is a plain List that is only noticed when it is replaced. CpuCompare supplies the
 * order for sorting processor entries by name.
 */
using System;
using System.Collections.Generic;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Mgmt.Models;
using System.Windows;
using System.Collections.ObjectModel;
using Cubic.SystemMonitorWindow.Models;

namespace Cubic.SystemMonitorWindow
{
    public class ServerStatusModel : NotifyObjectBase
    {
        #region Private Members
        /// <summary>
        /// A plain List: changes to its items raise nothing; only assigning a different list
        /// notifies.
        /// </summary>
        private List<ProcessorStatusInfo> _processorInfo;
        /// <summary>
        /// Holds a percentage in the 0–100 range, not a 0–1 fraction.
        /// </summary>
        private double _memroyPercentage; // between 0-100
        private ulong _totalPhysBytes;
        private ulong _availPhysBytes;
        /// <summary>
        /// This value is not computed here; the caller sets it, for example as total minus
        /// available bytes.
        /// </summary>
        private ulong _usedBytes;
        private ObservableCollection<CommonModelWrapper<DriveInfo>> _drives;
        private int _handleCount;
        private int _processCount;
        private int _threadCount;
        /// <summary>
        /// Nullable, so "not reported" can be told apart from zero uptime.
        /// </summary>
        private TimeSpan? _systemUpTime;
        private ObservableCollection<CommonModelWrapper<ProcessStatusInfo>> _processes;
        private ObservableCollection<CommonModelWrapper<TcpConnModel>> _connections;
        private ObservableCollection<CommonModelWrapper<PerfCounterReadingModel>> _perfCounterReadings;
        #endregion

        #region Properties
        public List<ProcessorStatusInfo> ProcessorInfo
        {
            get
            {
                return _processorInfo;
            }
            set
            {
                // This is a reference comparison: assigning the same list again, even after
                // sorting it in place, raises no notification.
                if (_processorInfo == value)
                    return;
                _processorInfo = value;
                OnPropertyChanged(() => ProcessorInfo);
            }
        }

        public double MemoryPercentage
        {
            get
            {
                return _memroyPercentage;
            }
            set
            {
                // Exact double equality, so any change in the reading, however small, notifies.
                if (_memroyPercentage == value)
                    return;
                _memroyPercentage = value;
                OnPropertyChanged(() => MemoryPercentage);
            }
        }

        public ulong TotalPhysBytes
        {
            get
            {
                return _totalPhysBytes;
            }
            set
            {
                if (_totalPhysBytes == value)
                    return;
                _totalPhysBytes = value;
                OnPropertyChanged(() => TotalPhysBytes);
            }
        }

        public ulong AvailPhysBytes
        {
            get
            {
                return _availPhysBytes;
            }
            set
            {
                if (_availPhysBytes == value)
                    return;
                _availPhysBytes = value;
                OnPropertyChanged(() => AvailPhysBytes);
            }
        }

        public ulong UsedBytes
        {
            get
            {
                return _usedBytes;
            }
            set
            {
                if (_usedBytes == value)
                    return;
                _usedBytes = value;
                OnPropertyChanged(() => UsedBytes);
            }
        }

        public ObservableCollection<CommonModelWrapper<DriveInfo>> Drives
        {
            get
            {
                return _drives;
            }
            set
            {
                // Reference check only: the owner keeps one collection and syncs its items, so
                // this setter fires only when a new collection is assigned or the old one is
                // cleared.
                if (_drives == value)
                    return;
                _drives = value;
                OnPropertyChanged(() => Drives);
            }
        }

        public int HandleCount
        {
            get
            {
                return _handleCount;
            }
            set
            {
                if (_handleCount == value)
                    return;
                _handleCount = value;
                OnPropertyChanged(() => HandleCount);
            }
        }

        public int ProcessCount
        {
            get
            {
                return _processCount;
            }
            set
            {
                if (_processCount == value)
                    return;
                _processCount = value;
                OnPropertyChanged(() => ProcessCount);
            }
        }

        public int ThreadCount
        {
            get
            {
                return _threadCount;
            }
            set
            {
                if (_threadCount == value)
                    return;
                _threadCount = value;
                OnPropertyChanged(() => ThreadCount);
            }
        }

        public TimeSpan? SystemUpTime
        {
            get
            {
                return _systemUpTime;
            }
            set
            {
                // Lifted nullable equality: two nulls count as equal, while null versus a value
                // notifies.
                if (_systemUpTime == value)
                    return;
                _systemUpTime = value;
                OnPropertyChanged(() => SystemUpTime);
            }
        }

        public ObservableCollection<CommonModelWrapper<ProcessStatusInfo>> Processes
        {
            get
            {
                return _processes;
            }
            set
            {
                if (_processes == value)
                    return;
                _processes = value;
                OnPropertyChanged(() => Processes);
            }
        }

        public ObservableCollection<CommonModelWrapper<TcpConnModel>> Connections
        {
            get
            {
                return _connections;
            }
            set
            {
                if (_connections == value)
                    return;
                _connections = value;
                OnPropertyChanged(() => Connections);
            }
        }

        public ObservableCollection<CommonModelWrapper<PerfCounterReadingModel>> PerfCounterReadings
        {
            get
            {
                return _perfCounterReadings;
            }
            set
            {
                if (_perfCounterReadings == value)
                    return;
                _perfCounterReadings = value;
                OnPropertyChanged(() => PerfCounterReadings);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// All counts start at zero and every collection starts null until the owner assigns one.
        /// </summary>
        public ServerStatusModel()
        {
        }
        #endregion
    }

    /// <summary>
    /// Orders processor entries by ProcessorName for List.Sort.
    /// </summary>
    public class CpuCompare : IComparer<ProcessorStatusInfo>
    {
        public int Compare(ProcessorStatusInfo x, ProcessorStatusInfo y)
        {
            // string.CompareTo compares text, not numbers, so "CPU 10" sorts before "CPU 2". A
            // null ProcessorName on x throws.
            return x.ProcessorName.CompareTo(y.ProcessorName);
        }
    }
}
