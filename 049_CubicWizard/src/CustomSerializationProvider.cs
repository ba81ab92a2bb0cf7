/*
 * Type-description provider that wraps a control's default descriptor in
 * CustomSerializationDescriptor. Container installs it per instance before serializing its
 * content.
 */
using System;
using System.ComponentModel;

namespace Cubic.Wizard
{
    public class CustomSerializationProvider : TypeDescriptionProvider
    {
        public static Boolean InSerializationProcess = false;

        public static void AddTypeDescriptionProvider(IControlBase cb)
        {
            if (cb == null)
            {
                return;
            }
            TypeDescriptionProvider defaultProvider = TypeDescriptor.GetProvider(cb.GetType());
            // The check uses the provider found for the type, and the new provider is attached to
            // this instance only, wrapping that default.
            if (!(defaultProvider is CustomSerializationProvider))
            {
                TypeDescriptor.AddProvider(new CustomSerializationProvider(defaultProvider), cb);
            }

        }

        public CustomSerializationProvider(TypeDescriptionProvider parent) : base(parent)
        { }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // Non-IControlBase instances reach the descriptor as null.
            return new CustomSerializationDescriptor(base.GetTypeDescriptor(objectType, instance), instance as IControlBase);
        }
    }
}
