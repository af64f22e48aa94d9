#region Using directives

using System;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;

#endregion

namespace GigaTouch.Package
{
	/// <summary>
	/// Firmware part record. It holds only the base edit time and status, so copying needs just
	/// those two.
	/// </summary>
	public class FirmwareRepositorySubNode : RepositorySubNode
	{
		#region Init / Clean

		public FirmwareRepositorySubNode() {
			Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
		}

		/// <summary>
		/// Copy construct
		/// </summary>
		public FirmwareRepositorySubNode(FirmwareRepositorySubNode pCopy) {
			// Copy construct
			if (pCopy != null) {
				LastEditTime = pCopy.LastEditTime;
				Status = pCopy.Status;
			}
			else { //for some reason a null node has been passed.
				// A null source gives a fresh record stamped now with status None.
				Init_RepositorySubNode(System.DateTime.Now, GigaTouchGlobal.PackageSubPackageStatus.None);
			}

			return;
		}
		#endregion Init / Clean

	}
}
