// Stand-in for System.Windows.Interactivity (Blend SDK): the Interaction.Behaviors and
// Interaction.Triggers attached properties and their collections.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }
            return behaviors;
        }

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                triggers.Attach(obj);
            }
            return triggers;
        }
    }

    /// <summary>
    /// A collection whose items are attached to the collection's owner while they are in it.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T> where T : AttachableBase
    {
        private readonly List<T> attached = new List<T>();
        private DependencyObject owner;

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (sender, e) => Sync();
        }

        /// <summary>
        /// Attaching to a second object here just moves the items over to it; the Blend SDK's
        /// collection throws InvalidOperationException when it is already attached to a different
        /// object.
        /// </summary>
        internal void Attach(DependencyObject obj)
        {
            owner = obj;
            Sync();
        }

        internal void Detach()
        {
            owner = null;
            Sync();
        }

        private void Sync()
        {
            foreach (T item in attached.Where(x => owner == null || !Contains(x)).ToList())
            {
                item.Detach();
                attached.Remove(item);
            }
            if (owner == null)
                return;
            // An item added twice is attached once and not refused, whereas the Blend SDK throws
            // InvalidOperationException for a duplicate item.
            foreach (T item in this.Where(x => !attached.Contains(x)).ToList())
            {
                item.Attach(owner);
                attached.Add(item);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType(), true);
        }
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }
}
