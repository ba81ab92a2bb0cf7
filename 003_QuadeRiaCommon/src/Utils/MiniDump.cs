using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace QuadeRia.Common.Utils
{
    /// <summary> 迷你转储文件
    /// miniDump.cs
    /// 引用方法 为需要生成dump的地方 加入下面代码即可
    /// MiniDump.Dump("*.mdmp") 
    /// 或者 MiniDump.Dump("*.dmp")
    /// </summary>
    public class MiniDump
    {
        #region 标记了MiniDumpWriteDump的参数
        /// <summary>
        /// MiniDumpWriteDump type, controls the information included in the dump.
        /// </summary>
        internal enum MINIDUMP_TYPE
        {
            /// <summary>
            /// MiniDumpNormal. Just the basic.
            /// </summary>
            MiniDumpNormal = 0x00000000,
            /// <summary>
            /// MiniDumpWithDataSegs.
            /// </summary>
            MiniDumpWithDataSegs = 0x00000001,
            /// <summary>
            /// MiniDumpWithFullMemory.
            /// </summary>
            MiniDumpWithFullMemory = 0x00000002,
            /// <summary>
            /// MiniDumpWithHandleData.
            /// </summary>
            MiniDumpWithHandleData = 0x00000004,
            /// <summary>
            /// MiniDumpFilterMemory.
            /// </summary>
            MiniDumpFilterMemory = 0x00000008,
            /// <summary>
            /// MiniDumpScanMemory.
            /// </summary>
            MiniDumpScanMemory = 0x00000010,
            /// <summary>
            /// MiniDumpWithUnloadedModules
            /// </summary>
            MiniDumpWithUnloadedModules = 0x00000020,
            /// <summary>
            /// MiniDumpWithIndirectlyReferencedMemory
            /// </summary>
            MiniDumpWithIndirectlyReferencedMemory = 0x00000040,
            /// <summary>
            /// MiniDumpFilterModulePaths
            /// </summary>
            MiniDumpFilterModulePaths = 0x00000080,
            /// <summary>
            /// MiniDumpWithProcessThreadData
            /// </summary>
            MiniDumpWithProcessThreadData = 0x00000100,
            /// <summary>
            /// MiniDumpWithPrivateReadWriteMemory
            /// </summary>
            MiniDumpWithPrivateReadWriteMemory = 0x00000200,
            /// <summary>
            /// MiniDumpWithoutOptionalData
            /// </summary>
            MiniDumpWithoutOptionalData = 0x00000400,
            /// <summary>
            /// MiniDumpWithFullMemoryInfo
            /// </summary>
            MiniDumpWithFullMemoryInfo = 0x00000800,
            /// <summary>
            /// MiniDumpWithThreadInfo
            /// </summary>
            MiniDumpWithThreadInfo = 0x00001000,
            /// <summary>
            /// MiniDumpWithCodeSegs
            /// </summary>
            MiniDumpWithCodeSegs = 0x00002000,
        }
        #endregion

        #region DLL Imports
        /// <summary>
        /// DLL MiniDumpWriteDump, used for writing a dump
        /// </summary>
        /// <param name="hProcess">IntPtr, HANDLE to process</param>
        /// <param name="ProcessId">Int32, process id</param>
        /// <param name="hFile">IntPtr, HANDLE to file</param>
        /// <param name="DumpType">MINIDUMP_TYPE, type of minidump to create</param>
        /// <param name="ExceptionParam">IntPtr, MINIDUMP_EXCEPTION_INFORMATION* ExceptionParam</param>
        /// <param name="UserStreamParam">IntPtr, MINIDUMP_USER_STREAM_INFORMATION* UserStreamParam</param>
        /// <param name="CallackParam">MINIDUMP_CALLBACK_INFORMATION* CallbackParam</param>
        /// <returns>Boolean, the result</returns>
        [DllImport("dbghelp.dll")]
        static extern bool MiniDumpWriteDump(IntPtr hProcess,            //哪个进程要被dump
                                            Int32 ProcessId,            //进程的Id值
                                            IntPtr hFile,                //dump文件的文件Handle
                                            MINIDUMP_TYPE DumpType,     //dump文件的格式
                                            IntPtr ExceptionParam,        //dump时间发生时，用户出错的文件信息
                                            IntPtr UserStreamParam,        //user stream parameter存入指定的用户提供的User Stream
                                            IntPtr CallackParam            //返回时回调，为空值指针
                                            );
        #endregion

        #region Method To Call For Dump Writing
        /// <summary>
        /// Write a dump file for the current process
        /// </summary>
        /// <param name="filePath"></param>
        public static void Dump(string filePath)
        {
            // Resolving the full path first lets relative paths work; they are taken relative to
            // the process's current directory.
            string _dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            // File.Open does not create missing folders, so the directory must exist before the
            // file is opened.
            if (!Directory.Exists(_dir))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(_dir);
            }
            // FileMode.Create replaces any existing dump at the same path.
            FileStream _fs = File.Open(filePath, FileMode.Create); ;
            try
            {
                // The dump is always of the calling process, taken at the moment of the call.
                Process _pro = Process.GetCurrentProcess();
                // The raw handle stays valid only while _fs is open, so the native call must
                // complete before the finally block closes it. The dump type adds memory
                // referenced from the thread stacks to the basic dump; the three zero pointers
                // pass no exception record, user streams or callback.
                bool _ret = MiniDumpWriteDump(_pro.Handle, _pro.Id, _fs.SafeFileHandle.DangerousGetHandle(), 
                                                MINIDUMP_TYPE.MiniDumpWithIndirectlyReferencedMemory, 
                                                IntPtr.Zero, 
                                                IntPtr.Zero, 
                                                IntPtr.Zero);            //写入dump
            }
            finally
            {
                // Closing in finally releases the file even if the native call throws, for example
                // when dbghelp.dll cannot be loaded.
                _fs.Close();
            }
        }
        #endregion

    }
}
