/*
 * Holds one e-mail contact, made of an Id, name, surname, address and group id, all written as XML
 * attributes. The two constructors and the copy constructor all go through one private
 * initializer. No arguments, or a null copy source, give Id -1 and empty strings. The sender and
 * recipient classes add no members and differ only in type.
 */
using System;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    [Serializable]
    public class XmlSMTPSettings_Address
    {
        private int id = -1;

        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name = "";

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string surname = "";

        [XmlAttribute("Surname")]
        public string Surname
        {
            get { return surname; }
            set { surname = value; }
        }

        private string email = "";

        [XmlAttribute("EMail")]
        public string EMail
        {
            get { return email; }
            set { email = value; }
        }

        private string groupId = "";

        [XmlAttribute("GroupId")]
        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        public XmlSMTPSettings_Address()
        {
            Init_XmlSMTPSettings_Address(-1, "", "", "", "");
        }

        public XmlSMTPSettings_Address(int pId, string pName, string pSurname, string pEMail, string pGroupId)
        {
            Init_XmlSMTPSettings_Address(pId, pName, pSurname, pEMail, pGroupId);
        }

        private void Init_XmlSMTPSettings_Address(int pId, string pName, string pSurname, string pEMail, string pGroupId)
        {
            id = pId;
            name = pName;
            surname = pSurname;
            email = pEMail;
            groupId = pGroupId;
        }

        // Copy constructor
        public XmlSMTPSettings_Address(XmlSMTPSettings_Address pCopy)
        {
            if (pCopy != null)
            {
                Init_XmlSMTPSettings_Address(pCopy.Id, pCopy.Name, pCopy.Surname, pCopy.EMail, pCopy.GroupId);
            }
            else
            {
                Init_XmlSMTPSettings_Address(-1, "", "", "", "");
            }
        }

        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            // Starts with a line break, so addresses printed one after another each get their own
            // line; after the indent, the fields are tab-separated.
            return Environment.NewLine + StringManager.AddTab(tabLevel) + "Address: Id=" + id.ToString() + "\t Name=" + name + "\t Surname=" + surname + "\t eMail=" + email + "\t GroupId=" + groupId;
        }
    }

    /// <summary>
    /// Constructors are not inherited, so this class and the recipient class can only be built with
    /// the parameterless constructor and then filled in through the properties.
    /// </summary>
    [Serializable]
    public class XmlSMTPSettings_SenderAddress : XmlSMTPSettings_Address
    {
        public XmlSMTPSettings_SenderAddress(): base()
        {
        }
    }

    [Serializable]
    public class XmlSMTPSettings_RecipientAddress : XmlSMTPSettings_Address
    {
        public XmlSMTPSettings_RecipientAddress(): base()
        {
        }
    }
}
