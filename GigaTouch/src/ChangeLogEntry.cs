/*
 * Describes one changelog entry: its type, two codes, message, security level, id and the list of
 * detail rows under it. An entry is built from values, copied from another entry, or parsed from a
 * text row that starts with "- " and holds five semicolon-separated fields. A detail row begins
 * with "-- ", whose second character is not a space, so it never passes this prefix test. Parsing
 * fills only the entry's own fields and starts Details empty.
 */
using System;
using System.Collections.Generic;

namespace GigaTouch
{
    public class ChangeLogEntry
    {
        private string nwCode = "";
        private string addingCode = "";
        private string message = "";
        private GigaTouchGlobal.ChangeLogSecurityLevel security;
        private GigaTouchGlobal.ChangeLogEntryType type;
        /// <summary>
        /// Non-null after every constructor except the parsing one when it is given a row without
        /// the "- " prefix. The setter also accepts null. ToString treats null as zero details.
        /// </summary>
        private List<ChangeLogDetail> details;
        private int id = -1;

        public GigaTouchGlobal.ChangeLogSecurityLevel Security
        {
            get { return security; }
            set { security = value; }
        }

        public GigaTouchGlobal.ChangeLogEntryType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string NWCode
        {
            get { return nwCode; }
            set { nwCode = value; }
        }

        public string AddingCode
        {
            get { return addingCode; }
            set { addingCode = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public List<ChangeLogDetail> Details
        {
            get { return details; }
            set { details = value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public ChangeLogEntry()
        {
            Init_ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel.Everyone, GigaTouchGlobal.ChangeLogEntryType.Improvement, "", "", "", null);
        }
        public ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, GigaTouchGlobal.ChangeLogEntryType pType, string pMessage)
        {
            Init_ChangeLogEntry(pSecurity, pType, "", "", pMessage, null);
        }
        public ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, GigaTouchGlobal.ChangeLogEntryType pType, string pMessage, List<ChangeLogDetail> pDetails)
        {
            Init_ChangeLogEntry(pSecurity, pType, "", "", pMessage, pDetails);
        }
        public ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, GigaTouchGlobal.ChangeLogEntryType pType, string pNWCode, string pAddingCode, string pMessage)
        {
            Init_ChangeLogEntry(pSecurity, pType, pNWCode, pAddingCode, pMessage, null);
        }
        public ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, GigaTouchGlobal.ChangeLogEntryType pType, string pNWCode, string pAddingCode, string pMessage, List<ChangeLogDetail> pDetails)
        {
            Init_ChangeLogEntry(pSecurity, pType, pNWCode, pAddingCode, pMessage, pDetails);
        }
        /// <summary>
        /// Replaces a null detail list with a new empty one, so details can be added to it
        /// directly.
        /// </summary>
        private void Init_ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, GigaTouchGlobal.ChangeLogEntryType pType, string pNWCode, string pAddingCode, string pMessage, List<ChangeLogDetail> pDetails)
        {
            security = pSecurity;
            type = pType;
            nwCode = pNWCode;
            addingCode = pAddingCode;
            message = pMessage;
            details = pDetails;

            if (details == null)
                details = new List<ChangeLogDetail>();
                
        }
        /// <summary>
        /// Passes the source's Details list itself, so both entries share one list and a detail
        /// added to either appears in both. Id is not copied and stays -1.
        /// </summary>
        public ChangeLogEntry(ChangeLogEntry pCopy)
        {
            if (pCopy != null)
            {
                Init_ChangeLogEntry(pCopy.Security, pCopy.Type, pCopy.NWCode, pCopy.AddingCode, pCopy.Message, pCopy.Details);
            }
            else
            {
                Init_ChangeLogEntry(GigaTouchGlobal.ChangeLogSecurityLevel.Everyone, GigaTouchGlobal.ChangeLogEntryType.Improvement, "", "", "", null);
            }
        }
        /// <summary>
        /// Example: "- T ; N1 ; A1 ; Text ; S" gives nwCode "N1", addingCode "A1" and message
        /// "Text". The first and last fields are converted through ConversionManager into type and
        /// security.
        /// </summary>
        public ChangeLogEntry(string pChangeLogRow)
        {
            string[] lSplittedRow = null;
            if (pChangeLogRow != null && pChangeLogRow.StartsWith("- "))
            {
                // rimuovo il prefisso
                pChangeLogRow = pChangeLogRow.Substring(2);

                // splitto per ;
                lSplittedRow = pChangeLogRow.Split(';');
                // Any other field count keeps the defaults: empty codes and message and the enums'
                // zero values. A message containing a semicolon produces such a count.
                if (lSplittedRow != null && lSplittedRow.Length == 5)
                {
                    type = GTGlobal.ConversionManager.ChangeLogEntryTypeFromString(lSplittedRow[0].TrimStart(' ').TrimEnd(' '));
                    nwCode = lSplittedRow[1].TrimStart(' ').TrimEnd(' ');
                    addingCode = lSplittedRow[2].TrimStart(' ').TrimEnd(' ');
                    message = lSplittedRow[3].TrimStart(' ').TrimEnd(' ');
                    security = GTGlobal.ConversionManager.ChangeLogSecurityLevelFromString(lSplittedRow[4].TrimStart(' ').TrimEnd(' '));
                }

                // Created whenever the prefix matched, even when the fields were rejected.
                details = new List<ChangeLogDetail>();
            }
        }
        public override string ToString()
        {
            // Empty codes are left out. Example: id 3, Everyone, message "Text", nwCode "N1", no
            // adding code and two details give "3[Everyone]: Text - N1. 2 Details".
            return id + "[" + security.ToString() + "]: " + message + (nwCode != "" ? " - " + nwCode : "") + (addingCode != "" ? " - " + addingCode : "") + ". " + (details != null ? details.Count.ToString() : "0") + " Details";
        }
    }
}
