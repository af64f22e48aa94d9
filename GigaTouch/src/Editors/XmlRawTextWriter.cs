/*
 * An XmlTextWriter whose WriteString emits text through WriteRaw, so characters such as < and &
 * reach the output without being escaped.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

namespace GigaTouch.Editors
{
    internal class XmlRawTextWriter : XmlTextWriter
    {
        public XmlRawTextWriter(Stream w, Encoding encoding) : base(w, encoding){}
        public XmlRawTextWriter(String filename, Encoding encoding) : base(filename, encoding){}

        public override void WriteString(string text)
        {
            base.WriteRaw(text); 
        }
    }
}
