// Stand-in for the SeasideResearch.LibCurlNet binding (not available): only the members the
// updater calls, handing every call to the system libcurl (Debian package libcurl4).
using System;
using System.Runtime.InteropServices;

namespace SeasideResearch.LibCurlNet
{
    /// <summary>
    /// Option numbers are libcurl's own, so they pass to curl_easy_setopt unchanged.
    /// </summary>
    public enum CURLoption
    {
        CURLOPT_WRITEDATA = 10001,
        CURLOPT_URL = 10002,
        CURLOPT_USERPWD = 10005,
        CURLOPT_READDATA = 10009,
        CURLOPT_WRITEFUNCTION = 20011,
        CURLOPT_READFUNCTION = 20012,
        CURLOPT_HTTPPOST = 10024,
        CURLOPT_VERBOSE = 41,
        CURLOPT_NOPROGRESS = 43,
        CURLOPT_FAILONERROR = 45,
        CURLOPT_UPLOAD = 46,
        CURLOPT_FTPLISTONLY = 48,
        CURLOPT_FOLLOWLOCATION = 52,
        CURLOPT_PROGRESSFUNCTION = 20056,
        CURLOPT_SSL_VERIFYPEER = 64,
        CURLOPT_SSL_VERIFYHOST = 81,
        CURLOPT_DEBUGFUNCTION = 20094,
        CURLOPT_INFILESIZE_LARGE = 30115,
        CURLOPT_FTP_SSL = 119,
    }

    /// <summary>
    /// Only CURLE_OK is named here. Any other libcurl result comes back as an unnamed value of this
    /// enum, so it still compares unequal to CURLE_OK, but its ToString gives just the number.
    /// </summary>
    public enum CURLcode
    {
        CURLE_OK = 0,
    }

    public enum CURLINFOTYPE
    {
        CURLINFO_TEXT = 0,
        CURLINFO_HEADER_IN = 1,
        CURLINFO_HEADER_OUT = 2,
        CURLINFO_DATA_IN = 3,
        CURLINFO_DATA_OUT = 4,
        CURLINFO_SSL_DATA_IN = 5,
        CURLINFO_SSL_DATA_OUT = 6,
    }

    public enum CURLinitFlag
    {
        CURL_GLOBAL_ALL = 3,
    }

    public enum CURLftpSSL
    {
        CURLFTPSSL_TRY = 1,
    }

    public enum CURLformoption
    {
        CURLFORM_COPYNAME = 1,
        CURLFORM_FILE = 10,
        CURLFORM_CONTENTTYPE = 14,
        CURLFORM_END = 17,
    }

    public static class Curl
    {
        public static CURLcode GlobalInit(int flags)
        {
            return (CURLcode)Native.curl_global_init(flags);
        }

        public static void GlobalCleanup()
        {
            Native.curl_global_cleanup();
        }
    }

    internal static class Native
    {
        private const string Lib = "libcurl.so.4";

        // CURLOPT_MIMEPOST: the multipart form is handed over through libcurl's mime API.
        internal const int CURLOPT_MIMEPOST = 10269;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate IntPtr DataCallback(IntPtr buffer, IntPtr size, IntPtr nmemb, IntPtr userdata);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int ProgressCallback(IntPtr clientp, double dltotal, double dlnow, double ultotal, double ulnow);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int DebugCallback(IntPtr handle, int type, IntPtr data, IntPtr size, IntPtr userptr);

        [DllImport(Lib)] internal static extern int curl_global_init(long flags);
        [DllImport(Lib)] internal static extern void curl_global_cleanup();
        [DllImport(Lib)] internal static extern IntPtr curl_easy_init();
        [DllImport(Lib)] internal static extern void curl_easy_cleanup(IntPtr handle);
        [DllImport(Lib)] internal static extern int curl_easy_perform(IntPtr handle);
        [DllImport(Lib, EntryPoint = "curl_easy_setopt")] internal static extern int curl_easy_setopt_long(IntPtr handle, int option, long value);
        [DllImport(Lib, EntryPoint = "curl_easy_setopt")] internal static extern int curl_easy_setopt_ptr(IntPtr handle, int option, IntPtr value);
        [DllImport(Lib)] internal static extern IntPtr curl_mime_init(IntPtr handle);
        [DllImport(Lib)] internal static extern void curl_mime_free(IntPtr mime);
        [DllImport(Lib)] internal static extern IntPtr curl_mime_addpart(IntPtr mime);
        [DllImport(Lib)] internal static extern int curl_mime_name(IntPtr part, string name);
        [DllImport(Lib)] internal static extern int curl_mime_filedata(IntPtr part, string filename);
        [DllImport(Lib)] internal static extern int curl_mime_type(IntPtr part, string mimetype);
    }
}
