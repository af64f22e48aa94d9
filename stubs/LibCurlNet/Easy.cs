// Stand-in for SeasideResearch.LibCurlNet.Easy (not available): one libcurl easy handle of the
// system libcurl. The managed callbacks get their data objects from this class; libcurl only
// sees the native thunks.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SeasideResearch.LibCurlNet
{
    public class Easy
    {
        public delegate int WriteFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate int ReadFunction(byte[] buf, int size, int nmemb, object extraData);
        public delegate int ProgressFunction(object extraData, double dlTotal, double dlNow, double ulTotal, double ulNow);
        public delegate void DebugFunction(CURLINFOTYPE infoType, string msg, object extraData);

        private IntPtr handle;
        private WriteFunction writeFunction;
        private ReadFunction readFunction;
        private ProgressFunction progressFunction;
        private DebugFunction debugFunction;
        private object writeData;
        private object readData;
        // The thunks stay referenced here for as long as libcurl may call them.
        private readonly Native.DataCallback writeThunk;
        private readonly Native.DataCallback readThunk;
        private readonly Native.ProgressCallback progressThunk;
        private readonly Native.DebugCallback debugThunk;

        public Easy()
        {
            handle = Native.curl_easy_init();
            writeThunk = OnWrite;
            readThunk = OnRead;
            progressThunk = OnProgress;
            debugThunk = OnDebug;
        }

        public CURLcode SetOpt(CURLoption option, object parameter)
        {
            int opt = (int)option;
            if (parameter is WriteFunction)
            {
                writeFunction = (WriteFunction)parameter;
                return (CURLcode)Native.curl_easy_setopt_ptr(handle, opt, Marshal.GetFunctionPointerForDelegate(writeThunk));
            }
            if (parameter is ReadFunction)
            {
                readFunction = (ReadFunction)parameter;
                return (CURLcode)Native.curl_easy_setopt_ptr(handle, opt, Marshal.GetFunctionPointerForDelegate(readThunk));
            }
            if (parameter is ProgressFunction)
            {
                progressFunction = (ProgressFunction)parameter;
                return (CURLcode)Native.curl_easy_setopt_ptr(handle, opt, Marshal.GetFunctionPointerForDelegate(progressThunk));
            }
            if (parameter is DebugFunction)
            {
                debugFunction = (DebugFunction)parameter;
                return (CURLcode)Native.curl_easy_setopt_ptr(handle, opt, Marshal.GetFunctionPointerForDelegate(debugThunk));
            }
            if (option == CURLoption.CURLOPT_WRITEDATA)
            {
                writeData = parameter;
                return CURLcode.CURLE_OK;
            }
            if (option == CURLoption.CURLOPT_READDATA)
            {
                readData = parameter;
                return CURLcode.CURLE_OK;
            }
            if (parameter is MultiPartForm)
            {
                // The old form post is given to libcurl as the mime post that replaced it.
                return (CURLcode)Native.curl_easy_setopt_ptr(handle, Native.CURLOPT_MIMEPOST, ((MultiPartForm)parameter).Build(handle));
            }
            if (parameter is string)
            {
                // libcurl copies string options, so the buffer is freed at once.
                IntPtr s = Marshal.StringToHGlobalAnsi((string)parameter);
                try
                {
                    return (CURLcode)Native.curl_easy_setopt_ptr(handle, opt, s);
                }
                finally
                {
                    Marshal.FreeHGlobal(s);
                }
            }
            if (parameter is bool)
            {
                return (CURLcode)Native.curl_easy_setopt_long(handle, opt, ((bool)parameter) ? 1 : 0);
            }
            return (CURLcode)Native.curl_easy_setopt_long(handle, opt, Convert.ToInt64(parameter));
        }

        public CURLcode Perform()
        {
            return (CURLcode)Native.curl_easy_perform(handle);
        }

        public void Cleanup()
        {
            if (handle != IntPtr.Zero)
            {
                Native.curl_easy_cleanup(handle);
                handle = IntPtr.Zero;
            }
        }

        private IntPtr OnWrite(IntPtr buffer, IntPtr size, IntPtr nmemb, IntPtr userdata)
        {
            int count = (int)size * (int)nmemb;
            byte[] buf = new byte[count];
            Marshal.Copy(buffer, buf, 0, count);
            return (IntPtr)writeFunction(buf, (int)size, (int)nmemb, writeData);
        }

        private IntPtr OnRead(IntPtr buffer, IntPtr size, IntPtr nmemb, IntPtr userdata)
        {
            byte[] buf = new byte[(int)size * (int)nmemb];
            int read = readFunction(buf, (int)size, (int)nmemb, readData);
            if (read > 0)
            {
                Marshal.Copy(buf, 0, buffer, read);
            }
            return (IntPtr)read;
        }

        /// <summary>
        /// The progress callback always gets null as extraData, because this stub has no option
        /// that sets progress data. LibCurlNet instead passes the object set with
        /// CURLOPT_PROGRESSDATA.
        /// </summary>
        private int OnProgress(IntPtr clientp, double dltotal, double dlnow, double ultotal, double ulnow)
        {
            return progressFunction(null, dltotal, dlnow, ultotal, ulnow);
        }

        /// <summary>
        /// The debug callback likewise always gets null as extraData, unlike LibCurlNet, where it
        /// is the object set with CURLOPT_DEBUGDATA. The bytes are read as ASCII.
        /// </summary>
        private int OnDebug(IntPtr curl, int type, IntPtr data, IntPtr size, IntPtr userptr)
        {
            byte[] buf = new byte[(int)size];
            Marshal.Copy(data, buf, 0, buf.Length);
            debugFunction((CURLINFOTYPE)type, Encoding.ASCII.GetString(buf), null);
            return 0;
        }
    }
}
