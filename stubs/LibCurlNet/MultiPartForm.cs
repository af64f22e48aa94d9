// Stand-in for SeasideResearch.LibCurlNet.MultiPartForm (not available): collects the form
// sections and builds them with the system libcurl's mime API when handed to an Easy handle.
using System;
using System.Collections.Generic;

namespace SeasideResearch.LibCurlNet
{
    public class MultiPartForm
    {
        private class Section
        {
            public string Name;
            public string File;
            public string ContentType;
        }

        private readonly List<Section> sections = new List<Section>();
        private IntPtr mime = IntPtr.Zero;

        /// <summary>
        /// Takes option/value pairs closed by CURLFORM_END, as curl_formadd does.
        /// </summary>
        public int AddSection(params object[] args)
        {
            Section section = new Section();
            for (int i = 0; i + 1 < args.Length && (CURLformoption)args[i] != CURLformoption.CURLFORM_END; i += 2)
            {
                switch ((CURLformoption)args[i])
                {
                    case CURLformoption.CURLFORM_COPYNAME:
                        section.Name = (string)args[i + 1];
                        break;
                    case CURLformoption.CURLFORM_FILE:
                        section.File = (string)args[i + 1];
                        break;
                    case CURLformoption.CURLFORM_CONTENTTYPE:
                        section.ContentType = (string)args[i + 1];
                        break;
                }
            }
            sections.Add(section);
            // Always returns 0 in this stub, and options other than name, file and content type
            // are skipped; libcurl's curl_formadd instead returns an error code for an option it
            // does not know.
            return 0;
        }

        internal IntPtr Build(IntPtr easy)
        {
            Free();
            mime = Native.curl_mime_init(easy);
            foreach (Section section in sections)
            {
                IntPtr part = Native.curl_mime_addpart(mime);
                if (section.Name != null) Native.curl_mime_name(part, section.Name);
                if (section.File != null) Native.curl_mime_filedata(part, section.File);
                if (section.ContentType != null) Native.curl_mime_type(part, section.ContentType);
            }
            return mime;
        }

        public void Free()
        {
            if (mime != IntPtr.Zero)
            {
                Native.curl_mime_free(mime);
                mime = IntPtr.Zero;
            }
        }
    }
}
