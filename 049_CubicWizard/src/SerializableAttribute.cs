/*
 * Attribute flag that defaults to true when no argument is given; Container applies it to
 * properties.
 */
using System;

namespace Cubic.Wizard
{
    public class SerializableAttribute : Attribute
    {
        public Boolean Serializable { get; protected set; }

        public SerializableAttribute(Boolean able = true)
        {
            Serializable = able;
        }

    }
}
