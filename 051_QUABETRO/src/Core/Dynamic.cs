/*
 * Declares a message, component, group and group item that have no declared fields, so their
 * content is only what is read or set at run time. DynamicComponent and DynamicGroupItem both
 * reach their nested group under the reserved DynamicGroup number, and the group's items carry
 * that same number. Only DynamicGroupItem is pooled; the other three build a new object on each
 * NewObject call.
 */
using System.Diagnostics;

namespace QUABETRO
{
    /// <summary>
    /// A message with no declared fields (code 0): every field it reads or is given is dynamic.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class DynamicMessage : Message<DynamicMessage>
    {
        /// <summary>
        /// Code 0 identifies the dynamic message.
        /// </summary>
        public DynamicMessage()
            : base(0)
        {
        }

        protected internal override object NewObject()
        {
            return new DynamicMessage();
        }
    }

    /// <summary>
    /// A component with no declared fields, for queries whose fields the server decides.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class DynamicComponent : Component<DynamicComponent>
    {
        public DynamicComponent()
            : base(ReserveFieldNumbers.DynamicComponent)
        {
        }

        protected internal override object NewObject()
        {
            return new DynamicComponent();
        }

        public DynamicGroup GetDynamicGroup()
        {
            // Null when the field is absent or is not a DynamicGroup.
            return GetField(ReserveFieldNumbers.DynamicGroup) as DynamicGroup;
        }
    }

    [DebuggerNonUserCode]
    public sealed class DynamicGroup : Group<DynamicGroupItem>
    {
        public DynamicGroup()
            : base(ReserveFieldNumbers.DynamicGroup)
        {
        }

        protected internal override object NewObject()
        {
            return new DynamicGroup();
        }
    }

    [DebuggerNonUserCode]
    public sealed class DynamicGroupItem : GroupItem<DynamicGroupItem>
    {
        /// <summary>
        /// Uses the group's number rather than one of its own, as group items do.
        /// </summary>
        public DynamicGroupItem()
            : base(ReserveFieldNumbers.DynamicGroup)
        {
        }

        protected internal override object NewObject()
        {
            ObjectPool<DynamicGroupItem> pool = ObjectPool<DynamicGroupItem>.Instance;
            if (pool != null) return pool.GetOne();
            return new DynamicGroupItem();
        }

        public override void Dispose()
        {
            // base.Dispose runs before the item goes back to the pool, so its state is released
            // before another caller can take it.
            base.Dispose();
            ObjectPool<DynamicGroupItem> pool = ObjectPool<DynamicGroupItem>.Instance;
            if (pool != null) pool.PutOne(this);
        }

        public DynamicGroup GetDynamicGroup()
        {
            return GetField(ReserveFieldNumbers.DynamicGroup) as DynamicGroup;
        }
    }
}
