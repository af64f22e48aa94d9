using System;
using System.Collections.Generic;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	/// ***************************************************************************
	/// Class Name: XmlPlaylistRagazzina
	/// ***************************************************************************
	[System.Xml.Serialization.XmlRootAttribute("Playlists")]
	public class XmlPlaylists_Playlists
	{
		#region Private Memeber Vars:
		private int initMarker = 0;
		private int crc = 0;
		private FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;
		/// <summary>
		/// "FF" is also the machine type every constructor passes when none is given.
		/// </summary>
		private string machineType = "FF";
		private List<XmlPlaylists_Playlist> playlists;
		#endregion

		#region Public Properties

		/// <summary>
		/// Get/Set the StructureVersion String contained in the XML Node.
		/// Only Major and Minor parts are used.
		/// </summary>
		/// <value>The playListFileVersionString.</value>
		[System.Xml.Serialization.XmlAttribute("StructureVersion")]
		public string StructureVersionString
		{
			get { return structureVersion.ToString(); }
			// The serializer writes and reads the version through this string form, because the
			// FlexibleVersion property is excluded from XML.
			set { structureVersion = new FlexibleVersion(value); }
		}

		/// <summary>
		/// Get/Set the StructureVersion Variable.
		/// Contains en encapsulation of the major and minor parts of the
		/// version number.
		/// </summary>
		/// <value>The playListFileVersion.</value>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public FlexibleVersion StructureVersion
		{
			get { return structureVersion; }
			set { structureVersion = value; }
		}

		/// <summary>
		/// Get/Set the mMachineType.
		/// </summary>
		/// <value>The mMachineType.</value>
		[System.Xml.Serialization.XmlAttribute("MachineType")]
		public string MachineType
		{
			get { return machineType; }
			set { machineType = value; }
		}

		/// <summary>
		/// Get/Set the Init Marker of the Playlist File.
		/// Default behaviour: content of InitMarker Xml tag.
		/// </summary>
		/// <value>InitMarker Get/Set method.</value>
		[System.Xml.Serialization.XmlAttribute("InitMarker")]
		public int InitMarker
		{
			get { return initMarker; }
			set { initMarker = value; }
		}

		/// <summary>
		/// Get/Set the Crc value.
		/// </summary>
		/// <value>Playlists' vector CRC.</value>
		[System.Xml.Serialization.XmlAttribute("Crc")]
		public int Crc
		{
			get { return crc; }
			set { crc = value; }
		}

		/// <summary>
		/// Get/Set the playlists.
		/// </summary>
		/// <value>The playlists.</value>
		[System.Xml.Serialization.XmlElement("Playlist")]
		public List<XmlPlaylists_Playlist> Playlists
		{
			get { return playlists; }
			// The setter stores a copy, so later changes to the caller's list do not reach this
			// instance. A null value makes the List constructor throw ArgumentNullException.
			set { playlists = new List<XmlPlaylists_Playlist>(value); }
		}

		/// <summary>
		/// This value is computed from the playlists and is excluded from XML, so it is never
		/// written to or read from the file.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HasLocks
		{
			get
			{
				bool retValue = false;

				if (!retValue && playlists != null)
				{
					// Returns true as soon as one playlist reports locks. A null or empty list
					// gives false.
					for (int pNo = 0; pNo < playlists.Count; pNo++)
					{
						retValue = playlists[pNo].HasLocks;
						if (retValue)
							break;
					}
				}

				return retValue;
			}
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class.
		/// </summary>
		public XmlPlaylists_Playlists()
		{
			// === Let's call the main initializer ===
			this.InitXmlPlaylists_Playlists(GigaTouchGlobal.DefaultValue_Version, "FF", 0, null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class.
		/// </summary>
		public XmlPlaylists_Playlists(int pCrc)
		{
			// === Let's call the main initializer ===
			this.InitXmlPlaylists_Playlists(GigaTouchGlobal.DefaultValue_Version, "FF", pCrc, null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class.
		/// </summary>
		public XmlPlaylists_Playlists(FlexibleVersion pStructureVersion, string pMachineType, int pCrc)
		{
			// === Let's call the main initializer ===
			this.InitXmlPlaylists_Playlists(pStructureVersion, pMachineType, pCrc, null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class.
		/// </summary>
		public XmlPlaylists_Playlists(List<XmlPlaylists_Playlist> pPlaylists)
		{
			// === Let's call the main initializer ===
			this.InitXmlPlaylists_Playlists(GigaTouchGlobal.DefaultValue_Version, "FF", 0, pPlaylists);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class.
		/// </summary>
		public XmlPlaylists_Playlists(FlexibleVersion pStructureVersion, string pMachineType, List<XmlPlaylists_Playlist> pPlaylists)
		{
			// === Let's call the main initializer ===
			this.InitXmlPlaylists_Playlists(pStructureVersion, pMachineType, 0, pPlaylists);
		}

		/// <summary>
		/// XmlPlaylists main initializer.
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class
		/// </summary>
		/// <param name="pStructureVersion">structureVersion.</param>
		/// <param name="pMachineType">mMachineType.</param>
		/// <param name="pPlaylists">Playlists to be associated to this instance.</param>
		private void InitXmlPlaylists_Playlists(FlexibleVersion pStructureVersion, string pMachineType, int pCrc, List<XmlPlaylists_Playlist> pPlaylists)
		{
			// InitMarker is not set here, so every constructor leaves it at its field value of 0.
			this.crc = pCrc;
			this.StructureVersion = pStructureVersion;
			this.MachineType = pMachineType;

			// After any constructor the list is never null, which the loops in Move and
			// MoveToRepository rely on.
			if (pPlaylists != null)
				this.playlists = new List<XmlPlaylists_Playlist>(pPlaylists);
			else
				this.playlists = new List<XmlPlaylists_Playlist>();
		}

		//_____________________________________________________________________________
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConversion.XmlPlaylists_Playlists"/> class.
		/// </summary>
		/// <param name="pCopy">PCopy.</param>
		public XmlPlaylists_Playlists(XmlPlaylists_Playlists pCopy)
		{
			if (pCopy != null)
			{
				this.crc = pCopy.Crc;
				this.initMarker = pCopy.InitMarker;
				this.machineType = pCopy.MachineType;
				this.structureVersion = pCopy.StructureVersion;
				// A new list is built, so adding or removing entries on one instance does not
				// change the other's list.
				this.playlists = new List<XmlPlaylists_Playlist>(pCopy.Playlists);
			}
			else
			{
				// A null source gives the same state as the parameterless constructor, with an
				// empty list rather than null.
				InitXmlPlaylists_Playlists(GigaTouchGlobal.DefaultValue_Version, "FF", 0, null);
			}
		}

		#endregion

		#region Public Methods
		//_____________________________________________________________________________
		/// <summary>
		/// Outputs the content of this instance to a multiline string.
		/// </summary>
		/// <returns>The indented content in a multiline string.</returns>
		public override string ToString()
		{
			return this.ToString(0);
		}

		//_____________________________________________________________________________
		/// <summary>
		/// Outputs the content of this instance to a multiline string.
		/// </summary>
		/// <returns>The indented content in a multiline string.</returns>
		public string ToString(int tabLevel)
		{
			string retString = "";

			// The header line has no indentation and leaves out InitMarker. Each playlist follows
			// on its own line, indented by tabLevel.
			retString = "Playlists: Crc=" + Crc.ToString() + " StructureVersion=" + structureVersion.ToString() + " MachineType=" + machineType;

			if (this.playlists != null)
			{
				for (int i = 0; i < this.playlists.Count; i++)
				{
					retString += Environment.NewLine + playlists[i].ToString(tabLevel);
				}
			}

			return retString;
		}

		#region Manipulation Methods
		//_____________________________________________________________________________
		/// <summary>
		/// Sets the file system info of all the playlists to the specified
		/// repository and unpacked folders.
		/// </summary>
		/// <returns>The move.</returns>
		/// <param name="pNewReporitory">Reporitory Parameter.</param>
		public GigaTouchGlobal.RetCodes Move(string pNewReporitory, string pNewUnpacked)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// An exception stops the loop, so playlists before the failing one keep their new
				// repository and unpacked paths while later ones keep their old paths. The caller
				// only gets the code from WriteException.
				for (int pNo = 0; pNo < this.playlists.Count; pNo++)
				{
					playlists[pNo].SetPlaylistFileSystemInfo(pNewReporitory, pNewUnpacked);
				}
			}
			catch (Exception ex)
			{
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		//_____________________________________________________________________________
		/// <summary>
		/// Moves every playlist to its repository.
		/// </summary>
		/// <returns>The to repository.</returns>
		public GigaTouchGlobal.RetCodes MoveToRepository()
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// The same rule as in Move applies: a failure partway leaves earlier playlists
				// moved and later ones untouched.
				for (int pNo = 0; pNo < this.playlists.Count; pNo++)
				{
					playlists[pNo].MoveToRepository();
				}
			}
			catch (Exception ex)
			{
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion

		#endregion
	}
}
