/*
 * Wraps a QUABETRO.Package and forwards every member to it, exposing it through IPackage. A
 * constructor either creates an empty inner package, adopts an existing one, builds one from a
 * business message, or parses one from a byte buffer at an offset. Dispose releases the inner
 * package and clears the reference, so the wrapper owns whichever package it holds.
 */
using System;
using System.Linq;
using System.Text;
using QUABETRO;
using System.Security.Cryptography;

namespace Protocol
{
    //
    //CLASS: Package
    //
    public class Package : IPackage, IDisposable
    {
        /// <summary>
        /// The private setter means only the constructors and Dispose change which package is
        /// wrapped.
        /// </summary>
        public QUABETRO.Package InnerPackage { get; private set; }

        public Header Header
        {
            get
            {
                return InnerPackage.Header;
            }
        }

        public uint PackageLength
        {
            get
            {
                return InnerPackage.PackageLength;
            }
        }

        public Package()
        {
            InnerPackage = new QUABETRO.Package();
        }

        /// <summary>
        /// Adopts pkg as it is, with no null check, and disposing this wrapper also disposes pkg.
        /// </summary>
        public Package(QUABETRO.Package pkg)
        {
            InnerPackage = pkg;
        }

        public Package(IBusinessMessage message)
        {
            InnerPackage = new QUABETRO.Package(message);
        }

        public Package(byte[] buff, Int32 index)
        {
            // Hands the buffer and the start offset to the inner package's constructor, which
            // parses from there.
            InnerPackage = new QUABETRO.Package(buff, index);
        }

        public IBusinessMessage Message
        {
            get
            {
                // The as cast yields null instead of throwing when the inner message is not an
                // IBusinessMessage.
                return InnerPackage.Message as IBusinessMessage;
            }
        }

        public string Developer
        {
            get
            {
                return InnerPackage.Developer;
            }
        }

        /// <summary>
        /// Get the package buffer
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            return InnerPackage.GetBytes();
        }

        /// <summary>
        /// Get package buffer size
        /// </summary>
        /// <returns></returns>
        public Int32 GetLength()
        {
            return InnerPackage.GetLength();
        }

        /// <summary>
        /// Get the message code
        /// </summary>
        public uint MsgCode
        {
            get
            {
                return InnerPackage.MsgCode;
            }
        }

        /// <summary>
        /// read message out from buffer
        /// </summary>
        /// <param name="buff">message data</param>
        /// <param name="index">offset</param>
        /// <returns>new offset</returns>
        public Int32 ReadFromBuffer(byte[] buff, Int32 index)
        {
            return InnerPackage.ReadFromBuffer(buff, index);
        }

        //Prepare before send
        public void Prepare()
        {
            InnerPackage.Prepare();
        }

        //Reprepare after reset the fields
        public void RePrepare()
        {
            InnerPackage.RePrepare();
        }

        //create signature
        public void CreateSignature(RSACryptoServiceProvider privateKey)
        {
            InnerPackage.CreateSignature(privateKey);
        }

        //Verify the signature
        public bool VerifySignature(RSACryptoServiceProvider publicKey)
        {
            return InnerPackage.VerifySignature(publicKey);
        }

        public string ToLogString(bool fullLog = false)
        {
            return InnerPackage.ToLogString(fullLog);
        }

        public override string ToString()
        {
            // Uses the full log form, whereas ToLogString defaults to the short one.
            return ToLogString(true);
        }

        public string SerializeToXML()
        {
            return InnerPackage.SerializeToXML();
        }

        public byte[] SerializeToCompressedXML(Encoding encode = null)
        {
            // A null encode is passed straight through, which leaves the choice of encoding to the
            // inner package.
            return InnerPackage.SerializeToCompressedXML(encode);
        }

        public string SerializeToJSON()
        {
            return InnerPackage.SerializeToJSON();
        }

        public byte[] SerializeToCompressedJSON(Encoding encode = null)
        {
            return InnerPackage.SerializeToCompressedJSON(encode);
        }

        public void Dispose()
        {
            // The null check makes a second Dispose do nothing. After the first call InnerPackage
            // is null, so the other members throw NullReferenceException.
            if (InnerPackage != null)
            {
                InnerPackage.Dispose();
                InnerPackage = null;
            }
        }
    }
}
