/*
 * Downloads a whole file over HTTP into memory, returning either a byte array with progress added
 * to the UpgradeFileItem or a rewound MemoryStream. Each call builds its own request, so calls
 * share nothing but the credential. The response is awaited for at most Config.ConnectTimeOutMS;
 * otherwise the request is aborted and a plain Exception is thrown.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;

namespace UpgradeUtilities
{
    public class HttpFileDownloader : IFileDownload
    {
        private const int BUFFERSIZE = 2048;

        private NetworkCredential credential;

        /// <summary>
        /// With a null credential, no credentials are set on the requests.
        /// </summary>
        public HttpFileDownloader(NetworkCredential credential)
        {
            this.credential = credential;
        }

        public byte[] Download(UpgradeFileItem fileItem, string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (credential != null)
            {
                request.Credentials = credential;
            }
            request.Timeout = Config.ConnectTimeOutMS;
            IAsyncResult r = request.BeginGetResponse(null, null);

            // Blocks until the response arrives or the timeout passes, and IsCompleted then tells
            // whether it arrived in time.
            r.AsyncWaitHandle.WaitOne(Config.ConnectTimeOutMS);
            {
                if (r.IsCompleted)
                {
                    WebResponse response = request.EndGetResponse(r);

                    byte[] bytes = new byte[BUFFERSIZE];
                    using (var resStream = response.GetResponseStream())
                    {
                        int readSize = resStream.Read(bytes, 0, BUFFERSIZE);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            while (readSize > 0)
                            {
                                // Adds each chunk's length before writing it, so when the loop
                                // ends ReceivedSize has grown by the body's byte count; an empty
                                // body adds nothing.
                                fileItem.ReceivedSize += readSize;
                                ms.Write(bytes, 0, readSize);
                                readSize = resStream.Read(bytes, 0, BUFFERSIZE);
                            }

                            return ms.ToArray();
                        }

                    }

                }
                else
                {
                    request.Abort();
                    throw new Exception("连接超时");
                }
            }

        }

        /// <summary>
        /// The MemoryStream is returned rather than disposed, and it is rewound so the caller
        /// starts reading at byte 0.
        /// </summary>
        public Stream Download(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (credential != null)
            {
                request.Credentials = credential;
            }
            request.Timeout = Config.ConnectTimeOutMS;
            IAsyncResult r = request.BeginGetResponse(null, null);

            r.AsyncWaitHandle.WaitOne(Config.ConnectTimeOutMS);
            {
                if (r.IsCompleted)
                {
                    WebResponse response = request.EndGetResponse(r);

                    byte[] bytes = new byte[BUFFERSIZE];
                    using (var resStream = response.GetResponseStream())
                    {
                        {
                            MemoryStream ms = new MemoryStream();
                            {
                                int readSize = resStream.Read(bytes, 0, BUFFERSIZE);
                                while (readSize > 0)
                                {                                 
                                    ms.Write(bytes, 0, readSize);
                                    readSize = resStream.Read(bytes, 0, BUFFERSIZE);
                                }

                               ms.Position = 0;
                               return ms;
                            }
                           

                        }

                    }

                }
                else
                {
                    request.Abort();
                    throw new Exception("连接超时");
                }
            }
        }     
    }
}
