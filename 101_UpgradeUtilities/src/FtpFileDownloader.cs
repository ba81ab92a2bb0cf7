/*
 * Downloads a whole file over FTP into memory. One overload returns a rewound MemoryStream; the
 * other returns a byte array and reports received bytes through the UpgradeFileItem. Both
 * overloads share one request field guarded by a lock, so calls on one instance run one at a time.
 * The response is awaited for Config.ConnectTimeOutMS, and if it has not arrived by then the
 * request is aborted and a plain Exception is thrown.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;

namespace UpgradeUtilities
{
    public class FtpFileDownloader : IFileDownload
    {
        private FtpWebRequest ftpWebRequest;

        private int _bufferSize;
        
        /// <summary>
        /// This credential is used when the constructor gets none: the anonymous user with an empty
        /// password.
        /// </summary>
        private NetworkCredential _credetial = new NetworkCredential("anonymous", "");

        private object _lockObj = new object();

        /// <summary>
        /// bufferSize is the largest chunk read at a time; with 0, the first read returns 0 and the
        /// result is empty.
        /// </summary>
        public FtpFileDownloader(NetworkCredential credetial = null, int bufferSize = 2048)
        {
            if (credetial != null)
            {
                _credetial = credetial;
            }

            _bufferSize = bufferSize;
        }

        public Stream Download(string url)
        {
            lock (_lockObj)
            {
                ftpWebRequest = (FtpWebRequest)WebRequest.Create(url);
                ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpWebRequest.UseBinary = true;
                // A limit of one connection in group "g1", together with KeepAlive, lets
                // consecutive downloads reuse the same FTP session.
                ftpWebRequest.ServicePoint.ConnectionLimit = 1;
                ftpWebRequest.ConnectionGroupName = "g1";
                ftpWebRequest.KeepAlive = true;
                ftpWebRequest.Timeout = Config.ConnectTimeOutMS;
                ftpWebRequest.Credentials = _credetial;
                IAsyncResult r = ftpWebRequest.BeginGetResponse(null, null);
                // WaitOne returns once the response arrives or the timeout passes, and IsCompleted
                // below tells which of the two happened.
                r.AsyncWaitHandle.WaitOne(Config.ConnectTimeOutMS);

                {
                    if (r.IsCompleted)
                    {
                        var response = (FtpWebResponse)ftpWebRequest.EndGetResponse(r);
                        Stream inputStream = response.GetResponseStream();
                        byte[] bytebuffer = new byte[_bufferSize];
                        // Reads until Read returns 0 at the end of the stream; any chunk can be
                        // shorter than the buffer.
                        int readSize = inputStream.Read(bytebuffer, 0, _bufferSize);
                        MemoryStream ms = new MemoryStream();
                        while (readSize > 0)
                        {
                            ms.Write(bytebuffer, 0, readSize);
                            readSize = inputStream.Read(bytebuffer, 0, _bufferSize);
                        }

                        inputStream.Close();
                        response.Close();

                        // Rewinds the stream so the caller reads from the start.
                        ms.Position = 0;
                        return ms;
                    }
                    else
                    {
                        ftpWebRequest.Abort();
                        throw new Exception("连接超时");
                    }
                }
            }
        }

        public byte[] Download(UpgradeFileItem upgradeItem, string url)
        {
            lock (_lockObj)
            {
                ftpWebRequest = (FtpWebRequest)WebRequest.Create(url);
                ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpWebRequest.UseBinary = true;
                ftpWebRequest.ServicePoint.ConnectionLimit = 1;
                ftpWebRequest.ConnectionGroupName = "g1";
                ftpWebRequest.KeepAlive = true;
                ftpWebRequest.Credentials = _credetial;
                IAsyncResult r = ftpWebRequest.BeginGetResponse(null, null);
                r.AsyncWaitHandle.WaitOne(Config.ConnectTimeOutMS);

                {
                    if (r.IsCompleted)
                    {
                        var response = (FtpWebResponse)ftpWebRequest.EndGetResponse(r);
                        Stream inputStream = response.GetResponseStream();
                        long contentLength = response.ContentLength;

                        byte[] bytebuffer = new byte[_bufferSize];
                        MemoryStream ms = new MemoryStream();
                        int readSize = inputStream.Read(bytebuffer, 0, _bufferSize);
                        // ReceivedSize grows by each chunk as it arrives, so it tracks the bytes
                        // read so far, starting from whatever value the item already had.
                        upgradeItem.ReceivedSize += readSize;
                        while (readSize > 0)
                        {
                            ms.Write(bytebuffer, 0, readSize);
                            readSize = inputStream.Read(bytebuffer, 0, _bufferSize);
                            upgradeItem.ReceivedSize += readSize;
                        }

                        inputStream.Close();
                        response.Close();

                        return ms.ToArray();
                    }
                    else
                    {
                        ftpWebRequest.Abort();
                        throw new Exception("连接超时");
                    }
                }
            }
        }
    }
}
