/*
 * Keeps the product database in memory and stores it on disk as an encrypted file, with a plain
 * XML copy in a temporary folder as the go-between. Saving serializes the in-memory object to the
 * temporary XML and then encrypts that into the database folder. Loading decrypts back to the
 * temporary XML, deserializes it and then deletes the plain copy. An instance moves through Open,
 * Load, optional edits and checks, Save and Close. Private flags for opened, loaded and edited
 * decide which of these calls go ahead, while the status field records the current step for
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;


using static GigaTouch.GigaTouchGlobal;


namespace GigaTouch.DatabaseGT
{
  public class XmlDatabaseGT
  {
    private XmlDatabaseGT_DatabaseGT databaseGT;

    public XmlDatabaseGT_DatabaseGT DatabaseGT
    {
      get { return databaseGT; }
      set { databaseGT = value; }
    }

    /// <summary>
    /// Progress marker: each operation sets an in-progress value first and advances it only on
    /// success, so after a failure it keeps the in-progress value, for example Saving.
    /// </summary>
    private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
    public GigaTouchGlobal.XmlStatus Status
    {
      get { return status; }
    }

    /// <summary>
    /// Stays at the platform default until a load finds an encoding in the XML declaration.
    /// </summary>
    private Encoding encoding = Encoding.Default;

    public Encoding Encoding
    {
      get { return encoding; }
    }

    /// <summary>
    /// Set by a successful Open, a successful Load and SetEdited(true) respectively; Close clears
    /// all three, and a successful Save clears only the edited flag.
    /// </summary>
    private bool statusOpened;
    private bool statusLoaded;
    private bool statusEdited;

    public bool IsEdited
    {
      get { return statusEdited; }
    }

    /// <summary>
    /// Created in Init, cleared by Close and created again on demand by Serialize and Deserialize,
    /// so an instance whose serializer failed to build or was closed can still save and load.
    /// </summary>
    private XmlSerializer ser;


    public XmlDatabaseGT()
    {
      Init_XmlDatabaseGT(null);
    }

    public XmlDatabaseGT(XmlDatabaseGT_DatabaseGT pDatabaseGT)
    {
      Init_XmlDatabaseGT(pDatabaseGT);
    }

    /// <summary>
    /// An exception while building the serializer is only logged; status still reaches Created.
    /// </summary>
    private void Init_XmlDatabaseGT(XmlDatabaseGT_DatabaseGT pDatabaseGT)
    {
      status = GigaTouchGlobal.XmlStatus.Creating;
      if (pDatabaseGT != null)
        databaseGT = new XmlDatabaseGT_DatabaseGT(pDatabaseGT);
      else
        databaseGT = new XmlDatabaseGT_DatabaseGT();

      try
      {
        ser = new XmlSerializer(typeof(XmlDatabaseGT_DatabaseGT));
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }

      status = GigaTouchGlobal.XmlStatus.Created;
    }

    /// <summary>
    /// Copies the database object through its copy constructor but not the serializer, which
    /// Serialize or Deserialize create when first needed; the status flags start cleared.
    /// </summary>
    public XmlDatabaseGT(XmlDatabaseGT pCopy)
    {
      status = GigaTouchGlobal.XmlStatus.Creating;
      if (pCopy != null)
      {
        if (pCopy.DatabaseGT != null)
          databaseGT = new XmlDatabaseGT_DatabaseGT(pCopy.DatabaseGT);
        else
          databaseGT = new XmlDatabaseGT_DatabaseGT();
        status = GigaTouchGlobal.XmlStatus.Created;
      }
      else
        Init_XmlDatabaseGT(null);
    }

    public override string ToString()
    {
      return ToString(0);
    }

    public string ToString(int tabLevel)
    {
      string result = "";

      if (databaseGT != null)
      {
        result += databaseGT.ToString(tabLevel + 1);
      }

      return result;
    }

    /// <summary>
    /// Checks the temporary plain XML, which is present after Open's decrypt but deleted at the end
    /// of Load. Checker codes missing from the switch leave the result Ok, and status becomes
    /// CheckedSyntax only on Ok.
    /// </summary>
    public RetCodes IsValidSyntax(SyntaxChecker xmlChecker, out List<string> errorMessages)
    {
      RetCodes result = RetCodes.Ok;
      SyntaxChecker.SyntaxRetCodes xmlCheckerResult = SyntaxChecker.SyntaxRetCodes.Ok;

      status = XmlStatus.CheckingSyntax;

      errorMessages = new List<string>();


      //check if DatabaseGT xml is consistent with its architecture

      xmlChecker.XmlFile = SystemUtil.GetFileName_noExt("tmpDatabaseGT.xml");
      xmlChecker.XmlPath = PathManager.TemporaryDatabaseGTPath;
      xmlCheckerResult = xmlChecker.CheckXmlSyntax(out errorMessages);

      switch (xmlCheckerResult)
      {
        case SyntaxChecker.SyntaxRetCodes.Ok:
          result = RetCodes.Ok;
          break;

        case SyntaxChecker.SyntaxRetCodes.Exception:
          result = RetCodes.Exception;
          break;

        case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
          result = RetCodes.SyntaxCheckFailed;
          break;
      }

      if (result == RetCodes.Ok)
        status = XmlStatus.CheckedSyntax;

      return result;
    }

    /// <summary>
    /// Same pattern against the DatabaseGT schema in the XsdSchemas folder under the resource path;
    /// a missing schema file is reported separately as SchemaFileNotFound.
    /// </summary>
    public RetCodes IsValidSchema(SchemaChecker xsdChecker, out List<string> errorMessages)
    {
      SchemaChecker.SchemaRetCodes xsdCheckerResult = SchemaChecker.SchemaRetCodes.Ok;
      RetCodes result = RetCodes.Ok;

      status = XmlStatus.CheckingSchema;

      errorMessages = new List<string>();


      //check if DatabaseGT xml is consistent to the given schema

      xsdChecker.XmlFile = SystemUtil.GetFileName_noExt("tmpDatabaseGT.xml");
      xsdChecker.XmlPath = PathManager.TemporaryDatabaseGTPath;
      xsdCheckerResult = xsdChecker.CheckXmlOnSchema("DatabaseGT", PathManager.ResourceFilesPath + "\\XsdSchemas", out errorMessages);

      switch (xsdCheckerResult)
      {
        case SchemaChecker.SchemaRetCodes.Ok:
          result = RetCodes.Ok;
          break;

        case SchemaChecker.SchemaRetCodes.Exception:
          result = RetCodes.Exception;
          break;

        case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
          result = RetCodes.SchemaCheckFailed;
          break;

        case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
          result = RetCodes.SchemaFileNotFound;
          break;
      }

      if (result == RetCodes.Ok)
        status = XmlStatus.CheckedSchema;

      return result;
    }

    public RetCodes IsValidLogic(out List<string> errorMessages)
    {
      int result = (int)RetCodes.Ok;

      status = XmlStatus.CheckingLogic;

      errorMessages = new List<string>();

      if (result == (int)RetCodes.Ok)
        status = XmlStatus.Ready;

      return (RetCodes)result;
    }


    /// <summary>
    /// Prepares the folders and the encrypted file, then decrypts it into the temporary folder.
    /// When the encrypted file is missing, only a super user with tmpDatabaseGT.xml in the database
    /// folder can rebuild it by copy, Everyone permission and encryption; anyone else gets
    /// FileDoesNotExist, and the decrypt step below is then skipped.
    /// </summary>
    public RetCodes Open(out List<string> errorMessages)
    {
      RetCodes result = RetCodes.Ok;

      status = XmlStatus.Opening;

      errorMessages = new List<string>();

      try
      {
        //Create "databaseGT" folder and empty, encrypted "DatabaseGT", if needed
        if (!SystemUtil.FolderExists(PathManager.DatabaseGTPath))
        {
          result = SystemUtil.CreateFolder(PathManager.DatabaseGTPath, true);
        }

        if (!SystemUtil.FolderExists(PathManager.TemporaryDatabaseGTPath))
        {
          result = SystemUtil.CreateFolder(PathManager.TemporaryDatabaseGTPath, true);
        }

        if (SystemUtil.FolderExists(PathManager.DatabaseGTPath))
        {
          if (!SystemUtil.FileExists(PathManager.DatabaseGTEncryptedFullName))
          {
            if (Program.SuperUser && SystemUtil.FileExists(PathManager.DatabaseGTPath + "\\tmpDatabaseGT.xml"))
            {
              result = SystemUtil.CopyFile(PathManager.TemporaryDatabaseGTPath, PathManager.DatabaseGTPath, "tmpDatabaseGT.xml");
              //Everyone permission needed when serializing!
              if (result == RetCodes.Ok)
                result = SystemUtil.SetEveryonePermission(PathManager.DatabaseGTPath + "\\tmpDatabaseGT.xml");
              if (result == RetCodes.Ok)
                result = Encrypt();
            }
            else
              result = RetCodes.FileDoesNotExist;
          }
        }
        else
          result = RetCodes.PathDoesNotExist;

        if (SystemUtil.FileExists(PathManager.DatabaseGTEncryptedFullName))
          result = Decrypt();
      }
      catch (Exception ex)
      {
        result = GigaTouchGlobal.WriteException(ex);
      }

      if (result == RetCodes.Ok)
      {
        status = XmlStatus.Opened;
        statusOpened = true;
      }
      else
      {
        // On failure the messages carry the problem and solution texts for the code; super users
        // also see the encrypted file path.
        if (Program.SuperUser)
          errorMessages.Add(PathManager.DatabaseGTEncryptedFullName);
        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result));
      }

      return result;
    }

    /// <summary>
    /// Needs a loaded database unless forced, and then writes only when edited unless forced:
    /// loaded, unedited and not forced gives SaveUnnecessary; not loaded and not forced gives
    /// Closed. Lists are sorted and LastEdited stamped before serializing, and the edited flag
    /// clears only when both serialize and encrypt succeed.
    /// </summary>
    public RetCodes Save(bool forceIfNotEdited = false)
    {
      RetCodes result = RetCodes.Ok;

      if (statusLoaded || forceIfNotEdited)
      {
        if (statusEdited || forceIfNotEdited)
        {
          Sort();

          databaseGT.LastEdited = System.DateTime.Now;

          result = Serialize();
          if (result == RetCodes.Ok)
            result = Encrypt();
        }
        else
          result = RetCodes.SaveUnnecessary;
      }
      else
        result = RetCodes.Closed;

      if (result == RetCodes.Ok)
        statusEdited = false;

      return result;
    }

    /// <summary>
    /// Deletes any old temporary XML first so the writer starts a fresh file; output is UTF-8,
    /// indented with one tab per level.
    /// </summary>
    private RetCodes Serialize()
    {
      Editors.XmlRawTextWriter writer = null;
      XmlWriterSettings setting = new XmlWriterSettings();
      RetCodes result = RetCodes.Ok;

      status = XmlStatus.Saving;

      try
      {
        if (File.Exists(PathManager.TemporaryDatabaseGTFullName))
          result = SystemUtil.DeleteFile(PathManager.TemporaryDatabaseGTFullName);

        if (result == RetCodes.Ok)
        {
          writer = new GigaTouch.Editors.XmlRawTextWriter(PathManager.TemporaryDatabaseGTFullName, System.Text.Encoding.UTF8);

          writer.Formatting = Formatting.Indented;
          writer.Indentation = 1;
          writer.IndentChar = '\t';

          if (ser == null)
            ser = new XmlSerializer(typeof(XmlDatabaseGT_DatabaseGT));
          ser.Serialize(writer, databaseGT);

          writer.Close();
        }
      }
      catch (Exception ex)
      {
        // Closes a writer the exception left open so its file handle is released.
        if (writer != null && writer.WriteState != WriteState.Closed)
          writer.Close();

        result = GigaTouchGlobal.WriteException(ex);
      }
      finally
      {
        writer = null;
      }
      if (result == RetCodes.Ok)
        status = XmlStatus.Ready;
      return result;
    }

    /// <summary>
    /// Replaces the encrypted file with an encryption of the temporary XML. If no temporary XML
    /// exists, Save(true) writes one from memory first; that nested Save runs Serialize and Encrypt
    /// itself, and this call then encrypts the file that is now present.
    /// </summary>
    private RetCodes Encrypt()
    {
      RetCodes result = RetCodes.Ok;

      string encryptionKey = "";

      try
      {
        //Delete old "databaseGT / DatabaseGT", if needed
        if (File.Exists(PathManager.DatabaseGTEncryptedFullName))
          result = SystemUtil.DeleteFile(PathManager.DatabaseGTEncryptedFullName);

        if (result == RetCodes.Ok && !SystemUtil.FileExists(PathManager.TemporaryDatabaseGTFullName))
          result = Save(true);

        //Encrypt new "tmpDatabaseGT/tmpDatabaseGT.xml" to "databaseGT/DatabaseGT", if needed
        if (result == RetCodes.Ok && SystemUtil.FileExists(PathManager.TemporaryDatabaseGTFullName))
        {
          encryptionKey = GigaTouch.GTGlobal.CryptographyManager.BinStructureEncryptionKey;
          result = GigaTouch.GTGlobal.CryptographyManager.EncryptFile(
        PathManager.TemporaryDatabaseGTFullName, PathManager.DatabaseGTEncryptedFullName, encryptionKey);
        }
      }
      catch (Exception ex)
      {
        result = GigaTouchGlobal.WriteException(ex);
      }

      return result;
    }

    /// <summary>
    /// Needs a successful Open. The encrypted file is decrypted again and deserialized; an older
    /// StructureVersion is raised to the current one and written back with Save(true), whose result
    /// does not change the returned code. The temporary XML is deleted on every path, success or
    /// not.
    /// </summary>
    public RetCodes Load()
    {
      RetCodes result = RetCodes.Ok;

      if (statusOpened)
      {
        result = Decrypt();
        if (result == RetCodes.Ok)
          result = Deserialize();
      }
      else
        result = RetCodes.Closed;

      if (result == RetCodes.Ok)
        statusLoaded = true;

      if (result == RetCodes.Ok && VersionManager.DatabaseGTVersionRequiresUpgrade(databaseGT.StructureVersion))
      {
        //upgrade serialized file
        databaseGT.StructureVersion = VersionManager.CurrentDatabaseGTVersion;
        Save(true);
      }

      SystemUtil.DeleteFile(PathManager.TemporaryDatabaseGTFullName);

      return result;
    }

    /// <summary>
    /// If the encrypted file is missing but the temporary XML exists, that XML is encrypted
    /// instead, rebuilding the encrypted file from it; with neither file the result is Ok and
    /// nothing happens.
    /// </summary>
    private RetCodes Decrypt()
    {
      RetCodes result = RetCodes.Ok;

      try
      {
        //Decrypt "databaseGT/DatabaseGT" to "tmpDatabaseGT/tmpDatabaseGT.xml", if needed
        if (SystemUtil.FileExists(PathManager.DatabaseGTEncryptedFullName))
        {
          if (SystemUtil.FileExists(PathManager.TemporaryDatabaseGTFullName))
            result = SystemUtil.DeleteFile(PathManager.TemporaryDatabaseGTFullName);

          if (result == RetCodes.Ok)
          {
            string encryptionKey = GigaTouch.GTGlobal.CryptographyManager.BinStructureEncryptionKey;
            result = GigaTouch.GTGlobal.CryptographyManager.DecryptFile(PathManager.DatabaseGTEncryptedFullName, PathManager.TemporaryDatabaseGTFullName, encryptionKey);
          }
        }
        else
          //safety wrong folder structure
          if (SystemUtil.FileExists(PathManager.TemporaryDatabaseGTFullName))
            result = Encrypt();
      }
      catch (Exception ex)
      {
        result = GigaTouchGlobal.WriteException(ex);
      }

      return result;
    }

    private RetCodes Deserialize()
    {
      XmlReader reader = null;
      XmlTextReader textReader;
      XmlReaderSettings setting = new XmlReaderSettings();

      RetCodes result = RetCodes.Ok;

      status = XmlStatus.Loading;

      try
      {
        setting.CloseInput = true;
        reader = XmlReader.Create(PathManager.TemporaryDatabaseGTFullName, setting);

        databaseGT = new XmlDatabaseGT_DatabaseGT();

        if (ser == null)
          ser = new XmlSerializer(typeof(XmlDatabaseGT_DatabaseGT));
        // The deserialized object replaces the fresh instance created just above; if Deserialize
        // throws, that empty instance stays in databaseGT.
        databaseGT = (XmlDatabaseGT_DatabaseGT)ser.Deserialize(reader);

        reader.Close();

        // Reopens the file only to read its first node, the XML declaration, whose Value is for
        // example version="1.0" encoding="utf-8". That gives UTF8, any other declared encoding
        // gives the default, and a declaration without an encoding leaves the field unchanged.
        textReader = new XmlTextReader(PathManager.TemporaryDatabaseGTFullName);
        textReader.DtdProcessing = DtdProcessing.Prohibit;
        textReader.Read();
        if (textReader.Value.ToLower().Contains("encoding="))
        {
          if (textReader.Value.ToLower().Contains("utf-8"))
            encoding = System.Text.Encoding.UTF8;
          else
            encoding = System.Text.Encoding.Default;
        }
        textReader.Close();
      }
      catch (Exception ex)
      {
        result = GigaTouchGlobal.WriteException(ex);
      }
      finally
      {
        if (reader != null)
          reader.Close();
        reader = null;
      }

      if (result == RetCodes.Ok)
        status = XmlStatus.Loaded;

      return result;
    }

    /// <summary>
    /// Drops the serializer and clears all three flags; the in-memory data stays, but Load, and
    /// Save unless forced, then return Closed.
    /// </summary>
    public RetCodes Close()
    {
      int result = 0;

      status = XmlStatus.Closing;

      ser = null;

      if (result == 0)
      {
        status = XmlStatus.Closed;
        statusOpened = false;
        statusLoaded = false;
        statusEdited = false;
      }

      return (RetCodes)result;
    }

    /// <summary>
    /// Only a loaded database in status Loaded, CheckedLogic or Ready becomes Ready; right after
    /// IsValidSyntax the status is CheckedSyntax, so this returns Fail.
    /// </summary>
    public RetCodes SetReady()
    {
      RetCodes result = RetCodes.Fail;

      if (statusLoaded)
      {
        switch (status)
        {
          case XmlStatus.Loaded:
          case XmlStatus.CheckedLogic:
          case XmlStatus.Ready:
            result = RetCodes.Ok;
            status = XmlStatus.Ready;
            break;
        }
      }

      return result;
    }

    public RetCodes SetEdited(bool pStateToSet)
    {
      RetCodes result = RetCodes.Fail;

      if (statusLoaded)
      {
        statusEdited = pStateToSet;
        result = RetCodes.Ok;
      }

      return result;
    }

    /// <summary>
    /// Sorts the four top-level lists in place with their own Sort and skips null lists.
    /// </summary>
    public RetCodes Sort()
    {
      RetCodes result = RetCodes.Fail;

      try
      {
        if (databaseGT != null)
        {
          if (databaseGT.Products != null)
            databaseGT.Products.Sort();
          if (databaseGT.Categories != null)
            databaseGT.Categories.Sort();
          if (databaseGT.Messages != null)
            databaseGT.Messages.Sort();
          if (databaseGT.Pictures != null)
            databaseGT.Pictures.Sort();
        }
      }
      catch (Exception ex)
      {
        result = GigaTouchGlobal.WriteException(ex);
      }

      return result;
    }

    /// <summary>
    /// These lookups return the first match, or null when none matches, and FindIndex gives -1;
    /// categories looked up by code match on CodeGT.
    /// </summary>
    public XmlDatabaseGT_Machine GetMachine(string pType)
    {
      return DatabaseGT.Machines.Machines.Find(m => m.MachineType == pType);
    }

    public XmlCommon_Product GetProduct(int pId)
    {
      return DatabaseGT.Products.Products.Find(p => p.Id == pId);
    }

    public XmlCommon_Product GetProduct(string pCode)
    {
      return DatabaseGT.Products.Products.Find(p => p.Code == pCode);
    }

    public int GetProductIndex(string pCode)
    {
      return DatabaseGT.Products.Products.FindIndex(p => p.Code == pCode);
    }

    public XmlCommon_Category GetCategory(int pId)
    {
      return DatabaseGT.Categories.Categories.Find(c => c.Id == pId);
    }

    public XmlCommon_Category GetCategory(string pCode)
    {
      return DatabaseGT.Categories.Categories.Find(c => c.CodeGT == pCode);
    }

    public XmlCommon_Message GetMessage(int pId)
    {
      return DatabaseGT.Messages.Messages.Find(m => m.Id == pId);
    }

    public XmlCommon_Picture GetPicture(int pId)
    {
      return DatabaseGT.Pictures.Pictures.Find(p => p.Id == pId);
    }

    /// <summary>
    /// Passes both the database and the temporary folders to the database object; with no database
    /// object it returns Ok without doing anything.
    /// </summary>
    public RetCodes LoadPictures(string pMachineType)
    {
      RetCodes result = RetCodes.Ok;

      try
      {
        if (databaseGT != null)
          result = databaseGT.LoadPictures(pMachineType, PathManager.DatabaseGTPath, PathManager.TemporaryDatabaseGTPath);
      }
      catch (Exception ex)
      {
        result = GigaTouchGlobal.WriteException(ex);
      }

      return result;
    }


    /// <summary>
    /// Only checks that the folder exists and returns FolderDoesNotExist otherwise;
    /// pStructureVersion is always null on return.
    /// </summary>
    public static RetCodes ForceVersionRead_DatabaseGT(string pDatabaseXmlPath, out FlexibleVersion pStructureVersion)
    {
      RetCodes result = RetCodes.Ok;

      pStructureVersion = null;

      if (!SystemUtil.FolderExists(pDatabaseXmlPath))
        result = RetCodes.FolderDoesNotExist;

      return result;
    }
  }
}
