/*
 * Holds the MMI sub-node of a repository entry: a description, structure version, machine type,
 * machine version and MMI model, on top of the base edit time and status. As in the other
 * sub-nodes, each typed value has a string twin that XmlSerializer stores as an attribute. The MMI
 * model resolves itself: when it is set to Unknown, it is derived from the current machine type
 * instead.
 */
#region Using directives

using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;

#endregion

namespace GigaTouch.Package
{
	public class MMIRepositorySubNode : RepositorySubNode
	{
		#region Public Properties
		[XmlAttribute("Description")]
		public string Description {
			get { return this.description; }
			set { this.description = value; }
		}

		[XmlAttribute("StructureVersion")]
		public string StructureVersionString {
			get { return structureVersion.ToString(); }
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

		/// <summary>
		/// The XML attribute name is spelled MachineVerion here, and changing that spelling changes
		/// the name read from and written to the XML. The getter returns an empty string when no
		/// version object is set.
		/// </summary>
		[XmlAttribute("MachineVerion")]
		public string MachineVersionString {
			get
			{
				string tMyString = "" ;
				if (this.machineVersion != null)
				{
					tMyString = this.machineVersion.ToString();
				}

				return tMyString;
			}
			set {
				this.machineVersion = new GigaTouch.GTGlobal.FlexibleVersion(value);
			}
		}
		[XmlIgnore]
		public FlexibleVersion MachineVersion {
			get { return this.machineVersion; }
			set { this.machineVersion = value; }
		}

		[XmlAttribute("MMIModel")]
		public string MMIModelString {
			get { return mmiModel.ToString(); }
			set {
				// Text that maps to no model yields Unknown, which then falls back to the model
				// derived from MachineType. That fallback uses MachineType as it stands at this
				// moment, and a later change to MachineType does not recompute mmiModel.
				mmiModel = GigaTouch.GTGlobal.ConversionManager.MMIModelFromString(value);
				if (mmiModel == GigaTouchGlobal.MMIModel.Unknown) {
					mmiModel = GigaTouch.GTGlobal.ConversionManager.MMIModelFromMachineType(this.MachineType);
				}
			}
		}
		[XmlIgnore]
		public GigaTouchGlobal.MMIModel MMIModel {
			get { return mmiModel; }
			// Same fallback as the string setter, so Unknown is kept only when the machine-type
			// mapping itself yields Unknown.
			set {
				mmiModel = value;
				if (mmiModel == GigaTouchGlobal.MMIModel.Unknown) {
					mmiModel = GigaTouch.GTGlobal.ConversionManager.MMIModelFromMachineType(this.MachineType);
				}
			}
		}
		#endregion Public Properties

		#region Private members
		private string description = "";
		private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
		private string machineType = "FF";
		private FlexibleVersion machineVersion = GigaTouchGlobal.DefaultValue_Version;
		private GigaTouchGlobal.MMIModel mmiModel = GigaTouchGlobal.MMIModel.Unknown;
		#endregion Private members

		#region Init / Clean

		public MMIRepositorySubNode() {
			Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
		}

		/// <summary>
		/// Copy construct
		/// </summary>
		public MMIRepositorySubNode(MMIRepositorySubNode pCopy) {
			// Copy construct
			if (pCopy != null) {
				this.description = pCopy.Description;
				this.LastEditTime = pCopy.LastEditTime;
				this.Status = pCopy.Status;
				this.structureVersion = pCopy.StructureVersion;
				this.machineType = pCopy.MachineType;
				this.machineVersion = pCopy.MachineVersion;
				// Assigns the field directly, so the source's model is copied as is without
				// running the Unknown fallback.
				mmiModel = pCopy.MMIModel;
			}
			else { //for some reason a null node has been passed.
				Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
			}

			return;
		}
		#endregion Init / Clean

	}
}
