/*
 * Reads the module table of a binary container file through a BinEditor and turns each accepted
 * module into a BinModule record. It also models which subpackages a package holds and what
 * package format those flags imply. GetModuleInfo first clears ModuleList and FullBinFileName,
 * points the editor at the file, then queries modules by index from 0 to count-1. Each module
 * whose type is one of six listed values is copied into a BinModule and appended. Any editor error
 * or exception yields BinFileNotRecognized, but modules read before the failure remain in the
 * list. SubPackages holds eight flags, compares one set against a container set, and maps the
 * flags to a PackageFormat.
 */
using VallaNex;
using System;
using System.Collections;
using System.IO;

namespace GigaTouch.Package
{
	/// <summary>
	/// Serializable record for one module of a container file. GetModuleInfo never fills Nation,
	/// Layout, DaModel, IdLayout or SerialNumber, so those keep their defaults unless set
	/// elsewhere.
	/// </summary>
	[Serializable]
	public class BinModule
	{
		public string FullBinContainerFilename = "";
		/// <summary>
		/// Zero-based index of the module inside its container, the same index passed to
		/// Editor.GetModuleParameters.
		/// </summary>
		public uint ModuleNumber;
		public string ModuleNameFull = "";
		public string ModuleFullDescription = "";
        public ModuleType moduleType = ModuleType.Unknown;
        public byte moduleSubType;
        public byte DaModel;
        public byte IdLayout;
        public uint Length;
        public uint SerialNumber;
        public DateTime CreationTime = DateTime.MinValue;
        public bool Selected;
        /// <summary>
        /// Computed on every read by splitting ModuleNameFull with SplitDescVersion and keeping the
        /// description part; nothing is cached.
        /// </summary>
        public string ModuleNameDescription
        {
            get
            {
                string desc, vers;
                GigaTouch.GTGlobal.ImportExportManager.SplitDescVersion(this.ModuleNameFull, out desc, out vers);
                return desc;
            }
        }
        /// <summary>
        /// Same split as ModuleNameDescription, but applied to ModuleFullDescription.
        /// </summary>
        public string ModuleDescription
        {
            get
            {
                string desc, vers;
                GigaTouch.GTGlobal.ImportExportManager.SplitDescVersion(this.ModuleFullDescription, out desc, out vers);
                return desc;
            }
        }
        /// <summary>
        /// Version half of the ModuleNameFull split.
        /// </summary>
        public string ModuleNameFirmwareVersion
        {
            get
            {
                string desc, vers;
                GigaTouch.GTGlobal.ImportExportManager.SplitDescVersion(this.ModuleNameFull, out desc, out vers);
                return vers;
            }
        }
        /// <summary>
        /// Version half of the ModuleFullDescription split. GetModuleInfo stores the same string in
        /// both source fields, so this matches ModuleNameFirmwareVersion for modules it creates.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                string desc, vers;
                GigaTouch.GTGlobal.ImportExportManager.SplitDescVersion(this.ModuleFullDescription, out desc, out vers);
                return vers;
            }
        }
        public string Nation = "";
        public string Layout = "";
        public string Destination ="";
		/// <summary>
		/// The default 255 matches the local default in GetModuleInfo, and is overwritten there by
		/// the editor's value.
		/// </summary>
		public uint MachineCode = 255;
        // Address for slave modules
        public uint SlavePrimaryAddress = 0;
        public uint SlaveSecondaryAddress = 0;
}

	public class BinFile
	{		
		public string FullBinFileName;
		/// <summary>
		/// One editor per BinFile; SetFile retargets it, so repeated GetModuleInfo calls reuse this
		/// instance.
		/// </summary>
		private BinEditor Editor = new BinEditor();
		/// <summary>
		/// Untyped list that GetModuleInfo fills only with BinModule objects, so readers must cast
		/// each item.
		/// </summary>
		public ArrayList ModuleList = new ArrayList();

        public BinFile()
        {
        }
		/// <summary>
		/// Rebuilds ModuleList from the given file and returns Ok, or BinFileNotRecognized when the
		/// file can't be opened, a module can't be read, or an exception occurs.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetModuleInfo(string strFullBinFileName)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			
			uint cnt, modNum;
			string desc = "";
			ModuleType type;
			byte subType;
			uint length;
			bool valid = true;
			string dest = "";
			bool isSelected = false;
			uint machineCode = 255;
            uint moduleSlavePrimaryAddress = 0;
            uint moduleSlaveSecondaryAddress = 0;
            DateTime creationTime = DateTime.MinValue;
			byte[] extra = null;
			
			Error err = 0;
			try
			{
                // Clearing before SetFile means a failed call leaves no modules from a previous
                // file, and FullBinFileName stays empty unless SetFile succeeds.
                ModuleList.Clear();
                this.FullBinFileName = "";

                err = Editor.SetFile(strFullBinFileName);
				if (err == Error.Ok)        // File exists
				{
                    this.FullBinFileName = strFullBinFileName;

                    modNum = Editor.GetModuleNum();

                    // cnt is both the editor query index and the stored ModuleNumber.
                    for (cnt = 0; cnt < modNum; cnt++)
					{
						// Reset on each pass, so a module whose type is not listed below is
						// skipped without stopping the loop.
						valid = false;

						err = Editor.GetModuleParameters(cnt, out isSelected, out desc, out type, out subType, out machineCode, out moduleSlavePrimaryAddress, out moduleSlaveSecondaryAddress, out length, out dest, out extra);
						
						if (err == Error.Ok)     // Modules exist
						{
							// Unlisted types leave valid false and are dropped, so ModuleNumber
							// values in the list can have gaps. For example, modules 0 NATION, 1
							// Unknown and 2 GIGA_SLAVE produce entries with ModuleNumber 0 and 2.
							switch (type)
							{
								case ModuleType.GIGA3_SW:
									valid = true;
									break;
								
								case ModuleType.GIGA_MASTER:
									valid = true;
									break;
								
								case ModuleType.GIGA_SLAVE:
									valid = true;
									break;

								case ModuleType.NATION:
									valid = true;
									break;

                                case ModuleType.HXMASTER:
                                    valid = true;
                                    break;

                                case ModuleType.HXSLAVE:
                                    valid = true;
                                    break;
                            }

                            if (err != Error.Ok)
							{
								ret = GigaTouchGlobal.RetCodes.BinFileNotRecognized;

								GigaTouchGlobal.WriteLog("[Get Module Info] " + strFullBinFileName + " 3: RetCodes = " + ret.ToString() + "; VallaNex.Error = " + err.ToString());

								break;
							}

							if (valid)
							{
								BinModule modInfo = new BinModule();
                                modInfo.FullBinContainerFilename = strFullBinFileName;
								modInfo.ModuleNameFull = desc;
                                // Both fields receive the same desc string, so the description and
                                // version properties of each pair agree.
                                modInfo.ModuleFullDescription = desc;
								modInfo.Length = length;
								modInfo.ModuleNumber = cnt;
								modInfo.moduleType = type;
                                modInfo.moduleSubType = subType;
                                // creationTime is not passed to the editor call, so every module
                                // gets DateTime.MinValue.
                                modInfo.CreationTime = creationTime;
                                modInfo.Selected = isSelected;
								modInfo.Destination = dest;
								modInfo.MachineCode = machineCode;
                                modInfo.SlavePrimaryAddress = moduleSlavePrimaryAddress;
                                modInfo.SlaveSecondaryAddress = moduleSlaveSecondaryAddress;
                                ModuleList.Add(modInfo);
							}


                        }
                        else
                        {
							// An error on any module ends the loop; modules added earlier stay in
							// ModuleList. The log tag "1" distinguishes this path from the SetFile
							// failure, which is tagged "2".
							ret = GigaTouchGlobal.RetCodes.BinFileNotRecognized;

							GigaTouchGlobal.WriteLog("[Get Module Info] " + strFullBinFileName + " 1: RetCodes = " + ret.ToString() + "; VallaNex.Error = " + err.ToString());

							break;
                        }
                    }
                }
                else
                {
					ret = GigaTouchGlobal.RetCodes.BinFileNotRecognized;

					GigaTouchGlobal.WriteLog("[Get Module Info] " + strFullBinFileName + " 2: RetCodes = " + ret.ToString() + "; VallaNex.Error = " + err.ToString());
				}
			}
			catch (Exception ex)
			{
                // Exceptions map to the same return code as editor errors; ModuleList may still
                // hold the modules read so far.
                ret = GigaTouchGlobal.RetCodes.BinFileNotRecognized;
                GigaTouchGlobal.WriteException(ex);
			}
			
			return ret;
		}



    }
	
	/// <summary>
	/// Eight independent flags marking which subpackages are present or requested.
	/// </summary>
	public class SubPackages
	{
		// True if some subpackage has been selected from FWPackage
		private bool	languages;
		private bool	firmware;
		private bool	mmi;
		private bool	playlist;
		private bool	setup;
		private bool	database;
		private bool	planogram;
		private bool	unknown;
		public bool Languages
		{
            get { return languages; }
            set { languages = value; }
		}
		public bool Firmware
		{
            get { return firmware; }
            set { firmware = value; }
		}
		public bool MMI
		{
            get { return mmi; }
            set { mmi = value; }
		}
		public bool Playlist
		{
            get { return playlist; }
            set { playlist = value; }
		}
		public bool Setup
		{
            get { return setup; }
			set { setup = value; }
		}
		public bool Database
		{
            get { return database; }
			set { database = value; }
		}
		public bool Planogram
        {
            get { return planogram; }
            set { planogram = value; }
        }
        public bool Unknown
        {
            get { return unknown; }
            set { unknown = value; }
        }
        public SubPackages()
        {
            Init_SubPackages(false);
        }
        public SubPackages(bool pStateForAll)
        {
            Init_SubPackages(pStateForAll);
        }
        /// <summary>
        /// Sets all eight flags to one value, so the default constructor yields all false, and
        /// PackageFormat then returns None.
        /// </summary>
        private void Init_SubPackages(bool pStateForAll)
        {
            this.languages = pStateForAll;
            this.firmware = pStateForAll;
            this.mmi = pStateForAll;
            this.playlist = pStateForAll;
            this.setup = pStateForAll;
            this.database = pStateForAll;
            this.planogram = pStateForAll;
            this.unknown = pStateForAll;
        }
        /// <summary>
        /// Adds one localized message for each flag set here but not in pContainer, checked in a
        /// fixed order. Example: this set has Firmware and Setup, pContainer only Firmware, giving
        /// one message ending ": Setup" and a return of UnavailableSubPackages. A null pContainer
        /// throws, so retCode takes whatever WriteException returns, and the list stays empty.
        /// </summary>
        public GigaTouchGlobal.RetCodes AreAvailableIn(SubPackages pContainer, out System.Collections.Generic.List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            pErrorMessages = new System.Collections.Generic.List<string>();
            try
            {
                if (this.Languages && !pContainer.Languages)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Languages");
                }
                if (this.Firmware && !pContainer.Firmware)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Firmware");
                }
                if (this.MMI && !pContainer.MMI)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": MMI");
                }
                if (this.Playlist && !pContainer.Playlist)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Playlists");
                }
                if (this.Setup && !pContainer.Setup)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Setup");
                }
                if (this.Database && !pContainer.Database)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Database");
                }
                if (this.Planogram && !pContainer.Planogram)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Planograms");
                }
                if (this.Unknown && !pContainer.Unknown)
                {
                    pErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("UnavailableSubPackage") + ": Unknown");
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // An empty list is replaced by null, so callers must null-check pErrorMessages even
            // when the call returns Ok. Any message overrides the exception return code with
            // UnavailableSubPackages.
            if (pErrorMessages.Count == 0)
            {
                pErrorMessages = null;
            }
            else
            {
                retCode = GigaTouchGlobal.RetCodes.UnavailableSubPackages;
            }
            return retCode;
        }
        /// <summary>
        /// Chooses by priority Firmware, then Setup, then MMI, then Playlist, then Database.
        /// Languages, Planogram and Unknown are never read. Database counts only when Playlist is
        /// also set within the Firmware, Setup and MMI branches. Example: Firmware plus Database
        /// without Playlist gives FWUpdate_MMIFW.
        /// </summary>
        public GigaTouchGlobal.PackageFormat PackageFormat
        {
            get
            {
                GigaTouchGlobal.PackageFormat pkgFormat = GigaTouchGlobal.PackageFormat.None;
                if (this.Firmware == true)
                {
                    // MMI is not checked under Firmware, so the MMI-named update formats are
                    // chosen whether or not the MMI flag is set.
                    if (this.Playlist == true)
                    {
                        if (this.Database == true)
                        {
                            pkgFormat = GigaTouchGlobal.PackageFormat.FWUpdate_MMIPllDBFW;
                        }
                        else
                        {
                            pkgFormat = GigaTouchGlobal.PackageFormat.FWUpdate_MMIPllFW;
                        }
                    }
                    else
                    {
                        pkgFormat = GigaTouchGlobal.PackageFormat.FWUpdate_MMIFW;
                    }
                }
                else if (this.Setup == true)
                {
                    // Setup without MMI returns Setup even if Playlist or Database are also set.
                    if (this.MMI == true)
                    {
                        if (this.Playlist == true)
                        {
                            if (this.Database == true)
                            {
                                pkgFormat = GigaTouchGlobal.PackageFormat.Backup_MMIPllStpDB;
                            }
                            else
                            {
                                pkgFormat = GigaTouchGlobal.PackageFormat.Backup_MMIPllStp;
                            }
                        }
                        else
                        {
                            pkgFormat = GigaTouchGlobal.PackageFormat.Backup_MMIStp;
                        }
                    }
                    else
                    {
                        pkgFormat = GigaTouchGlobal.PackageFormat.Setup;
                    }
                }
                else if (this.MMI == true)
                {
                    if (this.Playlist == true)
                    {
                        if (this.Database == true)
                        {
                            pkgFormat = GigaTouchGlobal.PackageFormat.MMIPllDb;
                        }
                        else
                        {
                            pkgFormat = GigaTouchGlobal.PackageFormat.MMIPll;
                        }
                    }
                    else
                    {
                        pkgFormat = GigaTouchGlobal.PackageFormat.MMI;
                    }
                }
                else if (this.Playlist == true)
                {
                    // Reached only when Firmware, Setup and MMI are all false; Database is then
                    // ignored.
                    pkgFormat = GigaTouchGlobal.PackageFormat.Pll;
                }
                else if (this.Database == true)
                {
                    pkgFormat = GigaTouchGlobal.PackageFormat.DB;
                }
                else
                {
                    pkgFormat = GigaTouchGlobal.PackageFormat.None;
                }
                return pkgFormat;
            }
        }
    }
}
