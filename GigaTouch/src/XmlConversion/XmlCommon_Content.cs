/*
 * Describes one named entry of a content structure, either a file or a folder, serialized as an
 * element with Name and Type attributes. The type is kept as an enum and reaches the serializer
 * through TypeString, which reads and writes the words File and Folder.
 */
using System.Xml.Serialization;
using System;

namespace GigaTouch.XmlConversion
{
    [Serializable]
    public class XmlCommon_Content
    {
        private string name = "";

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private GigaTouchGlobal.Structure_ContentType type;
        [XmlAttribute("Type")]
        public string TypeString
        {
            get
            {
                // Every type other than File is written as "Folder".
                if (type == GigaTouchGlobal.Structure_ContentType.File)
                {
                    return "File";
                }
                else
                {
                    return "Folder";
                }
            }
            set
            {
                // Only the exact, case-sensitive text "File" gives File; every other value, "file"
                // included, gives Folder.
                if (value == "File")
                {
                    type = GigaTouchGlobal.Structure_ContentType.File;
                }
                else
                {
                    type = GigaTouchGlobal.Structure_ContentType.Folder;
                }
            }
        }
        [XmlIgnore]
        public GigaTouchGlobal.Structure_ContentType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Defaults to an empty name of type File, the same state a null copy source gives.
        /// </summary>
        public XmlCommon_Content()
        {
            Init_XmlCommon_Content("", GigaTouchGlobal.Structure_ContentType.File);
        }

        public XmlCommon_Content(string pName, GigaTouchGlobal.Structure_ContentType pType)
        {
            Init_XmlCommon_Content(pName, pType);
        }

        public void Init_XmlCommon_Content(string pName, GigaTouchGlobal.Structure_ContentType pType)
        {
            name = pName;
            type = pType;
        }

        // Copy constructor
        public XmlCommon_Content(XmlCommon_Content pCopy)
        {
            if (pCopy != null)
            {
                name = pCopy.Name;
                type = pCopy.Type;
            }
            else
            {
                Init_XmlCommon_Content("", GigaTouchGlobal.Structure_ContentType.File);
            }

        }

        public override string ToString()
        {
            string stringToReturn = "";

            // Gives the enum name in brackets followed by the name, for example "[Folder] Images".
            stringToReturn += "[" + type.ToString() + "] " + name;

            return stringToReturn;
        }
    }
}
