/*
 * Describes one detail row under a changelog entry: a message, a security level and an id. A
 * detail is built from values, copied from another detail, or parsed from a text row that starts
 * with "-- " and holds two semicolon-separated fields.
 */
using System;

namespace GigaTouch
{
    public class ChangeLogDetail
    {
        private string message = "";
        private GigaTouchGlobal.ChangeLogSecurityLevel security;
        /// <summary>
        /// Stays -1 unless it is set through Id; no constructor here assigns it.
        /// </summary>
        private int id = -1;

        public GigaTouchGlobal.ChangeLogSecurityLevel Security
        {
            get { return security; }
            set { security = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public ChangeLogDetail()
        {
            Init_ChangeLogDetail(GigaTouchGlobal.ChangeLogSecurityLevel.Everyone, "");
        }
        public ChangeLogDetail(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, string pMessage)
        {
            Init_ChangeLogDetail(pSecurity, pMessage);
        }
        private void Init_ChangeLogDetail(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, string pMessage)
        {
            security = pSecurity;
            message = pMessage;
        }
        /// <summary>
        /// Copies only security and message, so the copy's Id is -1. A null source gives Everyone
        /// and an empty message.
        /// </summary>
        public ChangeLogDetail(ChangeLogDetail pCopy)
        {
            if (pCopy != null)
            {
                Init_ChangeLogDetail(pCopy.Security, pCopy.Message);
            }
            else
            {
                Init_ChangeLogDetail(GigaTouchGlobal.ChangeLogSecurityLevel.Everyone, "");
            }
        }
        /// <summary>
        /// Example: "-- Fixed crash ; X" gives message "Fixed crash" and the security converted
        /// from "X". Some rows keep the defaults, an empty message and the enum's zero value: a row
        /// without the prefix, or one whose message holds its own semicolon so the split yields
        /// three parts. Only spaces are trimmed.
        /// </summary>
        public ChangeLogDetail(string pChangeLogRow)
        {
            string[] lSplittedRow = null;
            if (pChangeLogRow != null && pChangeLogRow.StartsWith("-- "))
            {
                // rimuovo il prefisso
                pChangeLogRow = pChangeLogRow.Substring(3);

                // splitto per ;
                lSplittedRow = pChangeLogRow.Split(';');
                if (lSplittedRow != null && lSplittedRow.Length == 2)
                {
                    message = lSplittedRow[0].TrimStart(' ').TrimEnd(' ');
                    security = GTGlobal.ConversionManager.ChangeLogSecurityLevelFromString(lSplittedRow[1].TrimStart(' ').TrimEnd(' '));
                }
            }
        }
        public override string ToString()
        {
            // Example: id 4, Everyone and "Text" give "4[Everyone]: Text".
            return id + "[" + security.ToString() + "]: " + message;
        }
    }
}
