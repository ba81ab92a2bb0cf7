/*
 * Describes one strategy type as a bindable object: each property setter stores its value and then
 * raises PropertyChanged through OnPropertyChanged, so listeners are told of every assignment,
 * including ones that leave the value unchanged. Subscriptions go through hand-written add and
 * remove accessors that update the shared handler field without a lock. Serialization attributes
 * pick which properties leave the object: Name, Type and Flag carry both XML attribute and
 * data-member marks, IconPath is written only as an XML attribute, and Template, Script, Account
 * and Description are excluded from both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    public class StrategyTypeInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; it is null while nobody is subscribed, and
        /// OnPropertyChanged reads it directly.
        /// </summary>
        private PropertyChangedEventHandler PropertyChanged_Handler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler eOriginalDelegate;
                object objFromMethod;
                do
                {
                    // Lock-free update: snapshot the field, build the combined delegate from that
                    // snapshot, and swap it in only if the field still holds the snapshot; if
                    // another thread changed it meanwhile, CompareExchange returns the newer value
                    // and the loop retries with it.
                    eOriginalDelegate = PropertyChanged_Handler;
                    PropertyChangedEventHandler eCombinedDelegate = (PropertyChangedEventHandler)System.Delegate.Combine(eOriginalDelegate, value);
                    objFromMethod = Interlocked.CompareExchange(ref PropertyChanged_Handler, eCombinedDelegate, eOriginalDelegate);
                } while (objFromMethod != eOriginalDelegate);
            }
            remove
            {
                PropertyChangedEventHandler eOriginalDelegate;
                object objFromMethod;
                do
                {
                    eOriginalDelegate = PropertyChanged_Handler;
                    // Same retry loop as add; Delegate.Remove returns null once the last handler
                    // is gone, which puts the field back to its unsubscribed state.
                    PropertyChangedEventHandler eCombinedDelegate = (PropertyChangedEventHandler)System.Delegate.Remove(eOriginalDelegate, value);
                    objFromMethod = Interlocked.CompareExchange(ref PropertyChanged_Handler, eCombinedDelegate, eOriginalDelegate);
                } while (objFromMethod != eOriginalDelegate);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the given name; with no subscribers it does nothing.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged_Handler != null)
            {
                PropertyChanged_Handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        private SymbolType _SymbolType;
        /// <summary>
        /// Unlike the other stored properties, SymbolType carries no serialization attributes.
        /// </summary>
        public SymbolType SymbolType
        {
            get { return _SymbolType; }
            set { _SymbolType = value; OnPropertyChanged("SymbolType"); }
        }
    
        private string _Name;
        [XmlAttribute]
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        private StrategyType _Type;
        [XmlAttribute]
        [DataMember(Order = 20, EmitDefaultValue = false)]
        public StrategyType Type
        {
            get { return _Type; }
            set { _Type = value; OnPropertyChanged("Type"); }
        }

        private string _Template;
        [IgnoreDataMember]
        [XmlIgnore]
        public string Template
        {
            get { return _Template; }
            set { _Template = value; OnPropertyChanged("Template"); }
        }


        private string _Script;
        [IgnoreDataMember]
        [XmlIgnore]
        public string Script
        {
            get { return _Script; }
            set { _Script = value; OnPropertyChanged("Script"); }
        }

        private string _IconPath;
        [XmlAttribute]
        [IgnoreDataMember]
        public string IconPath
        {
            get { return _IconPath; }
            set { _IconPath = value; OnPropertyChanged("IconPath"); }
        }
        
        private int _Flag;
        [XmlAttribute]
        [DataMember(Order = 40, EmitDefaultValue = false)]
        public int Flag
        {
            get { return _Flag; }
            set { _Flag = value; OnPropertyChanged("Flag"); }
        }

        private AccountBase _Account;
        [IgnoreDataMember]
        [XmlIgnore]
        public AccountBase Account
        {
            get { return _Account; }
            set { _Account = value; OnPropertyChanged("Account"); }
        }

        private string _Description;
        [IgnoreDataMember]
        [XmlIgnore]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }        
    }
}
