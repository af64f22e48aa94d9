/*
 * Holds the playlist sub-node of a repository entry: a structure version and machine type
 * alongside the base edit time and status. XmlSerializer sees only the string forms, since the
 * typed FlexibleVersion property is marked XmlIgnore and shares the same backing field.
 */
#region Using directives

using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;

#endregion

namespace GigaTouch.Package
{
	public class PlaylistRepositorySubNode : RepositorySubNode
	{
		#region Public Properties
		
		[XmlAttribute("StructureVersion")]
		public string StructureVersionString {
			get { return structureVersion.ToString(); }
			// Parses the attribute text into a fresh FlexibleVersion, replacing whatever version
			// the node held.
			set { structureVersion = new GigaTouch.GTGlobal.FlexibleVersion(value); }
		}
		[XmlIgnore]
		public GigaTouch.GTGlobal.FlexibleVersion StructureVersion {
			get { return structureVersion; }
			set { structureVersion = value; }
		}

		
		[XmlAttribute("MachineType")]
		public string MachineType {
			get { return this.machineType; }
			set { this.machineType = value; }
		}
		#endregion Public Properties

		#region Private members
		private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
		private string machineType = "FF";
		#endregion Private members

		#region Init / Clean

		public PlaylistRepositorySubNode() {
			Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
		}

		/// <summary>
		/// Copy construct
		/// </summary>
		public PlaylistRepositorySubNode(PlaylistRepositorySubNode pCopy) {
			// Copy construct
			if (pCopy != null) {
				// Takes the edit time and status through the base properties, then the version and
				// machine type from the source.
				this.LastEditTime = pCopy.LastEditTime;
				this.Status = pCopy.Status;
				this.structureVersion = pCopy.StructureVersion;
				this.machineType = pCopy.MachineType;
			}
			else { //for some reason a null node has been passed.
				// A null source leaves the initializer defaults in place and stamps the current
				// time with None status.
				Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
			}

			return;
		}
		#endregion Init / Clean

	}
}
