/*
 * Wraps one message in a binary package made of a length field counted as 4 bytes, an encoded
 * Header and a message body, and parses such packages back. On the sending side, Prepare fills the
 * header from the message and serializes the body. It compresses the body only when it is over 100
 * bytes and compression makes it shorter; GetBytes then joins length, header and body. On the
 * receiving side, ReadFromBuffer checks the lengths and copies the raw body, and the Message
 * getter later decodes it, decompressing first when the header's flag says so. IsPrepared, the two
 * buffers, PackageLength and the header are shared state that Prepare, ReadFromBuffer and the
 * property setters reset. The class can also round-trip through XML or JSON text, optionally
 * zlib-compressed, and sign or verify the body with RSA over SHA-1.
 */
#pragma warning disable 1591

#region

using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

#endregion

namespace QUABETRO
{
    /// <summary>
    /// These attributes point the DataContractSerializer and WCF at GetKnownType, so the concrete
    /// message types behind the IMessage-typed Message member can be resolved.
    /// </summary>
    [ServiceKnownType("GetKnownType")]
    [KnownType("GetKnownType")]
    [DataContract(Namespace = "http://schemas.example/DMP")]
    [DebuggerNonUserCode]
    public class Package : IPackage
    {
        #region 字段定义
        /// <summary>
        /// 最少需要压缩的数据长度限制。
        /// 当数据长度大于100时，才会试图压缩数据。虽然对于小于此长度的数据，也会有一些压缩用作混淆数据，但总体上利少于弊。
        /// </summary>
        private const int DataCompressStartLength = 100;

        /// <summary>
        /// Stays null until the Header getter, PrepareHeader or ReadFromBuffer sets it; the Header
        /// setter disposes a replaced instance.
        /// </summary>
        private Header _Header;

        /// <summary>
        /// Set either through the constructor or by lazy decoding of ReceiveMessageDataBuffer in
        /// the Message getter.
        /// </summary>
        private IMessage _Message;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Package()
        {
            // A new package starts unprepared, so the first GetBytes or GetLength call runs
            // Prepare.
            IsPrepared = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="msg">消息</param>
        public Package(IMessage msg)
            : this(msg, true)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="compression">是否压缩数据</param>
        public Package(IMessage msg, bool compression)
            : this()
        {
            // The compression flag is set before the message; at this point _Header is still null,
            // so the setter does not touch IsPrepared.
            EnableCompression = compression;
            Message = msg;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="buff">数据包字节数组</param>
        /// <param name="index">偏移量</param>
        public Package(byte[] buff, int index = 0)
            : this()
        {
            //此包需要反序列化
            ReadFromBuffer(buff, index);
        }
        #endregion

        #region 类方法
        /// <summary>
        /// 静态方法：创建一个已知类型，供DataContractSerializer进行反序列化时使用
        /// </summary>
        /// <returns>类型数组</returns>
        private static Type[] GetKnownType()
        {
            // Supplies the same type list that the explicit serializers in DeserializeFromXML and
            // SerializeToXML receive.
            return SerializeHelper.SerializeTypes.ToArray();
        }

        /// <summary>
        /// 静态方法：从XML反序列化构造数据包
        /// </summary>
        /// <param name="xml">XML文本</param>
        /// <returns></returns>
        public static Package DeserializeFromXML(string xml)
        {
            Package package = null;
            try
            {
                // The arguments are the known types, at most Int16.MaxValue (32767) objects in the
                // graph, extension data ignored, no reference preservation and no surrogate;
                // SerializeToXML uses the same settings, so the two stay compatible.
                var msgSerializer = new DataContractSerializer(typeof(Package), SerializeHelper.SerializeTypes,
                   Int16.MaxValue, true, false, null);

                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    package = msgSerializer.ReadObject(ms) as Package;
                }

                // The source text is kept so that ToLogString returns it verbatim instead of
                // rebuilding a description.
                if (package != null)
                {
                    package.Description = xml;
                }

            }
            catch (Exception ex)
            {
                // The failure is traced and then rethrown, so callers still receive it; a root
                // element that is not a Package yields null through the "as" cast rather than an
                // exception.
                Trace.WriteLine(string.Format("数据包反序列化发生异常，原因：{0}", ex.Message));
                throw ex;
            }
            return package;
        }

        /// <summary>
        /// 静态方法：从XML反序列化构造数据包
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static Package DeserializeFromCompressedXML(byte[] xmlData, int index, int count, Encoding encode)
        {
            byte[] outXmlData = null;
            // Only count bytes starting at index are decompressed; the text encoding defaults to
            // UTF-8, which matches the default of SerializeToCompressedXML.
            ZLibHelper.Decompress(xmlData, index, count, out outXmlData);
            encode = encode ?? Encoding.UTF8;
            return DeserializeFromXML(encode.GetString(outXmlData));
        }

        /// <summary>
        /// 静态方法：从JSON反序列化构造数据包
        /// </summary>
        /// <param name="json">JSON文本</param>
        /// <returns></returns>
        public static Package DeserializeFromJSON(string json)
        {
            Package package = null;
            try
            {
                package = JsonConvert.DeserializeObject<Package>(json);
                // JsonConvert returns null for the literal "null", in which case no Description is
                // stored and null is returned.
                if (package != null)
                {
                    package.Description = json;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("数据包反序列化发生异常，原因：{0}", ex.Message));
                throw ex;
            }
            return package;
        }


        /// <summary>
        /// 静态方法：从JSON反序列化构造数据包
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static Package DeserializeFromCompressedJSON(byte[] jsonData, int index, int count, Encoding encode)
        {
            byte[] outJSONData = null;
            // Mirrors SerializeToCompressedJSON, which always compresses because it passes
            // force=true.
            ZLibHelper.Decompress(jsonData, index, count, out outJSONData);
            encode = encode ?? Encoding.UTF8;
            return DeserializeFromJSON(encode.GetString(outJSONData));
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取此数据包总长度。
        /// </summary>
        public uint PackageLength { get; private set; }

        /// <summary>
        /// 消息代码
        /// </summary>
        public uint MsgCode { get { return Header.MsgCode; } }

        /// <summary>
        /// 开发者
        /// </summary>
        public string Developer { get { return Header.Developer; } }

        /// <summary>
        /// 数据是否压缩
        /// </summary>
        public bool EnableCompression
        {
            get { return _EnableCompression; }
            set
            {
                _EnableCompression = value;
                // CompressFlag can hold null, because PrepareHeader clears it and uncompressed
                // bodies leave it unset. Any difference resets IsPrepared, including setting false
                // on an uncompressed prepared package whose flag is null, so the next GetBytes or
                // GetLength rebuilds the body.
                if (_Header != null && Header.CompressFlag != value)
                {
                    IsPrepared = false;
                }
            }
        }
        private bool _EnableCompression = true;

        /// <summary>
        /// 包头，Header
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Header Header
        {
            get
            {
                // The header is created on first access; PrepareHeader clears its fields, so
                // MsgCode is refilled from a message that already exists.
                if (_Header == null)
                {
                    PrepareHeader();

                    //Header的某些字段依赖于Message属性
                    if (_Message != null)
                    {
                        _Header.MsgCode = _Message.Code;
                    }
                }
                return _Header;
            }
            private set
            {
                //注意：先释放旧值，避免先释放新值，因为新旧值可能相同。
                if (_Header != null && !ReferenceEquals(_Header, value))
                {
                    // Setting the same instance again leaves it undisposed.
                    _Header.Dispose();
                }
                _Header = value;
            }
        }

        /// <summary>
        /// 消息体，Message
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [JsonConverter(typeof(MessageJSONConverter))]
        public IMessage Message
        {
            get
            {
                // Fast path without the lock once the message exists.
                if (_Message != null)
                {
                    return _Message;
                }

                //防止多个线程同时进行消息初始化
                lock (this)
                {
                    // Decoding needs a received body, a header and a message code, so only
                    // packages filled by ReadFromBuffer decode here.
                    if (_Message == null
                        && ReceiveMessageDataBuffer != null
                        && _Header != null
                        && _Header.MsgCode != null)
                    {
                        string dev = _Header.Developer ?? "";
                        // A null developer is passed as the empty string to the factory.
                        IMessage msg = MessageFactory.CreatMessage(dev, _Header.MsgCode);
                        if (msg != null)
                        {
                            var dataBuff = ReceiveMessageDataBuffer;
                            // After ReadFromBuffer, DataLength equals the length of the body as
                            // received, so the whole receive buffer is the compressed input.
                            if (_Header.CompressFlag)
                            {
                                ZLibHelper.Decompress(ReceiveMessageDataBuffer, 0,
                                    (int)(uint)_Header.DataLength, out dataBuff);
                            }
                            msg.ReadFromBuffer(dataBuff, 0);
                        }

                        // If the factory returns null, _Message stays null and the decode is
                        // attempted again on the next access.
                        _Message = msg;
                    }
                }
                return _Message;
            }
            private set
            {
                //注意：先释放旧值，避免先释放新值，因为新旧值可能相同。
                if (_Message != null && !ReferenceEquals(_Message, value))
                {
                    // The previous message is disposed before it is replaced or cleared, which
                    // Dispose relies on.
                    _Message.Dispose();
                }
                _Message = value;
            }
        }

        /// <summary>
        /// 获取接收的消息数据缓冲区
        /// </summary>
        private byte[] ReceiveMessageDataBuffer { get; set; }

        /// <summary>
        /// 获取发送的消息数据缓冲区
        /// </summary>
        private byte[] SendMessageDataBuffer { get; set; }

        /// <summary>
        /// 数据包是否准备好
        /// </summary>
        private bool IsPrepared { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        private string Description { get; set; }

        #endregion

        #region 实例方法
        /// <summary>
        /// 实例方法：获得数据包的准备好的字节数组
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // Prepare fills _Header, its DataLength and SendMessageDataBuffer, which the following
            // lines read.
            if (!IsPrepared)
                Prepare();

            //Header头数据
            byte[] headerData = _Header.GetBytes(includePackageLength: false);
            // Example: a 10-byte header and a 150-byte body compressed to 90 bytes give 4 + 10 +
            // 90 = 104.
            PackageLength = (uint)(4 + headerData.Length) + _Header.DataLength;

            //数据包分配一次内存缓存
            using (var ms = new MemoryStream((int)PackageLength))
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // The total length is written first, without a field tag, so a reader can
                    // check that the full package has arrived.
                    new UInt32Field(0, PackageLength).WriteToStream(writer, includeTag: false);
                    writer.Write(headerData);
                    writer.Write(SendMessageDataBuffer);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 实例方法：获得数据包总长度
        /// </summary>
        public int GetLength()
        {
            // A received package returns the length ReadFromBuffer read instead of re-encoding.
            if (ReceiveMessageDataBuffer != null && ReceiveMessageDataBuffer.Length > 0 && PackageLength > 0)
            {
                return (int)PackageLength;
            }

            // The package is rebuilt when it is stale, or when the body no longer matches the
            // length the header records.
            if (!IsPrepared || SendMessageDataBuffer == null || _Header.DataLength != SendMessageDataBuffer.Length)
            {
                Prepare();
            }

            // The same formula as GetBytes, but the header's encoded size is measured without
            // producing the full package.
            PackageLength = (uint)(4 + _Header.GetLength(includePackageLength: false)) + _Header.DataLength;
            return (int)PackageLength;
        }

        /// <summary>
        /// 强制重新准备对象
        /// </summary>
        public void RePrepare()
        {
            IsPrepared = false;

            // The message must implement IPrepare; its own cached bytes are invalidated first, so
            // Prepare re-serializes it.
            if (Message != null)
            {
                (Message as IPrepare).RePrepare();
            }

            Prepare();
        }

        /// <summary>
        /// 尝试创建并准备Header
        /// </summary>
        private void PrepareHeader()
        {
            lock (this)
            {
                if (_Header == null)
                {
                    // An existing header is reused; otherwise Header.GetObject supplies one.
                    _Header = Header.GetObject();
                }

                // All fields are cleared so that a previous code, signature or compression flag
                // cannot leak into the rebuilt header.
                _Header.MsgCode = null;
                _Header.Developer = null;
                _Header.CompressFlag = null;
                _Header.CheckSum = null;
                _Header.DataLength = null;
                _Header.Signature = null;
            }
        }

        /// <summary>
        /// 实例方法：准备数据
        /// </summary>
        ///
        /// <remarks>
        /// 有时（例如在生产消息数据时），需要先调用此方法生产出GetBytes()方法要求的数据。
        /// </remarks>
        public void Prepare()
        {
            //进入此方法将被防重入，避免因为数据经多次序列化或反序列化，造成数据不一致。
            lock (this)
            {
                // Repeated calls are cheap until something resets IsPrepared.
                if (IsPrepared)
                {
                    return;
                }

                //收到的消息须在释放接收缓冲区之前解码，否则重新准备后消息为空
                var message = Message;
                // The buffers and length are dropped so they are rebuilt from the message below.
                ReceiveMessageDataBuffer = null;
                SendMessageDataBuffer = null;
                PackageLength = 0;

                PrepareHeader();

                if (Message != null)
                {
                    _Header.MsgCode = Message.Code;
                    // A blank developer tag is stored as null rather than as whitespace.
                    if (string.IsNullOrWhiteSpace(Message.TagSnapshot.Developer))
                    {
                        _Header.Developer = null;
                    }
                    else
                    {
                        _Header.Developer = Message.TagSnapshot.Developer;
                    }

                    uint dataLength = 0;
                    // The message's already prepared send buffer is reused instead of being
                    // serialized again.
                    if ((Message as IPrepare).IsPrepared)
                    {
                        SendMessageDataBuffer = (Message as IPrepare).SendDataBuffer;
                        dataLength = (uint)SendMessageDataBuffer.Length;
                    }
                    else
                    {
                        SendMessageDataBuffer = Message.GetBytes();
                        dataLength = (uint)SendMessageDataBuffer.Length;
                    }

                    // The uncompressed length is recorded first; it decides whether compression is
                    // tried.
                    _Header.DataLength = dataLength;

                    // Only bodies over 100 bytes are compressed here, and CompressData is not
                    // forced.
                    if (EnableCompression && _Header.DataLength > DataCompressStartLength)
                    {
                        byte[] cdata = CompressData(SendMessageDataBuffer);
                        // The compressed form is kept only when it is strictly shorter. Example:
                        // 150 bytes that compress to 90 set CompressFlag true and DataLength 90; a
                        // 150-byte result is discarded and CompressFlag stays null.
                        if (_Header.DataLength > cdata.Length)
                        {
                            SendMessageDataBuffer = cdata;
                            _Header.CompressFlag = true;

                            //重新设置数据长度，有可能会导致包头编码长度变短或变长一个字节。包头数据放在数据之前，要保证数据完整性，不能先设置数据长度，后再压缩数据，2015-09-29
                            _Header.DataLength = (uint)SendMessageDataBuffer.Length;
                        }
                    }
                    // Without a message, IsPrepared stays false, so the next GetBytes or GetLength
                    // runs Prepare again.
                    IsPrepared = true;
                }
            }
        }

        /// <summary>
        /// 事件：从字节流中反序列化包体数据
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="index"></param>
        /// <returns>读取的字节长度</returns>
        public int ReadFromBuffer(byte[] buff, int index)
        {
            // Previous state is cleared; setting Message to null disposes any old message.
            SendMessageDataBuffer = null;
            ReceiveMessageDataBuffer = null;
            Message = null;
            PackageLength = 0;

            // Too few bytes returns the negative shortfall. Example: 5 bytes available gives -3.
            if ((buff.Length - index) < 8)
            {
                return (buff.Length - index) - 8; //负值为需要至少接收的字节数  2015-06-11，增加报文长度域和包头消息代码域长度，兼容消息代码和摘要串代码解析。
            }

            int len = index;

            //数据包长度域为必选
            var packageLenField = new UInt32Field();
            // len now points just past the length field.
            len += packageLenField.ReadFromBuffer(buff, len, false);
            PackageLength = packageLenField;
            // A declared length beyond the buffer also returns the negative shortfall. Example:
            // index 0, length 120, 100-byte buffer gives -20.
            if (((index + PackageLength)) > buff.Length)
            {
                return (buff.Length - (index + (int)PackageLength));
            }

            //包头为必选
            var header = new Header();
            int tlen = header.ReadFromBuffer(buff, len, false);
            if (tlen <= 0)
            {
                // A non-positive header result is passed straight back to the caller.
                return tlen;
            }
            else
            {
                len += tlen;
            }

            //以下两个必选域，为了方便消息代码和摘要串代码解析。
            //涉及字段：MsgCode，DataLength
            if (header.DataLength == null || header.MsgCode == null)
            {
                // Without MsgCode or DataLength, the bytes read so far are returned, and _Header
                // is not set.
                return (len - index);
            }

            _Header = header;
            // A zero data length is rejected.
            if (_Header.DataLength <= 0)
            {
                throw new Exception("数据包长度小于零");
            }

            //检测包长
            if (PackageLength != 4 + tlen + _Header.DataLength)
            {
                throw new Exception("数据包格式不正确");
            }

            ReceiveMessageDataBuffer = new byte[_Header.DataLength];
            // The body is copied exactly as received, still compressed if the flag is set; the
            // Message getter decodes it later.
            Buffer.BlockCopy(buff, len, ReceiveMessageDataBuffer, 0, ReceiveMessageDataBuffer.Length);

            //从消息代码：_Header.MsgCode可以生成消息对象，但是应用者也有可能需要此包的消息数据缓冲区
            IsPrepared = true;
            // The received body doubles as the send buffer, so GetBytes can re-emit the package
            // without re-encoding the message.
            SendMessageDataBuffer = ReceiveMessageDataBuffer;
            // On success the return value is the number of bytes consumed from index.
            return (int)PackageLength;
        }

        /// <summary>
        /// 给当前数据包签名
        /// </summary>
        /// <param name="privateKey">私钥</param>
        public void CreateSignature(RSACryptoServiceProvider privateKey)
        {
            if (privateKey == null)
            {
                // A null key leaves the package unsigned without raising an error.
                return;
            }

            if (SendMessageDataBuffer == null)
            {
                Prepare();
            }

            // The hash covers the body as it is sent, which is the compressed form when
            // compression was applied.
            var hashValue = SHA1.Create().ComputeHash(SendMessageDataBuffer);
            // The signature is stored in the header, so the next GetBytes encodes it.
            _Header.Signature = privateKey.SignHash(hashValue, null);
        }

        /// <summary>
        /// 使用公钥验证数据包的签名
        /// </summary>
        /// <param name="publicKey">公钥</param>
        /// <returns></returns>
        public bool VerifySignature(RSACryptoServiceProvider publicKey)
        {
            // A missing key or an empty signature counts as a failed verification.
            if (publicKey == null || _Header.Signature == null || _Header.Signature.Length <= 0)
            {
                return false;
            }

            // The hash is taken over the received body bytes, the same bytes the sender hashed.
            var hashValue = SHA1.Create().ComputeHash(ReceiveMessageDataBuffer);
            return publicKey.VerifyHash(hashValue, null, _Header.Signature);
        }
        #endregion

        /// <summary>
        /// 读取此包的日志友好显示字符串
        /// </summary>
        /// <returns></returns>
        public sealed override string ToString()
        {
            return ToLogString(false);
        }

        /// <summary>
        /// 读取此包的日志友好显示字符串
        /// </summary>
        /// <param name="fullLog"></param>
        /// <returns></returns>
        public string ToLogString(bool fullLog = false)
        {
            if (!string.IsNullOrWhiteSpace(Description))
            {
                // Text kept from XML or JSON deserialization takes priority over a field-by-field
                // dump.
                return Description;
            }

            var sb = new StringBuilder(4096);
            if (_Header != null)
            {
                _Header.ToLogString(sb, null, fullLog);
                sb.Append(Environment.NewLine);
            }

            // Reading Message here can decode a received body, and the message must be a
            // FieldBase.
            if (Message != null)
            {
                ((FieldBase)Message).ToLogString(sb, null, fullLog);
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Xml序列化本对象，并返回XML文本
        /// </summary>
        /// <returns></returns>
        public string SerializeToXML()
        {
            try
            {
                var sb = new StringBuilder();
                // Indented output with an XML declaration; repeated namespace declarations are
                // omitted.
                var xmlWriterSetting = new XmlWriterSettings
                {
                    Indent = true,
                    NewLineOnAttributes = false,
                    ConformanceLevel = ConformanceLevel.Auto,
                    OmitXmlDeclaration = false,
                    NamespaceHandling = NamespaceHandling.OmitDuplicates
                };
                // The same serializer configuration as DeserializeFromXML, so the text
                // round-trips.
                var msgSerializer = new DataContractSerializer(typeof(Package), SerializeHelper.SerializeTypes,
                    Int16.MaxValue, true, false, null);
                using (var writer = XmlWriter.Create(sb, xmlWriterSetting))
                {
                    msgSerializer.WriteObject(writer, this);
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("数据包序列化发生异常，原因：{0}", ex.Message));
                throw ex;
            }
        }

        /// <summary>
        /// Xml序列化本对象，并返回XML文本
        /// </summary>
        /// <returns></returns>
        public byte[] SerializeToCompressedXML(Encoding encode = null)
        {
            encode = encode ?? Encoding.UTF8;
            // force=true always compresses, so DeserializeFromCompressedXML can always decompress
            // the result.
            return CompressData(encode.GetBytes(SerializeToXML()), true);
        }

        /// <summary>
        /// Json序列化本对象，并返回JSON文本
        /// </summary>
        /// <returns></returns>
        public string SerializeToJSON()
        {
            try
            {
                string scene = null;
                if (Message != null)
                {
                    // The scene value comes from a reserved message field, defaulting to the empty
                    // string, and is handed to the JSON serializer.
                    scene = (string)Message.GetValue(ReserveFieldNumbers.Scene, "");
                }
                var jsonSerializer = new JSONSerializer(scene);
                return jsonSerializer.ConvertToJSON(this);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("数据包序列化发生异常，原因：{0}", ex.Message));
                throw ex;
            }
        }

        /// <summary>
        /// Json序列化本对象，并返回JSON文本
        /// </summary>
        /// <returns></returns>
        public byte[] SerializeToCompressedJSON(Encoding encode = null)
        {
            encode = encode ?? Encoding.UTF8;
            return CompressData(encode.GetBytes(SerializeToJSON()), true);
        }

        /// <summary>
        /// 压缩数据
        /// </summary>
        /// <param name="data">要压缩的字节数组</param>
        /// <param name="force">强制压缩</param>
        /// <returns></returns>
        public byte[] CompressData(byte[] data, bool force = false)
        {
            // Unless forced, data of 100 bytes or less is returned unchanged.
            if (force || data.Length > DataCompressStartLength)
            {
                var level = CompressionLevel.Default;

                //小数据，采用最大压缩，主要为了混淆消息数据
                if (data.Length < 1024)
                {
                    level = CompressionLevel.BestCompression;
                }
                //大数据，采用最快压缩
                else if (data.Length > 1024 * 1024)
                {
                    level = CompressionLevel.BestSpeed;
                }

                byte[] newData = null;
                ZLibHelper.Compress(data, 0, data.Length, out newData, level);

                //如果强制返回压缩后的数据，或压缩后数据长度更短，则返回压缩后的字节数组
                if (force || data.Length > newData.Length)
                {
                    return newData;
                }
            }

            return data;
        }

        /// <summary>
        /// 实现IDisposable接口的释放方法
        /// </summary>
        public void Dispose()
        {
            // Going through the property setters disposes the current header and message.
            Header = null;
            Message = null;
            ReceiveMessageDataBuffer = null;
            SendMessageDataBuffer = null;
        }
    }
}
