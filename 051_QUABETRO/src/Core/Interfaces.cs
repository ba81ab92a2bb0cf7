/*
 * Declares the contracts shared by components, messages, groups and prepared send buffers,
 * together with a few enums.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace QUABETRO
{
    public interface IComponent
    {
        IEnumerable<FieldBase> GetFields();
        FieldBase GetField(Tag tag);
        void SetField(FieldBase field);
        object GetValue(Tag tag, object defaultValue);
        bool IsUsedInScene(string scene, ushort tagNum);
    }

    public interface IMessage : IComponent, IDisposable
    {
        uint Code { get; }
        TagManager.TagSnapshot TagSnapshot { get; }
        byte[] GetBytes();
        int ReadFromBuffer(byte[] buff, int index);
        void SceneConfig(string scene, XmlNode xmlMsg);
    }

    public interface IGroup : IEnumerable
    {
        /// <summary>
        /// Takes object so that code which does not know the item type can fill any group; Group
        /// casts the item to its own item type.
        /// </summary>
        void AddItem(object item);
    }

    /// <summary>
    /// Marks a component whose fields are written by position, without tags.
    /// </summary>
    public interface IStruct
    {
    }

    public interface IPrepare
    {
        bool IsPrepared { get; }
        byte[] SendDataBuffer { get; }
        /// <summary>
        /// In Message, this encodes the message once and stores the bytes in SendDataBuffer with
        /// IsPrepared set.
        /// </summary>
        void RePrepare();
    }

    public interface IPackage : IDisposable
    {
    }

    public enum CompressionLevel
    {
        Default,
        BestCompression,
        BestSpeed
    }

    public enum MessageCode : uint
    {
        MSGID_UI_RTS_ACCOUNT_EXCEPTION_INFO = 40007
    }

    public enum BusinessProxyState
    {
        None,
        Faulted
    }
}
