/*
 * Event data pairing a message string array with the SymbolField values it updated. Only internal
 * code can construct it, and outside code cannot reassign either property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BLToolkit.Data;

namespace Cubic.Quotation
{
    public class UpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Both arrays are stored by reference without null checks, so later changes by the caller
        /// show through.
        /// </summary>
        internal UpdateEventArgs(string[] message, SymbolField[] updateFields)
        {
            Message = message;
            UpdateFields = updateFields;
        }

        /// <summary>
        /// 发送的消息
        /// </summary>
        public string[] Message
        {
            get;
            private set;
        }

        public SymbolField[] UpdateFields
        {
            get;
            private set;
        }
    }
}
