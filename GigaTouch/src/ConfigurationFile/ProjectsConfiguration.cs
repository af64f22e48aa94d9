/*
 * Loads and maintains the projects configuration XML file, which ProjectsXml models as the project
 * list, fixed directives, an export flag and a file version. Open creates the file from the
 * standard configuration when it is missing, reloads it, and rebuilds it after a deserialization
 * exception. On a version change it either resets or merges the standard projects, then stamps the
 * current version and saves. Save and Load go through the shared XmlSerializer built in the
 * constructor, and GetProjectConfigurations turns the loaded projects into readable text.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// Owns the ProjectsXml root. The properties dereference projects, so they need a prior Open or
    /// Load.
    /// </summary>
    public class ProjectsConfiguration
    {
        private string fullFileName = "";
        private ProjectsXml projects;
        private XmlSerializer ser;

        internal FlexibleVersion ProjectsConfigurationConfigFileVersion
        {
            get { return projects.ProjectsFileVersion; }
            set { projects.ProjectsFileVersion = value; }
        }

        public bool ExportDefines
        {
            get { return projects.ExportDefines; }
        }

        internal string FullFileName
        {
            get { return fullFileName; }
            set { fullFileName = value; }
        }

        internal ProjectsXml Projects
        {
            get { return projects; }
            set { projects = value; }
        }


        /// <summary>
        /// A failure here is shown in a message box with a localized text and the exception
        /// message, which leaves ser null.
        /// </summary>
        public ProjectsConfiguration()
        {
            try
            {
                fullFileName = ConfigurationFile.ConfigurationManager.ProjectsConfigFullName;
                ser = new XmlSerializer(typeof (ProjectsXml));
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(
                    Localization.LocalizationManager.GetString("ConfigFileCreationProblem") + " ProjectsConfiguration " +
                    e.Message);
            }
        }



        /// <summary>
        /// Follows the same sequence as the network Open: each step runs only while the code is Ok,
        /// and the first failing code is returned.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Open(bool CreateIfNotExists)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // These locals share the field's name, so the field is reached through this.projects
            // throughout this method.
            ProjectsConfigurationXml projects = null;
            FixedDirectivesXml fixedDirectives = null;

            if (fullFileName == "")
            {
                fullFileName = ConfigurationFile.ConfigurationManager.ProjectsConfigFullName;
            }

            if (!SystemUtil.PathExists(fullFileName))
            {
                //file non esiste -> lo creo
                this.projects = new ProjectsXml();
                // The standard configuration comes out through two out parameters and is attached
                // to the new root before the first save.
                this.projects.CreateStandardProjectsConfiguration(out projects, out fixedDirectives);
                this.projects.Projects = projects;
                this.projects.FixedDirectives = fixedDirectives;
                retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = Load();

                // When Deserialize throws, DeserializeConfig has already set projects to a newly
                // constructed ProjectsXml, so the Save below writes that instance and not the
                // standard configuration.
                if (retCode == GigaTouchGlobal.RetCodes.Exception)
                {
                    //file corrotto
                    GigaTouchGlobal.WriteLog("ProjectsConfiguration file is corrupted. Attempting to recreate a working file:");
                    retCode = SystemUtil.DeleteFile(fullFileName);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = Load();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        GigaTouchGlobal.WriteLog(" - OK");
                    }
                    else
                    {
                        GigaTouchGlobal.WriteLog(" - FAILED");
                    }
                }
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                FlexibleVersion actualVersion = GTGlobal.VersionManager.GTVersion;
                // On a version change the reset check comes first. A reset replaces both projects
                // and fixed directives with the standard ones; otherwise
                // MergeStandardProjectsConfiguration runs when the old version requires it. The
                // new version is stamped and saved even when neither applies.
                if (actualVersion != this.projects.ProjectsFileVersion)
                {
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        (GTGlobal.VersionManager.GTVersionRequiresProjectsConfigurationReset(
                            this.projects.ProjectsFileVersion)))
                    {
                        this.projects.CreateStandardProjectsConfiguration(out projects, out fixedDirectives);
                        this.projects.Projects = projects;
                        this.projects.FixedDirectives = fixedDirectives;
                    }
                    else if (GTGlobal.VersionManager.GTVersionRequiresProjectsConfigurationMerge(this.projects.ProjectsFileVersion))
                    {
                        this.projects.MergeStandardProjectsConfiguration();
                    }
                    this.projects.ProjectsFileVersion = actualVersion;
                    retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
            }

            return retCode;
        }

        internal GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode)
        {
            //xml serializer
            return SerializeConfig(saveMode);
        }

        private GigaTouchGlobal.RetCodes SerializeConfig()
        {
            return SerializeConfig(GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// Uses the same write rules as the network file. Overwrite deletes an existing file first,
        /// other modes return FileExists and write nothing, and the permission call's result is
        /// returned after writing.
        /// </summary>
        internal GigaTouchGlobal.RetCodes SerializeConfig(GigaTouchGlobal.SaveMode saveMode)
        {
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //serialize ProjectsConfiguration.xml to file
                if (!SystemUtil.PathExists(SystemUtil.GetFolderPath(fullFileName)))
                {
                    SystemUtil.CreateFolder(SystemUtil.GetFolderPath(fullFileName), false, true);
                }

                if (SystemUtil.PathExists(fullFileName))
                {
                    // Se il file esiste...
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        // Se il file deve essere riscritto...
                        retCode = SystemUtil.DeleteFile(fullFileName);
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = true;
                    settings.CloseOutput = true;

                    writer = XmlWriter.Create(fullFileName, settings);
                    ser.Serialize(writer, projects);
                    writer.Close();
                    retCode = SystemUtil.SetEveryonePermission(fullFileName);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                //writer pulite da gc
                writer = null;
            }

            return retCode;
        }


        private GigaTouchGlobal.RetCodes Load()
        {
            //xml deserializer
            return DeserializeConfig();
        }


        /// <summary>
        /// Replaces projects with the deserialized root. If deserialization throws, projects keeps
        /// the new ProjectsXml assigned just before it.
        /// </summary>
        internal GigaTouchGlobal.RetCodes DeserializeConfig()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                settings.CloseInput = true;
                reader = XmlReader.Create(fullFileName, settings);
                projects = new ProjectsXml();
                projects = (ProjectsXml) ser.Deserialize(reader);
                reader.Close();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                reader = null;
            }

            return retCode;
        }


        /// <summary>
        /// Builds a text summary with one block per project: a ProjectId line, the CPU project
        /// file, a menus line when Menus is set, and either an MMIs line or, when MMIs is null, the
        /// language tables path. Returns an empty string when nothing is loaded.
        /// </summary>
        internal string GetProjectConfigurations()
        {
            string projectsString = "";
            string menusString = "";
            string mmiString = "";

            if (projects != null && projects.Projects != null && projects.Projects.Projects != null)
            {
                for (int i = 0; i < projects.Projects.Projects.Count; i++)
                {
                    menusString = "";
                    mmiString = "";
                    // Each block already ends in a newline, so this extra one leaves a blank line
                    // between projects.
                    if (projectsString != "")
                    {
                        projectsString += Environment.NewLine;
                    }

                    projectsString += "    ProjectId=" + projects.Projects.Projects[i].Name + Environment.NewLine;
                    projectsString += "     Cpu project file=" + projects.Projects.Projects[i].CpuProjectFullName + Environment.NewLine;
                    if (projects.Projects.Projects[i].Menus != null)
                    {
                        for (int j = 0; j < projects.Projects.Projects[i].Menus.Count; j++)
                        {
                            if (menusString != "")
                            {
                                menusString += "/";
                            }
                            // Menus are joined with '/', so two menus give "TypeA (fileA)/TypeB
                            // (fileB)".
                            menusString += projects.Projects.Projects[i].Menus[j].StringType + " (" + projects.Projects.Projects[i].Menus[j].FullFileName + ")";
                        }
                        projectsString += "     Available menus=" + menusString + Environment.NewLine;
                    }
                    if (projects.Projects.Projects[i].MMIs != null)
                    {
                        for (int j = 0; j < projects.Projects.Projects[i].MMIs.Count; j++)
                        {
                            if (mmiString != "")
                            {
                                mmiString += "/";
                            }
                            // The MMI path joins the root path and base path exactly as they are,
                            // with no separator inserted, so the root path must supply any
                            // trailing separator.
                            mmiString += projects.Projects.Projects[i].MMIs[j].Name + " (" + projects.Projects.Projects[i].ProjectRootPath + projects.Projects.Projects[i].MMIs[j].BasePath + ")";
                        }
                        projectsString += "     Available MMIs=" + mmiString + Environment.NewLine;
                    }
                    else
                    {
                        projectsString += "     Language tables path=" + projects.Projects.Projects[i].MessageFilesPath + Environment.NewLine;
                    }
                }
            }
            return projectsString;
        }
    }
}
