/*
 * Describes one release in the changelog: version and date strings, a security level, an id and
 * its list of entries. Like entries and details, a release is built from values, copied, or parsed
 * from a row. That row starts with "Version " followed by version, date and security separated by
 * semicolons, and parsing starts Entries empty.
 */
using System;
using System.Collections.Generic;

namespace GigaTouch
{
    public class ChangeLogRelease
    {
        private string version = "";
        private string date = "";
        private GigaTouchGlobal.ChangeLogSecurityLevel security;
        private List<ChangeLogEntry> entries;
        /// <summary>
        /// Stays -1 unless it is set through Id; the copy and parsing constructors leave it
        /// untouched.
        /// </summary>
        private int id = -1;

        public GigaTouchGlobal.ChangeLogSecurityLevel Security
        {
            get { return security; }
            set { security = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public List<ChangeLogEntry> Entries
        {
            get { return entries; }
            set { entries = value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public ChangeLogRelease()
        {
            Init_ChangeLogRelease(GigaTouchGlobal.ChangeLogSecurityLevel.Everyone, "", "", null);
        }
        public ChangeLogRelease(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, string pVersion, string pDate)
        {
            Init_ChangeLogRelease(pSecurity, pVersion, pDate, null);
        }
        public ChangeLogRelease(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, string pVersion, string pDate, List<ChangeLogEntry> pEntries)
        {
            Init_ChangeLogRelease(pSecurity, pVersion, pDate, pEntries);
        }
        /// <summary>
        /// A null entry list becomes a new empty list, so Entries is never null after this runs.
        /// </summary>
        private void Init_ChangeLogRelease(GigaTouchGlobal.ChangeLogSecurityLevel pSecurity, string pVersion, string pDate, List<ChangeLogEntry> pEntries)
        {
            security = pSecurity;
            version = pVersion;
            date = pDate;
            entries = pEntries;

            if (entries == null)
                entries = new List<ChangeLogEntry>();

        }
        /// <summary>
        /// Shares the source's Entries list rather than copying it, so entries added to either
        /// release show up in both.
        /// </summary>
        public ChangeLogRelease(ChangeLogRelease pCopy)
        {
            if (pCopy != null)
            {
                Init_ChangeLogRelease(pCopy.Security, pCopy.Version, pCopy.Date, pCopy.Entries);
            }
            else
            {
                Init_ChangeLogRelease(GigaTouchGlobal.ChangeLogSecurityLevel.Everyone, "", "", null);
            }
        }
        /// <summary>
        /// The prefix "Version " is eight characters long, hence Substring(8), and the match is
        /// case-sensitive. Example: "Version 2.1 ; D ; S" gives version "2.1" and date "D", with
        /// the security converted from "S".
        /// </summary>
        public ChangeLogRelease(string pChangeLogRow)
        {
            string[] lSplittedRow = null;
            if (pChangeLogRow != null && pChangeLogRow.StartsWith("Version "))
            {
                // rimuovo il prefisso
                pChangeLogRow = pChangeLogRow.Substring(8);

                // splitto per ;
                lSplittedRow = pChangeLogRow.Split(';');
                // Any other field count keeps the version and date empty, yet Entries is still
                // created below.
                if (lSplittedRow != null && lSplittedRow.Length == 3)
                {
                    version = lSplittedRow[0].TrimStart(' ').TrimEnd(' ');
                    date = lSplittedRow[1].TrimStart(' ').TrimEnd(' ');
                    security = GTGlobal.ConversionManager.ChangeLogSecurityLevelFromString(lSplittedRow[2].TrimStart(' ').TrimEnd(' '));
                }

                entries = new List<ChangeLogEntry>();
            }
        }
        public override string ToString()
        {
            // Example: id 0, Everyone, version "2.1", date "D" and five entries give "0[Everyone]:
            // 2.1 D. 5 Entries".
            return id + "[" + security.ToString() + "]: " + version + " " + date + ". " + (entries != null ? entries.Count.ToString() : "0") + " Entries";
        }
    }
}
