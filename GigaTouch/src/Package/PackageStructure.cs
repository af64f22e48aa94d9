/************************************************************
 * Description: This class describes the structure of
 * .bin files. Is used to store specific info during the packaging
 * process, and read when opening the package.
 **************************************************************/

using System;
using System.Xml.Serialization;
using System.IO;
using VallaNex;

namespace GigaTouch.Package
{
    /// <summary>
    /// Keeps a PackageStructure_Body that lists a package's modules, and stores it in a folder as
    /// an XML file that is encrypted on disk. Save serializes the body to a readable XML file,
    /// encrypts that into a second file and then deletes the readable one. Load decrypts back to
    /// the readable file, deserializes it and deletes it again, so the plain XML exists only during
    /// those calls. Open picks between loading and creating from whichever file is present. The
    /// read-only properties walk body.Modules.Modules to describe the content: SubPackages sets a
    /// flag per module family, and the Has* checks feed PackageType, which maps their combination
    /// to a PackageFormat. FilePath must be set, directly or through Open, before Save or Load,
    /// since every path is built from it.
    /// </summary>
    public class PackageStructure
    {		
        // Private attributes        
		    string filePath = "";                   // Location of the file
		    private PackageStructure_Body body;                     // This is what will be serialized
        /// <summary>
        /// Plain XML written by Serialize and read by Deserialize; Save and Load both delete it
        /// before returning.
        /// </summary>
        private string readableFileName = "BinStructure.xml";
        /// <summary>
        /// The file that stays on disk; Encrypt produces it from the readable file and Decrypt
        /// turns it back into that file.
        /// </summary>
        private string encryptedFileName = "BinStruct.xml";
        /// <summary>
        /// Built in the constructors and shared by Serialize and Deserialize; it is null after
        /// Close or if building it threw, and then both methods throw inside their try blocks and
        /// return the code from WriteException.
        /// </summary>
        private XmlSerializer ser;                // Serializer Object

        // Public Properties
        public bool IsObsolete 
        {
            get
            {
                // Reports false when there is no body instead of failing.
                bool ret = false;
                if(body != null)
                    ret = body.IsObsolete;
                return ret;
            }
        }
        public PackageStructure_Body Body
        {
            get { return this.body; }
            // The setter stores a new body constructed from value, not the caller's reference,
            // while the getter hands out the stored instance, so edits made through the getter
            // change this structure.
            set { this.body = new PackageStructure_Body(value); }
        }
        public SubPackages SubPackages
        {
            get
            {
                // list all the subpackages that are present in this package structure instance
                SubPackages ret = null;
                // Null when there is no body or no module collection. Flags are only ever set to
                // true and never cleared, so the result is the union over all modules: for example
                // MMI/PlaylistSettings plus MTypeCPU gives Playlist and Firmware true and the rest
                // false.
                if(body != null && body.Modules != null)
                {
                    ret = new SubPackages();
                    for(int i=0; i<body.Modules.Modules.Count; ++i)
                    {
                        switch(body.Modules.Modules[i].Type)
                        {
                            case ModuleType.MTypeMMI: 
                                // MMI modules are sorted by subtype. MMIStructure is not listed
                                // and falls to default, so a package whose only MMI module is
                                // MMIStructure sets no flag here even though HasMMIModules counts
                                // it.
                                switch(body.Modules.Modules[i].SubType)
                                {
                                    case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                                    case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                                    case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                                    case VallaNexEnums.MMIModuleSubtype.Program:
                                    case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                                    case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                                    case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                                    case VallaNexEnums.MMIModuleSubtype.FontsModule:
                                    case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                                        ret.MMI = true;
                                        break;  
                                    case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                                    case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                                        ret.Playlist = true;
                                        break;
                                    case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                                    case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                                        ret.Languages = true;
                                        break;  
                                    case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                                    case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                                    case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                                    case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                                    case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                                    case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                                    case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                                    case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                                         ret.Database = true;
                                        break;  
                                    case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                                        ret.Planogram = true;  
                                        break;  
                                    case VallaNexEnums.MMIModuleSubtype.CPUModule:
                                    case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                                        ret.Firmware = true;  
                                        break;  
                                    case VallaNexEnums.MMIModuleSubtype.Unknown:
                                    case VallaNexEnums.MMIModuleSubtype.Free:
                                    case VallaNexEnums.MMIModuleSubtype.Free1:
                                        ret.Unknown = true;  
                                        break;  
                                    default:
                                        break;
                                }
                                break;
                            // The setup module sets its own flag regardless of subtype.
                            case ModuleType.MTypeSetup:
                                ret.Setup = true;
                                break;
                            // Flex and CPU modules count as firmware, the same as the CPU and
                            // machine board MMI subtypes above.
                            case ModuleType.MTypeFlex:
                            case ModuleType.MTypeCPU:                                
                                ret.Firmware = true;
                                break;
                            // These top-level types are reported as Unknown here, while
                            // HasFirmwareModules counts them as firmware because it only excludes
                            // MMI and Setup types.
                            case ModuleType.MTypeApplication:
                            case ModuleType.MTypeProgram:
                            case ModuleType.MTypeStartupPictures:
                            case ModuleType.MTypeAnimationsArchive:
                            case ModuleType.MTypePicturesArchive:
                            case ModuleType.MTypeFontsArchive:
                            case ModuleType.MTypeDatabaseArchive:
                                ret.Unknown = true; 
                                break;
                            default:
                                break;
                        }
                    }
                }
                return ret;
            }
        }
        public string FilePath 
        { 
            get { return this.filePath; } 
            set { this.filePath = value; } 
        }
        public string SourceBinFullName
        {
            get 
            {
                string ret = "";
                if (this.body != null)
                    ret = this.body.SourceBinFullName;
                return ret;
            } 
            set 
            {
                if(this.body == null)
                    this.body = new PackageStructure_Body();
                this.body.SourceBinFullName = value;
            }
        }
        public string SafeBoxName
        {
            get 
            {
                string ret = "";
                if (this.body != null)
                    ret = this.body.SafeBoxName;
                return ret;
            }
            set
            {
                if (this.body == null)
                    this.body = new PackageStructure_Body();
                this.body.SafeBoxName = value;
            }
        }
        public bool HasFirmwareModules
        {
            get    
            {
                bool ret = false;
                // Check if there is at least one module which isn't a supported MMI module and the setup module
                if (this.body != null && this.body.Modules != null && this.body.Modules.Modules != null)
                    foreach (PackageStructure_Module module in this.body.Modules.Modules)
                    {
                        // Any module type other than MMI and Setup counts, including MTypeProgram
                        // or MTypeDatabaseArchive, and one match is enough to end the scan.
                        if (module.Type != ModuleType.MTypeMMI && module.Type != ModuleType.MTypeSetup)
                        {
                            ret = true;
                            break;
                        }
                    }
                return ret;
            }
        }
        public bool HasSetupModule
        {
            get
            {
                bool ret = false;
                // Check if there is a Setup Module
                if (this.body != null && this.body.Modules != null && this.body.Modules.Modules != null)
                    foreach (PackageStructure_Module module in this.body.Modules.Modules)
                    {
                        // Only the module type is checked, so a setup module with any subtype
                        // counts.
                        if (module.Type == ModuleType.MTypeSetup)
                        {                           
                            ret = true;
                            break;
                        }
                    }
                return ret;
            }
        }
        public bool HasMMIModules
        {
            get
            {
                bool ret = false;
                // Check if there is at least one supported MMI module
                if (this.body != null && this.body.Modules != null && this.body.Modules.Modules != null)
                    foreach (PackageStructure_Module module in this.body.Modules.Modules)
                    {
                        // Only the MMIStructure subtype marks MMI content; other MMI subtypes such
                        // as ProgramModule or FontsArchive leave this false.
                        if (module.Type == ModuleType.MTypeMMI && module.SubType == VallaNexEnums.MMIModuleSubtype.MMIStructure)
                        {
                            ret = true;
                            break;
                        }
                    }
                return ret;
            }
        }
        public bool HasPlaylistModules
        {
            get
            {
                bool ret = false;
                // Check if there is at least one supported MMI module
                if (this.body != null && this.body.Modules != null && this.body.Modules.Modules != null)
                    foreach (PackageStructure_Module module in this.body.Modules.Modules)
                    {
                        // Only PlaylistSettings counts; a package holding just PlaylistArchive
                        // reports no playlist here.
                        if (module.Type == ModuleType.MTypeMMI && module.SubType == VallaNexEnums.MMIModuleSubtype.PlaylistSettings)
                        {
                            ret = true;
                            break;
                        }
                    }
                return ret;
            }
        }
        public bool HasDatabaseModules
        {
            get
            {
                bool ret = false;
                // Check if there is at least one supported MMI module
                if (this.body != null && this.body.Modules != null && this.body.Modules.Modules != null)
                    foreach (PackageStructure_Module module in this.body.Modules.Modules)
                    {
                        // Only DatabaseStructure counts; product or category archives without it
                        // leave this false.
                        if (module.Type == ModuleType.MTypeMMI && module.SubType == VallaNexEnums.MMIModuleSubtype.DatabaseStructure)
                        {
                            ret = true;
                            break;
                        }
                    }
                return ret;
            }
        }
        public GigaTouchGlobal.PackageFormat PackageType
        {
            get
            {
                // Each Has* property scans the module list again, so one call can walk it several
                // times. Worked case: MMI/MMIStructure, MMI/PlaylistSettings and a setup module
                // give no firmware, setup yes, MMI yes, playlist yes, database no, so
                // Backup_MMIPllStp.
                GigaTouchGlobal.PackageFormat ret = GigaTouchGlobal.PackageFormat.None;
                // Firmware takes precedence: setup and MMIStructure are not checked in this
                // branch, and database is only checked when a playlist is present, so firmware
                // plus DatabaseStructure without PlaylistSettings gives FWUpdate_MMIFW.
                if (this.HasFirmwareModules)
                {
                    if (this.HasPlaylistModules)
                    {
                        if (this.HasDatabaseModules)
                            ret = GigaTouchGlobal.PackageFormat.FWUpdate_MMIPllDBFW;
                        else
                            ret = GigaTouchGlobal.PackageFormat.FWUpdate_MMIPllFW;
                    }
                    else
                        ret = GigaTouchGlobal.PackageFormat.FWUpdate_MMIFW;
                }
                else
                {
                    // With a setup module but no MMIStructure the result is plain Setup, even if
                    // playlist or database modules are present.
                    if (this.HasSetupModule)
                    {
                        if (this.HasMMIModules)
                        {
                            if (this.HasPlaylistModules)
                            {
                                if (this.HasDatabaseModules)
                                    ret = GigaTouchGlobal.PackageFormat.Backup_MMIPllStpDB;
                                else
                                    ret = GigaTouchGlobal.PackageFormat.Backup_MMIPllStp;
                            }
                            else
                                ret = GigaTouchGlobal.PackageFormat.Backup_MMIStp;
                        }
                        else
                        {
                            ret = GigaTouchGlobal.PackageFormat.Setup;
                        }
                    }
                    else
                    {
                        if (this.HasMMIModules)
                        {
                            if (this.HasPlaylistModules)
                            {
                                if (this.HasDatabaseModules)
                                    ret = GigaTouchGlobal.PackageFormat.MMIPllDb;
                                else
                                    ret = GigaTouchGlobal.PackageFormat.MMIPll;
                            }
                            else
                                ret = GigaTouchGlobal.PackageFormat.MMI;
                        }
                        else
                        {
                            // Without MMIStructure, playlist wins over database, so a package
                            // holding both gives Pll.
                            if (this.HasPlaylistModules)
                                ret = GigaTouchGlobal.PackageFormat.Pll;
                            else if (this.HasDatabaseModules)
                                ret = GigaTouchGlobal.PackageFormat.DB;
                            else
                                ret = GigaTouchGlobal.PackageFormat.None;
                        }                            
                    }
                }
                return ret;
            }
        }
        #region Constructors
		public PackageStructure()
		{	
			Init_PackageStructure( null );		
		}
		
        public PackageStructure( PackageStructure_Body pBody )
		{	
			Init_PackageStructure( pBody );		
		}
		
		/// <summary>
		/// A non-null body is always stored, either built from pBody or empty, so the properties
		/// and Save work right after construction. A failure to build the serializer is only
		/// logged, and ser stays null.
		/// </summary>
		private void Init_PackageStructure( PackageStructure_Body pBody ) 
		{	
            if (pBody != null)  this.body = new PackageStructure_Body(pBody);
            else                this.body = new PackageStructure_Body();
            // Creazione instanza del serializzatore
			try 	
            {
                ser = new XmlSerializer(typeof(PackageStructure_Body));
            }
            catch (Exception ex) 
            { 
              GigaTouchGlobal.WriteException( ex );	
            }	
		}
		
		/// <summary>
		/// Only the body is taken from pCopy; filePath keeps its "" default and the serializer is
		/// built anew. A null pCopy behaves like the parameterless constructor.
		/// </summary>
		public PackageStructure( PackageStructure pCopy )		
		{		
			if( pCopy != null )
            {                
				this.body = new PackageStructure_Body( pCopy .body );                
                try
                {
                    ser = new XmlSerializer(typeof(PackageStructure_Body));
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException( ex );
                }
            }
			else			
				Init_PackageStructure( null );
		}
		
	    #endregion

		#region Methods
				
        public override string ToString()
		{
			// Level 0 here means the body is rendered at level 1.
			return ToString( 0 );
		}
		
		/// <summary>
		/// The body is printed one level deeper than tabLevel; the result is "" when there is no
		/// body.
		/// </summary>
		public string ToString( int tabLevel )
		{
			string ret = "";
			if(body != null)
			{
				ret = this.body .ToString( tabLevel + 1 );
			}			
			return ret;
		}
		
		/// <summary>
		/// pPath becomes the working folder before any check, so it stays set even when the call
		/// fails.
		/// </summary>
		public GigaTouchGlobal.RetCodes Open( string pPath )
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;			
			this.filePath = pPath;			
            try
            {
                // The encrypted file is preferred; a readable file beside it is overwritten by the
                // decrypted one during Load.
                if (System.IO.File.Exists(this.filePath + "\\" + this.encryptedFileName))
                    ret = this.Load();
                else
                {
                    if (System.IO.File.Exists(this.filePath + "\\" + this.readableFileName))
                    {
                        // With only the readable file present, Load goes through Decrypt, which
                        // encrypts that file first and then reads it, so an encrypted copy exists
                        // afterward.
                        ret = this.Load(); // Load And Encrypt
                    }
                    else
                    {
                        // With neither file present, the current body (empty unless one was passed
                        // to a constructor) is saved. A successful save is reported as
                        // FileDoesNotExist so the caller can tell a new file from an opened one.
                        ret = this.Save();          // Create the Encrypted file
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                            ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;         // tell the caller that this was created and if he is creating an empty one he can go ahead         
                    }
                }
			}
             catch(Exception ex)
			{
                // Any exception is logged and its code returned in place of a load or save result.
                ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}
		
		/// <summary>
		/// Serialize must succeed first because Encrypt reads the readable file it writes. The
		/// readable file is deleted before this returns.
		/// </summary>
		public GigaTouchGlobal.RetCodes Save()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            ret = this.Serialize();
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                ret = this.Encrypt();			
            // The readable file is deleted whether or not serializing or encrypting succeeded, and
            // the result of that deletion does not change ret.
            SystemUtil.DeleteFile(this.filePath + "\\" + readableFileName);
			return ret;
		}
		
	    private GigaTouchGlobal.RetCodes Serialize()
		{
			System.Xml.XmlWriter w = null;
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The folder is created when missing so the XmlWriter below can create the file.
                if (!SystemUtil.PathExists(this.filePath))
                    SystemUtil.CreateFolder(this.filePath, false, true);

                // A stale readable file is removed first; if that fails, the failing code is
                // returned and nothing is written.
                if (SystemUtil.PathExists(this.filePath + "\\" + readableFileName))
                    ret = SystemUtil.DeleteFile(this.filePath + "\\" + readableFileName);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    // CloseOutput makes w.Close release the file stream too, so the file can be
                    // encrypted and deleted afterward.
                    settings.CloseOutput = true;
                    w = System.Xml.XmlWriter.Create(this.filePath + "\\" + readableFileName, settings);
                    ser.Serialize(w, this.body);
                    w.Close();
                    // The result of setting permissions becomes the return value, so a permission
                    // failure also makes Save skip encryption.
                    ret = SystemUtil.SetEveryonePermission(this.filePath + "\\" + readableFileName);
                }
			}
            catch (System.Exception ex)
			{
                // The writer is closed on failure so the half-written file is not held open when
                // Save tries to delete it.
                if (w != null && w.WriteState != System.Xml.WriteState.Closed)
                    w.Close();
                ret = GigaTouchGlobal.WriteException(ex);
			}
            finally
			{
				w = null;
			}
			return ret;
		}

        private GigaTouchGlobal.RetCodes Encrypt()
		{					
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;	
            string cryptoKey = "";
			try
            {                
                // An old encrypted file is removed before the new one is written; if that fails,
                // nothing else is done.
                if (System.IO.File.Exists(filePath + "\\" + encryptedFileName))
                    ret = SystemUtil.DeleteFile(filePath + "\\" + encryptedFileName);
                // When the readable file is missing, Save is called, which serializes and comes
                // back into Encrypt. The nested Save encrypts and also deletes the readable file,
                // so the check below then finds no file and the nested result is returned.
                if (ret == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FileExists(this.filePath + "\\" + readableFileName))
                    ret = this.Save();
                if (ret == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(this.filePath + "\\" + readableFileName))
                {
                    // The key comes from CryptographyManager; both Encrypt and Decrypt use this
                    // same property.
                    cryptoKey = GigaTouch.GTGlobal.CryptographyManager.PackageStructureEncryptionKey;
                    ret = GigaTouch.GTGlobal.CryptographyManager.EncryptFile(this.filePath + "\\" + readableFileName, this.filePath + "\\" + encryptedFileName, cryptoKey);
                }
			}
            catch(Exception ex)
			{
                ret = GigaTouchGlobal.WriteException(ex);
			}
            return ret;        
		}
		
		public GigaTouchGlobal.RetCodes Load()
		{			
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;			
            // Deserialize only runs after a successful decrypt, because it reads the readable file
            // that Decrypt writes.
            ret = this.Decrypt();
            if (ret == GigaTouchGlobal.RetCodes.Ok)            
                ret = this.Deserialize();            
             // The readable file is removed even when decrypting or deserializing failed, so only
             // the encrypted file is left.
             SystemUtil.DeleteFile(this.filePath + "\\" + readableFileName);
			return ret;
		}

        private GigaTouchGlobal.RetCodes Decrypt()
        {            
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;            
            string cryptoKey = "";            
            try
            {                
                if (SystemUtil.FileExists(this.filePath + "\\" + encryptedFileName))
                {                    
                    // A leftover readable file is deleted first so the decrypted output replaces
                    // it.
                    if (SystemUtil.FileExists(this.filePath + "\\" + readableFileName))
                        ret = SystemUtil.DeleteFile(this.filePath + "\\" + readableFileName);                    
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {		
                        cryptoKey = GigaTouch.GTGlobal.CryptographyManager.PackageStructureEncryptionKey;
                        ret = GigaTouch.GTGlobal.CryptographyManager.DecryptFile(filePath + "\\" + encryptedFileName, filePath + "\\" + readableFileName, cryptoKey);
                    }
                }
                else
                {
                    // With only the readable file, it is encrypted and left in place for
                    // Deserialize to read. When neither file exists, Ok is returned and
                    // Deserialize then fails to open the file, returning the logged exception
                    // code.
                    if (SystemUtil.FileExists(this.filePath + "\\" + readableFileName))
                        ret = Encrypt();
                }                
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
		
	    private GigaTouchGlobal.RetCodes Deserialize()
		{        
            System.Xml.XmlReader r;
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
			{
                settings.CloseInput = true;
                r = System.Xml.XmlReader.Create(this.filePath + "\\" + readableFileName, settings);
                // The body is replaced by an empty instance before reading, so if deserializing
                // throws, the structure is left with that empty body and not the one it had
                // before.
                this.body = new PackageStructure_Body();
                this.body = (PackageStructure_Body)ser.Deserialize(r);
                r.Close();
			}
            catch (System.Exception ex)
			{
                ret = GigaTouchGlobal.WriteException(ex);   
            }
            finally
			{
				r = null;				
			}
            return ret;
		}
		
		public GigaTouchGlobal.RetCodes Close()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			// Only the serializer is dropped; later Save or Load calls then fail inside their try
			// blocks and return the code from WriteException.
			ser = null;
			return ret;
		}
		
		/********************** Body Methods ******************/
        public GigaTouchGlobal.RetCodes AddModule( PackageStructure_Module pModule )
        {
			// A missing body is created first; the result is whatever the body's AddModule
			// returns.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			if( this.body == null )
				this.body = new PackageStructure_Body();
            if( this.body != null )
            	return this.body .AddModule( pModule );
			return ret;

        }
        public int GetModuleIndex(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            int ret = -1;
            if (this.body != null && this.body.Modules != null && this.body.Modules.Modules != null)
                ret = this.body.Modules.Modules.FindIndex(delegate(PackageStructure_Module mod) { return (mod.SubType == pSubType); });                
            return ret;
        }
        public PackageStructure_Module GetModule(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            PackageStructure_Module ret = null;
            int index = this.GetModuleIndex(pSubType);
            // -1 from GetModuleIndex means no match or no module list, and then null is returned
            // without touching body.
            if (index != -1)
                ret = this.body.Modules.Modules[index];
            return ret;
        }
	    #endregion
	}  
}
