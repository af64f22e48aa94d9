/*
 * Defines the objects that XmlSerializer maps to and from an e-mail address book document whose
 * root element is XmlEMailAddressBook. The root holds one SenderAddresses and one
 * RecipientAddresses element. Each of these wraps a list whose entries appear as repeated Sender
 * or Recipient elements, and every entry stores Id, Name, Surname, EMail and GroupId as
 * attributes. Each class has the public parameterless constructor the serializer needs, and every
 * container constructor replaces a null list or null child with an empty one. Copy constructors of
 * the containers share the source's lists and children instead of duplicating them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    // Used to store an address book contact
    public class XmlEMailAddressBook_Address
    {
        #region Get/Set
        //int Id
        int id = -1;
        /// <summary>
        /// Id is -1 whenever no id was supplied, from the field initializer and from the
        /// parameterless and null-copy constructors, and an Id attribute missing from the XML
        /// leaves it at -1.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        //string Name
        string name = "";
        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        //string Surname
        string surname = "";
        [XmlAttribute("Surname")]
        public string Surname
        {
            get
            {
                return surname;
            }
            set
            {
                surname = value;
            }
        }
        //string EMail
        string email = "";
        [XmlAttribute("EMail")]
        public string EMail
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        //string groupId
        string groupId = "";
        [XmlAttribute("GroupId")]
        public string GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }
        #endregion

        #region Constructors
        public XmlEMailAddressBook_Address()
        {
            Init_XmlEmailAddressBook_Address(-1, "", "", "", "");
        }

        public XmlEMailAddressBook_Address(int pId, string pName, string pSurname, string pEMail, string pGroupId)
        {
            Init_XmlEmailAddressBook_Address(pId, pName, pSurname, pEMail, pGroupId);
        }

        /// <summary>
        /// Every constructor goes through this method. A new field must be assigned here and added
        /// to each call, including the copy constructor's, or default instances and copies will
        /// drop it.
        /// </summary>
        private void Init_XmlEmailAddressBook_Address(int pId, string pName, string pSurname, string pEMail, string pGroupId)
        {// init 
            id = pId;
            name = pName;
            surname = pSurname;
            email = pEMail;
            groupId = pGroupId;
        }
        /// <summary>
        /// Strings are immutable, so the copy does not change when pCopy does. A null source gives
        /// the same -1 and empty-string values as the parameterless constructor. Passing a Sender
        /// or Recipient instance still builds a plain base instance.
        /// </summary>
        public XmlEMailAddressBook_Address(XmlEMailAddressBook_Address pCopy)
        {// copy constructor
            if (pCopy == null)
            {
                Init_XmlEmailAddressBook_Address(-1, "", "", "", "");
            }
            else
            {
                Init_XmlEmailAddressBook_Address(pCopy.Id, pCopy.Name, pCopy.Surname, pCopy.EMail, pCopy.GroupId);
            }
        }
        #endregion

        #region String conversion
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// The line begins with a new line, then whatever StringManager.AddTab returns for
        /// tabLevel, then fields separated by tab characters. For Id 3 with empty strings at level
        /// 0 the text after the prefix is "Address: Id=3\t Name=\t Surname=\t eMail=\t GroupId=".
        /// </summary>
        public string ToString(int tabLevel)
        {
            return System.Environment.NewLine + StringManager.AddTab(tabLevel) + "Address: Id=" + id +
                "\t Name=" + name + "\t Surname=" + surname + "\t eMail=" + email + "\t GroupId=" + groupId;
        }
        #endregion
    }

    /// <summary>
    /// The two subclasses add no members and offer only the parameterless constructor. They give
    /// the sender and recipient lists distinct element types, while the element names in the XML
    /// come from the XmlElement attributes on those lists.
    /// </summary>
    public class XmlEMailAddressBook_SenderAddress : XmlEMailAddressBook_Address
    {
        public XmlEMailAddressBook_SenderAddress() : base()
        { }
    }
    public class XmlEMailAddressBook_RecipientAddress : XmlEMailAddressBook_Address
    {
        public XmlEMailAddressBook_RecipientAddress() : base()
        { }
    }

    public class XmlEMailAddressBook_SenderAddresses
    {//Used to store sender addresses

        private List<XmlEMailAddressBook_SenderAddress> addresses;
        /// <summary>
        /// XmlElement on a list writes each entry as a Sender element directly under
        /// SenderAddresses, with no extra wrapper element around the list.
        /// </summary>
        [XmlElement("Sender")]
        public List<XmlEMailAddressBook_SenderAddress> Addresses
        {
            get
            {
                return addresses;
            }
            set
            {
                addresses = value;
            }
        }

        public XmlEMailAddressBook_SenderAddresses()
        {// constructor for no parameters case
            Init_XmlEmailAddressBook_SenderAddresses(null);
        }

        public XmlEMailAddressBook_SenderAddresses(List<XmlEMailAddressBook_SenderAddress> pAddresses)
        {// constructor for parameter addresses case
            Init_XmlEmailAddressBook_SenderAddresses(pAddresses);
        }

        /// <summary>
        /// A null list becomes a new empty one, so Addresses is non-null after any constructor. A
        /// non-null list is stored by reference, so later changes through either reference are seen
        /// by both holders.
        /// </summary>
        private void Init_XmlEmailAddressBook_SenderAddresses(List<XmlEMailAddressBook_SenderAddress> pAddresses)
        {// init 
            if (pAddresses == null)
            {
                addresses = new List<XmlEMailAddressBook_SenderAddress>();
            }
            else
            {
                addresses = pAddresses;
            }
        }

        /// <summary>
        /// The copy takes pCopy.Addresses by reference, so copy and source share one list and the
        /// same address objects. Adding or editing an entry through one shows in the other.
        /// </summary>
        public XmlEMailAddressBook_SenderAddresses(XmlEMailAddressBook_SenderAddresses pCopy)
        {// copy constructor
            if (pCopy == null)
            {
                Init_XmlEmailAddressBook_SenderAddresses(null);
            }
            else
            {
                Init_XmlEmailAddressBook_SenderAddresses(pCopy.Addresses);
            }
        }
    }

    public class XmlEMailAddressBook_RecipientAddresses
    {//Used to store recipient addresses

        private List<XmlEMailAddressBook_RecipientAddress> addresses;
        /// <summary>
        /// Each recipient entry becomes a Recipient element directly under RecipientAddresses, the
        /// same way senders are written.
        /// </summary>
        [XmlElement("Recipient")]
        public List<XmlEMailAddressBook_RecipientAddress> Addresses
        {
            get
            {
                return addresses;
            }
            set
            {
                addresses = value;
            }
        }

        public XmlEMailAddressBook_RecipientAddresses()
        {// constructor for no parameters case
            Init_XmlEmailAddressBook_RecipientAddresses(null);
        }

        public XmlEMailAddressBook_RecipientAddresses(List<XmlEMailAddressBook_RecipientAddress> pAddresses)
        {// constructor for parameter addresses case
            Init_XmlEmailAddressBook_RecipientAddresses(pAddresses);
        }

        private void Init_XmlEmailAddressBook_RecipientAddresses(List<XmlEMailAddressBook_RecipientAddress> pAddresses)
        {// init 
            if (pAddresses == null)
            {
                addresses = new List<XmlEMailAddressBook_RecipientAddress>();
            }
            else
            {
                addresses = pAddresses;
            }
        }

        public XmlEMailAddressBook_RecipientAddresses(XmlEMailAddressBook_RecipientAddresses pCopy)
        {// copy constructor
            if (pCopy == null)
            {
                Init_XmlEmailAddressBook_RecipientAddresses(null);
            }
            else
            {
                Init_XmlEmailAddressBook_RecipientAddresses(pCopy.Addresses);
            }
        }
    }

    /// <summary>
    /// XmlRoot names the document element, so a serializer built for this type writes and expects
    /// XmlEMailAddressBook at the top, with SenderAddresses and RecipientAddresses as child
    /// elements.
    /// </summary>
    [XmlRoot("XmlEMailAddressBook")]
    public class XmlEMailAddressBook_EMailAddressBook
    {//Used to store contacts
        private XmlEMailAddressBook_SenderAddresses senders;
        [XmlElement("SenderAddresses")]
        public XmlEMailAddressBook_SenderAddresses Senders
        {
            get
            {
                return senders;
            }
            set
            {
                senders = value;
            }
        }
        private XmlEMailAddressBook_RecipientAddresses recipients;
        [XmlElement("RecipientAddresses")]
        public XmlEMailAddressBook_RecipientAddresses Recipients
        {
            get
            {
                return recipients;
            }
            set
            {
                recipients = value;
            }
        }

        public XmlEMailAddressBook_EMailAddressBook()
        {
            Init_XmlEMailAddressBook_EMailAddressBook(null, null);
        }

        public XmlEMailAddressBook_EMailAddressBook(XmlEMailAddressBook_SenderAddresses pSenders, XmlEMailAddressBook_RecipientAddresses pRecipients)
        {
            Init_XmlEMailAddressBook_EMailAddressBook(pSenders, pRecipients);
        }

        /// <summary>
        /// Null arguments are replaced by empty containers, so Senders and Recipients are non-null
        /// after construction unless a setter later assigns null. Non-null arguments are stored by
        /// reference.
        /// </summary>
        private void Init_XmlEMailAddressBook_EMailAddressBook(XmlEMailAddressBook_SenderAddresses pSenders, XmlEMailAddressBook_RecipientAddresses pRecipients)
        {// init
            if (pSenders == null)
            {
                senders = new XmlEMailAddressBook_SenderAddresses();
            }
            else
            {
                senders = pSenders;
            }
            if (pRecipients == null)
            {
                recipients = new XmlEMailAddressBook_RecipientAddresses();
            }
            else
            {
                recipients = pRecipients;
            }
        }
        /// <summary>
        /// This repeats the null handling of the init method but takes the source's containers by
        /// reference, so both books share the same sender and recipient lists.
        /// </summary>
        public XmlEMailAddressBook_EMailAddressBook(XmlEMailAddressBook_EMailAddressBook pCopy)
        {// copy constructor
            if (pCopy != null)
            {
                if (pCopy.Senders == null)
                {
                    senders = new XmlEMailAddressBook_SenderAddresses();
                }
                else
                {
                    senders = pCopy.Senders;
                }
                if (pCopy.Recipients == null)
                {
                    recipients = new XmlEMailAddressBook_RecipientAddresses();
                }
                else
                {
                    recipients = pCopy.Recipients;
                }
            }
            else
            {
                Init_XmlEMailAddressBook_EMailAddressBook(null, null);
            }
        }
        #region String conversion
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Senders are listed before recipients, each at tabLevel + 1. Every address's ToString
        /// already starts with a new line and another one is added here, so entries are separated
        /// by a blank line. A book with one sender and no recipients gives the header, an empty
        /// line, then the indented address line. A null container is skipped.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string retStr = "";

            retStr = "eMail addresses:";
            if (Senders != null)
            {
                for (int i = 0; i < Senders.Addresses.Count; i++)
                {
                    retStr += System.Environment.NewLine + Senders.Addresses[i].ToString(tabLevel + 1);
                }
            }
            if (Recipients != null)
            {
                for (int i = 0; i < Recipients.Addresses.Count; i++)
                {
                    retStr += System.Environment.NewLine + Recipients.Addresses[i].ToString(tabLevel + 1);
                }
            }

            return retStr;
        }
        #endregion
    }
}
