/*
 * Holds the planogram sub-node of a repository entry: a structure version and machine type on top
 * of the base edit time and status. The version is kept as a FlexibleVersion and written to XML as
 * text through the string property, while its typed twin is excluded with XmlIgnore.
 */
#region Using directives

using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;

#endregion

namespace GigaTouch.Package
{
	public class PlanogramRepositorySubNode : RepositorySubNode
	{
		#region Public Properties
		
		[XmlAttribute("StructureVersion")]
		public string StructureVersionString {
			get { return structureVersion.ToString(); }
			// Each read of the XML builds a new FlexibleVersion from the attribute text.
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

		public PlanogramRepositorySubNode() {
			Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
		}

		/// <summary>
		/// Copy construct
		/// </summary>
		public PlanogramRepositorySubNode(PlanogramRepositorySubNode pCopy) {
			// Copy construct
			if (pCopy != null) {
				// Copies the base edit time and status first, then the two planogram fields from
				// the source's public properties.
				this.LastEditTime = pCopy.LastEditTime;
				this.Status = pCopy.Status;
				this.structureVersion = pCopy.StructureVersion;
				this.machineType = pCopy.MachineType;
			}
			else { //for some reason a null node has been passed.
				// With no source, the node keeps the "FF" machine type and the default version
				// from the field initializers.
				Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
			}

			return;
		}
		#endregion Init / Clean

	}
}
