/*
 * Keeps a BinStructure_Body in memory and stores it in a folder as an encrypted XML file, with a
 * readable XML file used only as a step in between. Saving serializes the body to the readable
 * file, encrypts that into the encrypted file and then deletes the readable one. Loading runs the
 * other way: it decrypts to the readable file, deserializes it and deletes it again. Open chooses
 * between saving and loading based on which file is present. All steps share filePath and the
 * serializer ser, so the folder must be set through Open or FilePath before Save or Load, and
 * Close clears ser.
 */
using System;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.Package 
{
    /////////////////////////////////////////////////////////////////////
    //BinStructure
    public class BinStructure
    {
        #region Properties
            /// <summary>
            /// Never null after construction, because Init_BinStructure always creates a body; the
            /// null checks in the wrappers below fall back to false or "" if it is ever null.
            /// </summary>
            private BinStructure_Body body;
            public bool IsObsolete
            {
                get
                {
                    bool ret = false;
                    if (body != null)
                    {
                        ret = body.IsObsolete;
                    }
                    return ret;
                }
            }

            /// <summary>
            /// The getter hands out the live instance, so callers can change it in place, while the
            /// setter stores a copy made by the BinStructure_Body copy constructor, so later
            /// changes to the assigned object are not seen here.
            /// </summary>
            public BinStructure_Body Body
            {
                get
                {
                    return body;
                }
                set
                {
                    body = new BinStructure_Body(value);
                }
            }
	
            /// <summary>
            /// Holds the folder, not a file; both file names are appended to it with a backslash.
            /// </summary>
            private string filePath = "";
            public string FilePath
            {
                get 
                { 
                    return filePath; 
                }
                set 
                { 
                    filePath = value; 
                }
            }
            
            /// <summary>
            /// The setter creates an empty body first when none exists, so assigning the name never
            /// fails on a null body.
            /// </summary>
            public string SourceBinFullName
            {
                get
                {
                    string ret = "";
                    if (body != null)
                    {
                        ret = body.SourceBinFullName;
                    }
                    return ret;
                }
                set
                {
                    if (body == null)
                    {
                        body = new BinStructure_Body();
                    }
                    body.SourceBinFullName = value;
                }

            }

            public string SafeBoxName
            {
                get
                {
                    string ret = "";
                    if (body != null)
                    {
                        ret = body.SafeBoxName;
                    }
                    return ret;
                }
                set
                {
                    if (body == null)
                    {
                        body = new BinStructure_Body();
                    }
                    body.SafeBoxName = value;
                }
            }

        #endregion Properties

        #region Private variables
            private XmlSerializer ser;
            /// <summary>
            /// Both names sit inside filePath, and each full path is built as filePath + "\\" +
            /// name.
            /// </summary>
            private string readableFileName = "BinStructure.xml";
            private string encryptedFileName = "BinStruct.xml";
        #endregion Private variables
 
        #region ctor
            public BinStructure()
            {
                Init_BinStructure(null);
            }
            public BinStructure(BinStructure_Body pBody)
            {
                Init_BinStructure(pBody);
            }
            /// <summary>
            /// Copies pBody instead of keeping the caller's reference; if the XmlSerializer cannot
            /// be built, the error is only logged and ser stays null, so later Serialize and
            /// Deserialize calls end in their catch blocks.
            /// </summary>
            private void Init_BinStructure(BinStructure_Body pBody)
            {
                if (pBody != null)
                {
                    body = new BinStructure_Body(pBody);
                }
                else
                {
                    body = new BinStructure_Body();
                }
                try
                {
                    ser = new XmlSerializer(typeof(BinStructure_Body));
                }
                catch ( Exception e )
                {
                    GigaTouchGlobal.WriteException(e);
                }
            }

            /// <summary>
            /// Both paths run Init_BinStructure, which builds the body and creates the serializer.
            /// </summary>
            public BinStructure(BinStructure pCopy)
            {
                // Init_BinStructure copies pCopy.Body again, so both objects end up with separate
                // bodies; filePath is not copied and stays "".
                if (pCopy != null)
                {
                    //Copy the Body
                    Init_BinStructure(pCopy.Body);
                }
                else
                {
                    Init_BinStructure(null);
                }
            }
        #endregion ctor

        #region ToString
            public override string ToString()
            {
                return ToString(0);
            }
            /// <summary>
            /// The body is written one tab level deeper than the level given, so ToString() writes
            /// the body at level 1; with no body the result is "".
            /// </summary>
            public string ToString(int tabLevel)
            {
                string retBuffer = "";

                if (body != null)
                {
                    retBuffer += body.ToString(tabLevel + 1);
                }
                return retBuffer;
            }
        #endregion ToString

        #region Open
            /// <summary>
            /// Stores pPath as the folder before any check, so the later Save or Load calls work in
            /// that folder.
            /// </summary>
            public GigaTouchGlobal.RetCodes Open(string pPath)
            {
                GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
                this.filePath = pPath;

                try
                {
                    //Controlla se trova il file Encrypted
                    if (File.Exists(filePath + "\\" + encryptedFileName) == false )
                    {
                        //Se non trova il file Encrypted, controlla se esiste Readable
                        if (File.Exists(filePath + "\\" + readableFileName) == false)
                        {
                            //Se non trova nemmeno il file readable, ne crea uno
                            rc = Save();
                            // A successful Save here has written the current body, which is empty
                            // for a new instance, and FileDoesNotExist is returned so callers can
                            // tell a newly created file from a loaded one; a failing Save passes
                            // its own code through.
                            if (rc == GigaTouchGlobal.RetCodes.Ok)
                            {
                                //Il file non esisteva ed èstato creato con successo
                                rc = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                            }
                        }
                        else
                        {
                            //Trova il file Readable
                            rc = Load();
                        }
                    }
                    else
                    {
                        //Trova il file Encrypted
                        rc = Load();
                    }
                }
                catch ( Exception e )
                {
                    // Any exception is turned into the code returned by WriteException, so Open
                    // reports errors through its result and does not throw them.
                    rc = GigaTouchGlobal.WriteException(e);
                }

                return rc;
            }
        #endregion Open

        #region Save
            //Save
            //This functions saves the serialized file, 
            //and Encrypts it
            public GigaTouchGlobal.RetCodes Save()
            {
                // Encryption runs only if serialization succeeded, and its code becomes the
                // result.
                GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

                //Serializza
                rc = Serialize();
                if (rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Memorizza codificato
                    rc = Encrypt();
                }

                //Remove ReadablefileName
                SystemUtil.DeleteFile(filePath + "\\" + readableFileName);

                // The readable file is deleted whatever rc is, and the result of that delete is
                // ignored, so only the encrypted file is meant to stay on disk.
                return rc;
            }
                private GigaTouchGlobal.RetCodes Serialize()
                {
                    XmlWriter xw = null;
                    XmlWriterSettings set = new XmlWriterSettings();
                    GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

                    try
                    {
                        //Before Create it, check if the folder exists
                        if (SystemUtil.PathExists(filePath) == false)
                        {
                            //Create folder
                            SystemUtil.CreateFolder(filePath, false, true);
                        }

                        //Create the readable File
                        //Elimina il vecchio file ReadableFileName se esiste
                        if (SystemUtil.PathExists(filePath + "\\" + readableFileName))
                        {
                            // If the old readable file cannot be deleted, rc is no longer Ok and
                            // nothing new is written.
                            rc = SystemUtil.DeleteFile(filePath + "\\" + readableFileName);
                        }

                        if (rc == GigaTouchGlobal.RetCodes.Ok)
                        {
                            set.Indent = true;
                            set.NewLineOnAttributes = false;
                            // CloseOutput makes xw.Close also close the file it opened, so the
                            // file is released before the permission change and before encryption
                            // reads it.
                            set.CloseOutput = true;
                            xw = XmlWriter.Create(filePath + "\\" + readableFileName, set);
                            ser.Serialize(xw, this.body);
                            xw.Close();

                            // The result of setting the permission becomes the result of
                            // Serialize, so a failure here is reported even though the XML was
                            // written.
                            rc = SystemUtil.SetEveryonePermission(filePath + "\\" + readableFileName);
                        }
                    }
                    catch (Exception e)
                    {
                        //Controlla se la w è ancora aperta
                        if (xw != null)
                        {
                            // Closes a writer left open by an exception so the readable file is
                            // not kept locked.
                            if (xw.WriteState != WriteState.Closed)
                            {
                                xw.Close();
                            }
                        }
                        rc = GigaTouchGlobal.WriteException(e);
                    }
                    finally
                    {
                        xw = null;
                    }

                    return rc;
                }

                private GigaTouchGlobal.RetCodes Encrypt()
                {
                    GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
                    string EncryptionKey = "";

                    try
                    {
                        //Elimina il vecchio file codificato
                        if (File.Exists(filePath + "\\" + encryptedFileName))
                        {
                            // The old encrypted file is removed first; if that fails, nothing is
                            // encrypted and the delete's code is returned.
                            rc = SystemUtil.DeleteFile(filePath + "\\" + encryptedFileName);
                        }
                        if (rc == GigaTouchGlobal.RetCodes.Ok)
                        {
                            //Controlla se il nel folder c'è il readableFile
                            if (SystemUtil.FileExists(filePath + "\\" + readableFileName) == false)
                            {
                                //Serializza il file Readability
                                rc = Save();
                            }
                            
                            // When the readable file was missing, the nested Save has already
                            // serialized, encrypted and deleted it again, so the check below finds
                            // no file and the encrypted file from that nested call is the result.
                            if (rc == GigaTouchGlobal.RetCodes.Ok)
                            {
                                if (SystemUtil.FileExists(filePath + "\\" + readableFileName) == true)
                                {
                                    //Crea il file Encrypted
                                    EncryptionKey = GTGlobal.CryptographyManager.BinStructureEncryptionKey;
                                    // The same key is read for Decrypt, so both directions use the
                                    // key held by the cryptography manager.
                                    rc = GTGlobal.CryptographyManager.EncryptFile(filePath + "\\" + readableFileName, filePath + "\\" + encryptedFileName, EncryptionKey);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        rc = GigaTouchGlobal.WriteException(e);
                    }
                    return rc;
                }
        #endregion Save

        #region Load
            //Load
            //Questa funzione deserializza il file, 
            //e Decodifica
            public GigaTouchGlobal.RetCodes Load()
            {
                // Deserialize runs only if Decrypt returned Ok, so a failed decryption leaves the
                // body as it was.
                GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
                
                //Decodifica
                rc = Decrypt();
                if (rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Deserializza
                    rc = Deserialize();
                }

                //Remove ReadablefileName
                SystemUtil.DeleteFile(filePath + "\\" + readableFileName);

                // As in Save, the readable file is removed after loading and the delete result is
                // not checked.
                return rc;
            }
                    
                private GigaTouchGlobal.RetCodes Decrypt()
                {
                    GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
                    string EncryptionKey = "";

                    try
                    {
                        // When the encrypted file exists it wins: any readable file is deleted and
                        // rebuilt from the encrypted one, so stale readable content is never
                        // deserialized.
                        if (SystemUtil.FileExists(filePath + "\\" + encryptedFileName) == true)
                        {
                            //Cancella il File in chiaro se esiste
                            if (SystemUtil.FileExists(filePath + "\\" + readableFileName) == true)
                            {
                                rc = SystemUtil.DeleteFile(filePath + "\\" + readableFileName);
                            }
                            if (rc == GigaTouchGlobal.RetCodes.Ok)
                            {
                                //Decrypta il file Encrypted
                                EncryptionKey = GTGlobal.CryptographyManager.BinStructureEncryptionKey;
                                rc = GTGlobal.CryptographyManager.DecryptFile(filePath + "\\" + encryptedFileName, filePath + "\\" + readableFileName, EncryptionKey);
                            }
                        }
                        else
                        {
                            // With only the readable file present, it is encrypted and kept, and
                            // Deserialize then reads that same readable file.
                            if (SystemUtil.FileExists(filePath + "\\" + readableFileName) == true)
                            {
                                //C'è solo il filese delle readability, lo transforma in encrypted
                                rc = Encrypt();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        rc = GigaTouchGlobal.WriteException(e);
                    }
                    return rc;
                }

                private GigaTouchGlobal.RetCodes Deserialize()
                {
                    XmlReader rd = null;
                    XmlReaderSettings s = new XmlReaderSettings();
                    GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

                    try
                    {
                        s.CloseInput = true;
                        rd = XmlReader.Create(filePath + "\\" + readableFileName, s);
                            // The body is replaced before deserializing, so if Deserialize throws,
                            // the previous content is lost and an empty body remains; if
                            // XmlReader.Create throws, the body is not touched.
                            this.body = new BinStructure_Body();
                            this.body = (BinStructure_Body)ser.Deserialize(rd);
                        rd.Close();
                    }
                    catch ( Exception e )
                    {
                        // Closing here releases the readable file so the delete in Load can remove
                        // it.
                        if (rd != null)
                        {
                            rd.Close();
                        }
                        rc = GigaTouchGlobal.WriteException(e);
                    }
                    finally
                    {
                        rd = null;
                    }
                    
                    return rc;
                }
         #endregion Load

        #region Close
            /// <summary>
            /// Only drops the serializer; after this call Save and Load fail inside their catch
            /// blocks, until a new instance is built. The result is zero cast to RetCodes.
            /// </summary>
            public GigaTouchGlobal.RetCodes Close()
            {
                int rc = 0;

                ser = null;

                return (GigaTouchGlobal.RetCodes)rc;
            }
        #endregion Close

        #region AddModule
            /// <summary>
            /// Creates an empty body when there is none and passes the module to
            /// BinStructure_Body.AddModule, whose code is returned; nothing is written to disk
            /// until Save.
            /// </summary>
            public GigaTouchGlobal.RetCodes AddModule(BinStructure_Module pModule)
            {
                GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

                if (body == null)
                {
                    body = new BinStructure_Body();
                }

                if (body != null)
                {
                    rc = body.AddModule(pModule);
                }

                return rc;
            }
        #endregion AddModule
    }
    //BinStructure
    /////////////////////////////////////////////////////////////////////
}
