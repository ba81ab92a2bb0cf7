using System.Reflection;
using QUABETRO;

namespace Protocol
{
    public partial class MessageManager
    {
        /// <summary>
        /// Registers each FieldNumbers tag under its name, with a seed of the type its tag range
        /// gives, then of the type that the messages' properties declare for it.
        /// </summary>
        private void InitFields()
        {
            foreach (var field in typeof(FieldNumbers).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                var tagNum = (ushort)field.GetValue(null);
                RegisterDictionary(tagNum, field.Name, ((Tag)tagNum).CreateField());
            }
            RegisterDeclaredFields();
            // No message here declares FutureStkID; 012 Risk220505 sends the account ID in it as a string.
            RegisterDictionary(FieldNumbers.FutureStkID, "FutureStkID", new StringField());
        }
    }
}
