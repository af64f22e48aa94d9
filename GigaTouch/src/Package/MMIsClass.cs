/*
 * Keeps a list of packages in one XML file, and loads, creates and rewrites that file through
 * XmlSerializer. MMIsXml is the serialized shape: a FileVersion attribute plus repeated MMI
 * elements. MMIs owns one MMIsXml instance, the file path, and a serializer built once in the
 * constructor. Open writes an empty list when the file is missing and then loads the file. If the
 * stored version differs from the running version, Open stamps the new version and calls SaveMMIs
 * with force set. SaveMMIsList writes the list file itself, while SaveMMIs asks the listed
 * packages to save themselves.
 */
using System;
using System.Collections.Generic;
using Control = System.Windows.Forms.Control;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    [XmlRoot("MMIs")]
    public class MMIsXml
    {
        /// <summary>
        /// Held as a FlexibleVersion and exposed to XML only as a string through FileVersionString;
        /// FileVersion is marked XmlIgnore so the value is not written twice.
        /// </summary>
        GTGlobal.FlexibleVersion fileVersion;

        List<Package> mmiList;

        [XmlAttribute("FileVersion")]
        public string FileVersionString
        {
            get
            {
                string fileVersionString = "";

                // A null version serializes as an empty attribute value instead of calling
                // ToString on null.
                if (fileVersion != null)
                {
                    fileVersionString = fileVersion.ToString();
                }

                return fileVersionString;
            }
            set
            {
                // Goes through the FileVersion setter, so the parsed string becomes the stored
                // version when the serializer reads the attribute.
                FileVersion = new GTGlobal.FlexibleVersion(value);
            }
        }

        [XmlIgnore]
        public GTGlobal.FlexibleVersion FileVersion
        {
            get { return (fileVersion); }
            set { fileVersion = value; }
        }

        [XmlElement("MMI")]
        public List<Package> MMIList
        {
            get { return (mmiList); }
            // Stores a copy of the given list, so later changes to the caller's list do not reach
            // this object; a null value makes the List constructor throw.
            set { mmiList = new List<Package>(value); }
        }

        /// <summary>
        /// Starts with the default version and an empty list, which is exactly what Open writes
        /// when no file exists; an exception here is logged, not rethrown.
        /// </summary>
        public MMIsXml()
        {
            try
            {
                fileVersion = GigaTouchGlobal.DefaultValue_Version;
                mmiList = new List<Package>();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }

    public class MMIs
    {
        /// <summary>
        /// Replaced wholesale by DeserializeConfig, so a list obtained earlier through MMIList is
        /// no longer the one that gets saved after a reload.
        /// </summary>
        MMIsXml mmisList = null;

        public GTGlobal.FlexibleVersion FileVersion
        {
            set
            {
                mmisList.FileVersion = value;
            }
            get
            {
                return (mmisList.FileVersion);
            }
        }

        public List<Package> MMIList
        {
            set
            {
                mmisList.MMIList = value;
            }
            get
            {
                return (mmisList.MMIList);
            }
        }

        /// <summary>
        /// Built once for MMIsXml and reused by every read and write.
        /// </summary>
        XmlSerializer ser;

        string fullFileName = "";
        public string FullFileName
        {
            get
            {
                return (fullFileName);
            }

            set
            {
                fullFileName = value;
            }
        }

        /// <summary>
        /// If anything here throws, the exception is only logged, and later calls find ser or
        /// mmisList still null.
        /// </summary>
        public MMIs()
        {
            try
            {
                fullFileName = GTGlobal.PathManager.MMIsFullName;
                
                mmisList = new MMIsXml();

                ser = new XmlSerializer(typeof(MMIsXml));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// An empty path falls back to the default location. Each step runs only while the previous
        /// one returned Ok, so a failure creating or reading the file skips the version update.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(bool CreateIfNotExists)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            GTGlobal.FlexibleVersion gtVersion;

            if (fullFileName == "")
            {
                fullFileName = GTGlobal.PathManager.MMIsFullName;
            }

            // A missing file is first written with an empty list, so the Load below always has a
            // file to read.
            if (!SystemUtil.PathExists(fullFileName))
            {
                mmisList = new MMIsXml();
                Ret_Code = SaveMMIsList(GigaTouchGlobal.SaveMode.Overwrite);
            }

            if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
            {
                Ret_Code = Load();
            }

            if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
            {
                gtVersion = GTGlobal.VersionManager.GTVersion;

                // The stored version is compared with the running one using the != operator. On a
                // difference the new version is stamped, and SaveMMIs runs with force set so
                // packages save even if unedited.
                if (gtVersion != mmisList.FileVersion)
                {
                    mmisList.FileVersion = gtVersion;

                    Ret_Code = SaveMMIs(GigaTouchGlobal.SaveMode.Overwrite, true);
                }
            }

            return (Ret_Code);
        }

        /// <summary>
        /// Returns the code of the last package saved. For example, results Ok then SaveUnnecessary
        /// give SaveUnnecessary. The loop stops at the first code that is neither; an empty list
        /// leaves Ok, and a null list or null holder gives SaveUnnecessary.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMMIs(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;

            if (mmisList != null)
            {
                if (mmisList.MMIList != null)
                {
                    foreach (Package mmi in mmisList.MMIList)
                    {
                        Ret_Code = mmi.MMI.Save(saveMode, forceIfNotEdited);

                        if ((Ret_Code != GigaTouchGlobal.RetCodes.Ok) && (Ret_Code != GigaTouchGlobal.RetCodes.SaveUnnecessary))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    Ret_Code = GigaTouchGlobal.RetCodes.SaveUnnecessary;
                }
            }
            else
            {
                Ret_Code = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            }

            return (Ret_Code);
        }

            /// <summary>
            /// Writes only the list file itself, not the packages it names.
            /// </summary>
            public GigaTouchGlobal.RetCodes SaveMMIsList(GigaTouchGlobal.SaveMode saveMode)
        {
                return (SerializeConfig(saveMode));
        }

        GigaTouchGlobal.RetCodes SerializeConfig()
        {
            return (SerializeConfig(GigaTouchGlobal.SaveMode.Overwrite));
        }

        public GigaTouchGlobal.RetCodes SerializeConfig(GigaTouchGlobal.SaveMode saveMode)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();

            try
            {
                // Creates the target folder first so XmlWriter.Create can open the file inside it.
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fullFileName)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fullFileName));
                }

                // In Overwrite mode an existing file is deleted before writing; any other mode
                // leaves it alone and returns FileExists without writing.
                if (System.IO.File.Exists(fullFileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        Ret_Code = SystemUtil.DeleteFile(fullFileName);
                    }
                    else
                    {
                        Ret_Code = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    // CloseOutput makes writer.Close also close the underlying file stream.
                    settings.CloseOutput = true;

                    writer = XmlWriter.Create(fullFileName, settings);

                    ser.Serialize(writer, mmisList);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions become the code returned by WriteException, so callers get a failure
                // code instead of an exception.
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                writer = null;
            }

            return (Ret_Code);
        }


        GigaTouchGlobal.RetCodes Load()
        {
            return (DeserializeConfig());
        }

        public GigaTouchGlobal.RetCodes DeserializeConfig()
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();

            try
            {
                settings.CloseInput = true;

                reader = XmlReader.Create(fullFileName, settings);

                // If Deserialize throws, mmisList is left as this fresh empty object; if
                // XmlReader.Create throws, the previous content stays.
                mmisList = new MMIsXml();
                mmisList = (MMIsXml)ser.Deserialize(reader);

                reader.Close();
            }
            catch (Exception ex)
            {
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                reader = null;
            }

            return (Ret_Code);
        }
    }
}
