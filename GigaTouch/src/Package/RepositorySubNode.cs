/*
 * Stores a sub-node's last edit time and status, and exposes both to XmlSerializer as string
 * attributes: the time as its tick count, and the status converted through
 * GTGlobal.ConversionManager. The typed properties are marked XmlIgnore so that only the string
 * forms are serialized.
 */
using System;

namespace GigaTouch.Package
{
    public class RepositorySubNode
    {
        [System.Xml.Serialization.XmlAttribute("LastEditTime")]
        public string LastEditTimeString
        {
            // Round-trips the DateTime through its Ticks value, which keeps the exact instant but
            // not the DateTimeKind. A non-numeric attribute makes long.Parse throw during
            // deserialization.
            get { return lastEditTime.Ticks.ToString(); }
            set { lastEditTime = new DateTime(long.Parse(value)); }
        }

        System.DateTime lastEditTime = DateTime.Now;
        [System.Xml.Serialization.XmlIgnore]
        public System.DateTime LastEditTime
        {
            get { return lastEditTime; }
            set { lastEditTime = value; }
        }

        [System.Xml.Serialization.XmlAttribute("Status")]
        public string StatusString
        {
            // Both directions go through ConversionManager, so the set of accepted status strings
            // is defined there.
            get { return GTGlobal.ConversionManager.PackageSubPackageStatusToString(status); }
            set { status = GTGlobal.ConversionManager.PackageSubPackageStatusFromString(value); }
        }

        GigaTouchGlobal.PackageSubPackageStatus status = GigaTouchGlobal.PackageSubPackageStatus.None;
        [System.Xml.Serialization.XmlIgnore]
        public GigaTouchGlobal.PackageSubPackageStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public RepositorySubNode()
        {
            this.Init_RepositorySubNode(DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
        }

        public RepositorySubNode(GigaTouchGlobal.PackageSubPackageStatus pStatus)
        {
            this.Init_RepositorySubNode(DateTime.Now, pStatus);
        }

        public RepositorySubNode(DateTime pLastEditTime, GigaTouchGlobal.PackageSubPackageStatus pStatus)
        {
            this.Init_RepositorySubNode(pLastEditTime, pStatus);
        }

        public void Init_RepositorySubNode(DateTime pLastEditTime, GigaTouchGlobal.PackageSubPackageStatus pStatus)
        {
            this.lastEditTime = pLastEditTime;
            this.status = pStatus;
        }

        /// <summary>
        /// A null source gives status None and the current time, the same as the parameterless
        /// constructor.
        /// </summary>
        public RepositorySubNode(RepositorySubNode pCopy)
        {
            if (pCopy != null)
            {
                this.lastEditTime = pCopy.LastEditTime;
                this.status = pCopy.Status;
            }
            else 
            {
                this.Init_RepositorySubNode(DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
            }
        }

    }
}
