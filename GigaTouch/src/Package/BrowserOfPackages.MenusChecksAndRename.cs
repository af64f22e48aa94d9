using System;
using System.IO;
#if !NoXamlSupport
using System.Xaml;
#endif //!NoXamlSupport
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;

using Renci.SshNet;
using AUpdaterCommon;

using Microsoft.WindowsAPICodePack.Dialogs;

using SplashScreenSpace;

using GigaTouch;
using GigaTouch.ConfigurationFile;
using GigaTouch.Localization;
using GigaTouch.ReviewPanel;


namespace GigaTouch.Package
{
    /// <summary>
    /// Browser of Packages
    /// </summary>
    internal partial class BrowserOfPackages : UserControl
    {
        #region GigaTouch menu handling functions

        //========================================================================
        //		P	R	E	P	A	R	E	M	E	N	U
        //		_ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _ _
        //========================================================================
        public GigaTouchGlobal.RetCodes PrepareMenus(
            GigaTouchGlobal.MenuOperation pMenuOperation
            ) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            HelpDictionaryXml helpDictionaryXml = default(HelpDictionaryXml);
            int projectIndex = -1, menuIndex = -1, MMIIndex = -1, languageIndex = -1;
            GigaTouchGlobal.MenuType pType = GigaTouchGlobal.MenuType.mtTech;
            List<TestResult> results = null;
            ProjectMenuInfo projectMenuInfo = null;
            WorkbookFormat fileFormat = default(WorkbookFormat);
            string tableDestination = "";
            DefinedDefines definedDefines = null;
            MenuConfigurationXml menuConfigurationXml = null;
            ProjectConfigurationXml projectConfigurationXml = null;
            List<ProjectLanguageInfo> projectLanguageInfo = null;
            string operationName = "";
            string destinationPath = "";
            List<string> notExistingFiles = null;
           

            errorMessages = new List<string>();

            try 
            {
                #region Show MenuPreparationPopup
                switch(pMenuOperation)
                {
                    case GigaTouchGlobal.MenuOperation.MenuDirectives:
                        operationName = "cmdName_ExternalMenuDirectivesPreparation";
                        break;
                    case GigaTouchGlobal.MenuOperation.MenuFlowchart:
                        operationName = "cmdName_ExternalMenuFlowchart";
                        break;
                    case GigaTouchGlobal.MenuOperation.MenuTable:
                        operationName = "cmdName_ExternalMenuStringPreparation";
                        break;
                    case GigaTouchGlobal.MenuOperation.MessagesXml:
                        operationName = "cmdName_ExternalMessagesXmlPreparation";
                        break;
                    case GigaTouchGlobal.MenuOperation.StringFiles:
                        operationName = "cmdName_ExternalStringFilesPreparation";
                        break;
                }

                retCode = GigaTouch.GTGlobal.PopupManager.ShowMenuPreparationPopup(
                    ownerForMessages,
                    GigaTouch.Localization.LocalizationManager.GetString(operationName),
                    pMenuOperation, 
                    out projectIndex, 
                    out menuIndex, 
                    out pType, 
                    out MMIIndex,
                    out languageIndex,
                    out tableDestination,
                    out fileFormat,
                    out menuConfigurationXml,
                    out projectConfigurationXml,
                    out projectLanguageInfo);

                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString(operationName), 
                        GigaTouch.Localization.LocalizationManager.GetString("Working") + "..", true);
                    Application.DoEvents();

					destinationPath = (ProjectsSupport.IsTouchProject(projectConfigurationXml.Name) &&
						!ProjectsSupport.IsMixedMenuTouchProject(projectConfigurationXml.Name, Program.ProjectsConfig.Projects.Projects.Projects[projectIndex].Menus[menuIndex].Type)) ?
						projectConfigurationXml.MMIs[MMIIndex].BasePath :
						projectConfigurationXml.MessageFilesPath;

                    if (!SystemUtil.FolderExists(destinationPath))
                    {
                        destinationPath = projectConfigurationXml.ProjectRootPath.TrimEnd('\\') + "\\" + destinationPath;
                    }

                    if (!SystemUtil.FolderExists(destinationPath))
                    {
                        retCode = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        helpDictionaryXml = Program.ProjectsConfig.Projects.HelpDictionary;

						retCode = ProjectsSupport.PrepareMenu(
                            Program.ProjectsConfig.Projects.CompilerDefines,
                            Program.ProjectsConfig.Projects.IncludeFilesToIgnore,
							Program.ProjectsConfig.Projects.Projects.Projects[projectIndex],
							Program.ProjectsConfig.Projects.Projects.Projects[projectIndex].Menus[menuIndex],
                            destinationPath,
                            projectLanguageInfo,
                            out results,
                            out projectMenuInfo,
							out definedDefines,
                            out notExistingFiles,
                            ref helpDictionaryXml);
                    }
                }

                //----------------------------------------------------------------
                // Export the definedDefines
                //----------------------------------------------------------------
				if (retCode == GigaTouchGlobal.RetCodes.Ok && definedDefines != null && Program.SuperUser && Program.ProjectsConfig.ExportDefines)
				{
					using (StreamWriter sw = new StreamWriter(
						SystemUtil.GetFilePath(Program.ProjectsConfig.FullFileName).TrimEnd('\\') + "\\defines.txt"))
					{
						for (int i = 0; i < definedDefines.Count; i++)
						{
							sw.WriteLine(definedDefines[i].ToString());
						}
					}
				}

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    switch (pMenuOperation)
                    {
                        case GigaTouchGlobal.MenuOperation.MenuTable:
                            Program.UserConfig.LastStringPreparationDestinationPath = tableDestination;
                            break;
                        case GigaTouchGlobal.MenuOperation.MenuDirectives:
                            Program.UserConfig.LastMenuPreparationDestination = tableDestination;
                            break;
                        case GigaTouchGlobal.MenuOperation.MenuFlowchart:
                            Program.UserConfig.LastFlowchartPreparationDestination = tableDestination;
                            break;
                        case GigaTouchGlobal.MenuOperation.MessagesXml:
                            Program.UserConfig.LastMessagesXmlPreparationDestination = tableDestination;
                            break;
                        case GigaTouchGlobal.MenuOperation.StringFiles:
                            Program.UserConfig.LastMessagesStringFilesDestination = tableDestination;
                            break;
                    }

                    Program.UserConfig.LastMenuOperationProjectIndex = projectIndex;
                    Program.UserConfig.LastMenuOperationMenuIndex = menuIndex;
                    Program.UserConfig.LastMenuOperationMMIIndex = MMIIndex;
                    Program.UserConfig.LastMenuOperationLanguageIndex = languageIndex;
                    Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

					projectConfigurationXml.Menus[menuIndex] = menuConfigurationXml;

                    Program.ProjectsConfig.Projects.Projects.Projects[projectIndex] = projectConfigurationXml;
                    Program.ProjectsConfig.Projects.HelpDictionary = helpDictionaryXml;
                    Program.ProjectsConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                }

                //----------------------------------------------------------------
                // Prepare Menu directives
                //----------------------------------------------------------------
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    switch (pMenuOperation)
                    {
                        case GigaTouchGlobal.MenuOperation.MenuTable:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_ExternalMenuStringPreparation"));
							retCode = ProjectsSupport.PrepareMenuStringTables(
								Program.ProjectsConfig.Projects.Projects.Projects[projectIndex].ProjectRootPath,
								projectMenuInfo, 
								pType,
								ProjectsSupport.IsTouchProject(projectConfigurationXml.Name), destinationPath, 
								tableDestination, definedDefines, 
								projectConfigurationXml.UsesCompressedStrings, 
								projectLanguageInfo,
								projectConfigurationXml.LanguageNames,
								Program.ProjectsConfig.Projects.IncludeFilesToIgnore,
								ref results
								);
                            break;
                        case GigaTouchGlobal.MenuOperation.MenuFlowchart:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_ExternalMenuFlowchart"));

                            retCode = ProjectsSupport.PrepareMenuFlowchart(
                                projectMenuInfo,
                                tableDestination,
                                ProjectsSupport.IsTouchProject(projectConfigurationXml.Name),
								(projectConfigurationXml.MenuSetupDirectiveFormat == GigaTouchGlobal.MenuSetupDirectiveFormat.SixFields),
                                projectLanguageInfo,
                                notExistingFiles,
                                fileFormat,
                                ref results
                                );

                            break;
                        case GigaTouchGlobal.MenuOperation.MenuDirectives:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_ExternalMenuDirectivesPreparation"));
                            
                            retCode = ProjectsSupport.PrepareMenuDirectives(
                                projectMenuInfo,
                                tableDestination,
								(projectConfigurationXml.AddDirectivesForGigaVirtualNodes ? 
									(projectConfigurationXml.MenuSetupDirectiveFormat == GigaTouchGlobal.MenuSetupDirectiveFormat.FiveFields ? Program.ProjectsConfig.Projects.FixedDirectives.DirectiveStrings5 : Program.ProjectsConfig.Projects.FixedDirectives.DirectiveStrings6) : 
									null),
								projectConfigurationXml.MenuSetupDirectiveFormat,
                                Program.UserConfig.WriteFunctionDictionary,
                                ref results
                                );

                            break;
                        case GigaTouchGlobal.MenuOperation.MessagesXml:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_ExternalMessagesXmlPreparation"));
                            
							retCode = ProjectsSupport.PrepareMessagesXml(
								projectMenuInfo,
								projectConfigurationXml.ProjectRootPath.TrimEnd('\\') + "\\" + projectConfigurationXml.MessageFilesPath,
								tableDestination, 
								definedDefines, 
								projectConfigurationXml.UsesCompressedStrings, 
								projectLanguageInfo, 
								Program.ProjectsConfig.Projects.IncludeFilesToIgnore,
								ref results);
                            break;
                        case GigaTouchGlobal.MenuOperation.StringFiles:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_ExternalStringFilesPreparation"));
                            
                            retCode = ProjectsSupport.PrepareStringFiles(
                                projectConfigurationXml.ProjectRootPath.TrimEnd('\\') + "\\" + projectConfigurationXml.MessageFilesPath,
                                tableDestination,
                                definedDefines,
                                projectConfigurationXml.UsesCompressedStrings, 
                                projectLanguageInfo,
                                projectConfigurationXml.LanguageNames,
                                ref results);
                            break;
                    }

                }

                
                if (results != null)
                {
					GigaTouchGlobal.EndWaiting();
					retCode = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(ownerForMessages, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ExternalMenuDirectivesPreparation"), results);
                }

            }
            catch (Exception ex) 
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();
            
            return retCode;
        }

        public GigaTouchGlobal.RetCodes TestFileSend()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            ReviewFiles testFiles = null;
            string packageFullName = "";

            errorMessages = new List<string>();

            try
            {
                GigaTouchGlobal.CurrentPackage = null;

                retCode = GigaTouch.GTGlobal.PopupManager.ShowTestFileSend(ownerForMessages, out testFiles, out packageFullName);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.PrepareReviewPopup(ownerForMessages);
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    GigaTouchGlobal.CurrentPackage = new Package(
                        GigaTouch.GTGlobal.TemporaryFilesManager.TempFileNameWithPath,
                        GigaTouch.GTGlobal.TemporaryFilesManager.TempFileNameWithPath,
                        GigaTouch.GTGlobal.TemporaryFilesManager.TempFileNameWithPath);

                    GigaTouchGlobal.CurrentPackage.ReviewPackage = new ReviewPackage("", "", "");
                    GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Add(new ReviewGroup(1, ReviewManager.ReviewGroupType.Test, null, null, true, testFiles));

                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(ownerForMessages, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.Test);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();

            return retCode;
        }
        #endregion

        #region Package AutoCheck functions
        //========================================================================
        //		C	H	E	C	K		P	A	C	K	A	G	E		
        //		_   _   _   _   _   _   _   _   _   _   _   _
        //========================================================================
        public GigaTouchGlobal.RetCodes CheckPackageDatabaseSynchronization()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                SetRowLayout(false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);

                grdPackages.ActiveRow = null;
                grdPackages.ActiveRow = lastSelectedRow;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        private GigaTouchGlobal.RetCodes CheckNode(
            UltraGridRow row
            ) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try 
            {
                errorMessages = new List<string>();
                testResults = null;

                if (row != null && row.Cells.Count > 0)
                {
                    switch ((GigaTouchGlobal.ArchiveObject)row.Cells[columnName_Type].Value)
                    {
                        case GigaTouchGlobal.ArchiveObject.Package:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_CheckMMI"), 
                                GigaTouch.Localization.LocalizationManager.GetString("CheckingMMI") + "..", true);
                            retCode = CheckNode(row, false, true);
                            break;
                        case GigaTouchGlobal.ArchiveObject.Structure:
                        case GigaTouchGlobal.ArchiveObject.Root:
                        case GigaTouchGlobal.ArchiveObject.Folder:
                            GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_CheckFolder"), 
                                GigaTouch.Localization.LocalizationManager.GetString("CheckingFolderMMI") + "..", true);
                            retCode = CheckNode(row, true, false);
                            break;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();

            return retCode;
        }

        private GigaTouchGlobal.RetCodes CheckNode(
            UltraGridRow row,
            bool recursive,
            bool fullCheck) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            List<string>		localErrorMessages = new List<string>();
            List<TestResult>	localTestResults = new List<TestResult>();

            string    rowRealName = "";
            string    rowAbsolutePath = "";
            string    localAbsolutePath = "";
            RepositoryNode	currentNode = null;
			string operationId;

            try 
            {
                GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_CheckMMI"), GigaTouch.Localization.LocalizationManager.GetString("StartingCheckMMI") + "..", true);

                if (row != null && row.Cells.Count > 0)
                {
                    //Check only current package
                    if ((GigaTouchGlobal.ArchiveObject)row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    {
                        rowRealName = (string)row.Cells[columnName_RealName].Value;
                        rowAbsolutePath = (string)row.Cells[columnName_AbsolutePath].Value;
                        localAbsolutePath = (string)row.Cells[columnName_RelativePath].Value;

                        currentNode = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;

                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (localErrorMessages == null)
                            {
                                localErrorMessages = new List<string>();
                            }
                            localErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            localErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        }
                        else
                        {
                            if (!Directory.Exists(rowAbsolutePath + "\\" + rowRealName) &&
                                !File.Exists(rowAbsolutePath + "\\" + rowRealName + "\\" + rowRealName + ".bin"))
                            {
                                retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                            }

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								if (Program.CancelOperationRequested)
								{
									retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
								}
							}

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                //Unpack the module
                                retCode = PackUnpack.ModulesToFolder(
                                    rowAbsolutePath + "\\" + rowRealName,
                                    GigaTouch.GTGlobal.TemporaryFilesManager.TempPath + "\\" + (localAbsolutePath != "" ? localAbsolutePath + "\\" : "") + rowRealName,
                                    GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly,
                                    new SubPackages(true),
                                    GigaTouchGlobal.ManagedDataTypes.SettingsOnly,
                                    out operationId);

                                //Check the real module
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    if (fullCheck)
                                    {
                                        GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("CheckingMMI") + " " + rowRealName + "..");
                                        retCode = FullCheck(
                                            rowAbsolutePath + "\\" + rowRealName,
                                            true,
                                            out currentNode,
                                            out localTestResults);
                                    }
                                    else
                                    {
                                        GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("CheckingMMI") + " " + rowRealName + "..");
                                        retCode = FastCheck(
                                            rowAbsolutePath + "\\" + rowRealName,
                                            true,
                                            out currentNode,
                                            out localTestResults);
                                    }
                                }
                            }
                        }
                        //Update node status for repository map
                        //when the cancel is pressed we will not refresh the status
                        if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled)
                        {
                            if (currentNode.NodeMMI != null)
                            {
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    currentNode.NodeMMI.Status = GigaTouchGlobal.PackageSubPackageStatus.Ok;
                                }
                                else
                                {
                                    currentNode.NodeMMI.Status = GigaTouchGlobal.PackageSubPackageStatus.Error;
                                }
                            }
                            SetRowColors(row);
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            //NOTE: There are reference problems when updating datagrid, but not repository. So we need to remove the field
                            //      and then set it again.
                            row.Cells[columnName_RepositoryNode].Value = DBNull.Value;
                            row.Cells[columnName_RepositoryNode].Value = currentNode;
                            retCode = GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(currentNode);
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            GigaTouchGlobal.CurrentRepositoryMap.Save(GigaTouchGlobal.SaveMode.Overwrite);
                            SetRowLayout(row, (row.Index == lastSelectedRow.Index && row.Band.Index == lastSelectedRow.Band.Index), false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                        }

                        if (localErrorMessages.Count > 0)
                        {
                            if (errorMessages == null)
                            {
                                errorMessages = new List<string>();
                            }
                            errorMessages.AddRange(localErrorMessages);

                            localErrorMessages = new List<string>();
                        }
                        if (localTestResults.Count > 0)
                        {
                            if (testResults == null)
                            {
                                testResults = new List<TestResult>();
                            }
                            testResults.AddRange(localTestResults);

                            localTestResults = new List<TestResult>();
                        }

                        if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled)
                        {
                            SetRowColors(row);
                        }
                    }
                    else
                    {
						if (retCode == GigaTouchGlobal.RetCodes.Ok)
						{
							if (Program.CancelOperationRequested)
							{
								retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
							}
						}

                        if (retCode == GigaTouchGlobal.RetCodes.Ok && row.ChildBands != null )
                        {
                            foreach (UltraGridChildBand band in row.ChildBands)
                            {
                                retCode = CheckNode(band, fullCheck);
                                if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();
            
            return retCode;
        }
        
        private GigaTouchGlobal.RetCodes CheckNode(
            UltraGridChildBand band,
            bool fullCheck)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try 
            {
                if (band != null)
                {
                    foreach (UltraGridRow row in band.Rows)
                    {
                        retCode = CheckNode(row, true, fullCheck);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        public GigaTouchGlobal.RetCodes FullCheck(
            UltraGridRow row,
            GigaTouch.Package.Package pPack,             
            out RepositoryNode pNode,
            out List<TestResult> pResults) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pNode = null;
            pResults = new List<TestResult>();
            
            try 
            {
                if (pPack != null)
                {
                    retCode = pPack.MMI.FullCheck(
                        out pResults);
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (row != null && row.Cells.Count > 0)
                    {
                        pNode = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;

                        //Update all fields from Package
                        pNode.Oversize = pPack.Oversize;
                        
                        if (pPack.MMI != null)
                        {
                            if (pNode.NodeMMI == null)
                            {
                                pNode.NodeMMI = new MMIRepositorySubNode();
                            }

                            pNode.NodeMMI.StructureVersion = pPack.MMI.StructureVersion;
                            
                            pNode.NodeMMI.MMIModel = pPack.MMI.MMIModel;
                            pNode.NodeMMI.MachineType = pPack.MMI.MachineType;
                            pNode.NodeMMI.MachineVersion = pPack.MMI.MachineVersion;
                            
                            pNode.NodeMMI.Description = pPack.MMI.Description;
                            
							if (pPack.MMI.HasPlaylists)
							{
								if (pNode.NodePlaylist == null)
	                            {
	                                pNode.NodePlaylist = new PlaylistRepositorySubNode();
	                            }
	                            
	                            pNode.NodePlaylist.StructureVersion = pPack.MMI.PlaylistStructureVersion;
	                            pNode.NodePlaylist.MachineType = pPack.MMI.PlaylistMachineType;
							}
                        }
                        
                        if (pPack.Database != null)
                        {
                            if (pPack.Database.HasDatabase)
                            {
                                if (pNode.NodeDatabase == null)
                                {
                                    pNode.NodeDatabase = new DatabaseRepositorySubNode();
                                }

                                pNode.NodeDatabase.ProductStructureVersion = pPack.Database.ProductStructureVersion;
                                pNode.NodeDatabase.ProductMachineType = pPack.Database.ProductMachineType;
                                pNode.NodeDatabase.CategoryStructureVersion = pPack.Database.CategoryStructureVersion;
                                pNode.NodeDatabase.CategoryMachineType = pPack.Database.CategoryMachineType;
                                pNode.NodeDatabase.PromotionStructureVersion = pPack.Database.PromotionStructureVersion;
                                pNode.NodeDatabase.PromotionMachineType = pPack.Database.PromotionMachineType;
                            }

                            if (pPack.Database.HasPlanograms)
                            {
                                if (pNode.NodePlanogram == null)
                                {
                                    pNode.NodePlanogram = new PlanogramRepositorySubNode();
                                }

                                pNode.NodePlanogram.StructureVersion = pPack.Database.PlanogramStructureVersionFromCode("00");
                                pNode.NodePlanogram.MachineType = pPack.Database.PlanogramMachineTypeFromCode("00");
                            }
						}

                        GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(pNode);
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }				
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        public GigaTouchGlobal.RetCodes FullCheck(
            string pFullName, 
            bool errorInMsg,
            out RepositoryNode pNode,
            out List<TestResult> pResults) 
        {
            return Package.FullCheck(pFullName, errorInMsg, out pNode, out pResults);
        }		
        
        public GigaTouchGlobal.RetCodes FastCheck(
            string pFullName, 
            bool errorInMsg,
            out RepositoryNode pNode,
            out List<TestResult> pResults) 
        {    
            return Package.FastCheck(pFullName, errorInMsg, out pNode, out pResults);
        }

        public GigaTouchGlobal.RetCodes LogicCheck(
            string pFullName,
            bool errorInMsg,
            out List<TestResult> results)
		{
			return MMI.LogicCheck(pFullName, errorInMsg, -1, out results);
		}

        #endregion

        #region Browser of Packages management functions

        public GigaTouchGlobal.RetCodes RenameNode(UltraGridRow pRow) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                errorMessages = new List<string>();

                if (pRow != null && pRow.Cells.Count > 0)
                {
                    //Allow editing of ShownName cell (not the real name cell)
                    pRow.Cells[columnName_ShownName].Column.CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;
                    pRow.Cells[columnName_ShownName].Activation = Activation.AllowEdit;
                    pRow.Cells[columnName_ShownName].Column.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;

                    //Enter rename edit mode
                    grdPackages.ActiveCell = pRow.Cells[columnName_ShownName];
                    grdPackages.PerformAction(UltraGridAction.EnterEditMode);
                    
                    formOperation = GigaTouchGlobal.FormOperation.Rename;
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        public GigaTouchGlobal.RetCodes RenameNode(
            UltraGridRow pRow,
            string sourceName, 
            string targetName) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            
            //Path to temporary file
            string packPath = "";

            //BuildKey will need this strings
            string renamedNodeKey = "";
			string key = "";

            //RepositoryNodes for moving nodes that exist and change relative path
            RepositoryNode pTargetNode = null;
            RepositoryNode pSourceNode = null;

            //Row that might be matched Folder in editor
            UltraGridRow browserRow = null;

            //List of repository nodes to be updated
            List<RepositoryNode> repositoryList;

            //Flag to perform namechange of invalid chars
            string invalidNodeCharacters = "";

            //Changed relative path, used if necessary
            string changedRelativePath = "";

            try
            {
                if (pRow != null && pRow.Cells.Count > 0)
				{
                    SetRowLayout(pRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                    
                    if (sourceName.ToUpper() != targetName.ToUpper())
                    {
						invalidNodeCharacters = GTGlobal.StringManager.InvalidCharsInName(targetName);
						if (invalidNodeCharacters == "")
						{
							pSourceNode = (RepositoryNode)pRow.Cells[columnName_RepositoryNode].Value;

							pTargetNode = new RepositoryNode(pSourceNode);
							pTargetNode.Name = targetName;

							//check if there is a row with target in browser
							key = BuildKey(pSourceNode.AbsolutePath, targetName, pSourceNode.Type);

							retCode = GigaTouchGlobal.IsKeyShortEnough(key, false);
	                        
							if (retCode == GigaTouchGlobal.RetCodes.Ok )
							{
								retCode = GetRow(key, out browserRow);

								//When there is no row in the browser, and node exists, rename node or set the relative path
	                            if (retCode == GigaTouchGlobal.RetCodes.Fail || browserRow == null)
								{
									//Changing relative path
									if (pRow.ChildBands == null)
									{
										retCode = RemoveNode(pRow, false, out repositoryList);
										if (retCode == GigaTouchGlobal.RetCodes.Ok)
										{
											retCode = AddNode(pTargetNode, true);
										}
									}
									//Changing relative paths and the name of MMI
									else
									{
										retCode = RemoveNode(pRow, false, out repositoryList);
										if (retCode == GigaTouchGlobal.RetCodes.Ok && repositoryList != null)
										{
											//We will update nodes in the repository, firstly check all changes (from the latest to first-change this one), and if succesful, update
											for (int i = repositoryList.Count - 1; i >= 0; i--)
											{
												if (!repositoryList[i].Equals(pSourceNode))
												{
													if (repositoryList[i].RelativePath != "")
													{
														changedRelativePath = pTargetNode.AbsolutePath + (pTargetNode.AbsolutePath == "" ? "" : "\\") + pTargetNode.Name + 
															repositoryList[i].RelativePath.Substring((pSourceNode.RelativePath + 
															(pSourceNode.RelativePath == "" ? "" : "\\") + pSourceNode.Name).Length);
													}
													retCode = GigaTouchGlobal.IsKeyShortEnough(BuildKey(changedRelativePath,
														repositoryList[i].Name, repositoryList[i].Type), false);
												}

												if (retCode != GigaTouchGlobal.RetCodes.Ok)
												{
													break;
												}
											}
											
											//All changes are checked and will be successful
											if (retCode == GigaTouchGlobal.RetCodes.Ok)
											{
												for (int i = repositoryList.Count - 1; i >= 0; i--)
												{
													if (repositoryList[i].Equals(pSourceNode))
													{
														retCode = AddNode(pTargetNode, false);
													}
													else
													{
														if (repositoryList[i].RelativePath != "")
														{
															repositoryList[i].RelativePath = pTargetNode.RelativePath + 
																(pTargetNode.RelativePath == "" ? "" : "\\") + pTargetNode.Name + 
																repositoryList[i].RelativePath.Substring((pSourceNode.RelativePath + 
																(pSourceNode.RelativePath == "" ? "" : "\\") + pSourceNode.Name).Length);
														}
														retCode = AddNode(repositoryList[i], false);
													}
	                                        
													if (retCode != GigaTouchGlobal.RetCodes.Ok)
													{
														break;
													}
												}
											}
											else
											{
												//Add nodes so it won't break repository
												for (int i = repositoryList.Count - 1; i >= 0; i--)
												{
													if (repositoryList[i].Equals(pSourceNode))
													{
														AddNode(pSourceNode, false);
													}
													else
													{
														AddNode(repositoryList[i], false);
													}
												}
											}

											RedrawLayout();
										} //children
									} //Has children - name change
								}
								else
								{
									retCode = GigaTouchGlobal.RetCodes.NodeAlreadyExists;
		                							
									//Exit the edit mode
									if (pRow.Cells[columnName_ShownName].EditorResolved.IsInEditMode)
									{
										pRow.Cells[columnName_ShownName].EditorResolved.ExitEditMode(true, false);
									}
								}
                                    
								//change name if there were no errors
								if (retCode == GigaTouchGlobal.RetCodes.Ok)
								{
									//package.bin 
									if (pSourceNode.Type == GigaTouchGlobal.ArchiveObject.Package)
									{
										if (File.Exists(pSourceNode.AbsolutePath + "\\" + sourceName + "\\" + sourceName + ".bin"))
										{
											retCode = SystemUtil.RenameFile(pSourceNode.AbsolutePath + "\\" + sourceName, targetName + ".bin", sourceName + ".bin", true);
										}
										
										//Settings file
										if (retCode == GigaTouchGlobal.RetCodes.Ok && File.Exists(pSourceNode.AbsolutePath + "\\" + sourceName + "\\" + sourceName + "_SettingsMMI.bin"))
										{
											retCode = SystemUtil.RenameFile(pSourceNode.AbsolutePath + "\\" + sourceName, targetName + "_SettingsMMI.bin", sourceName + "_SettingsMMI.bin", true);
										}
									}

									//folder
									if (retCode == GigaTouchGlobal.RetCodes.Ok)
									{
										retCode = SystemUtil.RenameFolder(pSourceNode.AbsolutePath, targetName, sourceName, true);
									}
		                                
									//Renaming opened folder with name change
									if (retCode == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FolderExists((GigaTouch.GTGlobal.TemporaryFilesManager.TempPath + packPath).TrimEnd('\\') + "\\" + sourceName))
									{
										retCode = SystemUtil.RenameFolder((GigaTouch.GTGlobal.TemporaryFilesManager.TempPath + packPath).TrimEnd('\\'), targetName, sourceName, true);
									}
								}

								if (retCode == GigaTouchGlobal.RetCodes.Ok)
								{
									renamedNodeKey = BuildKey(pSourceNode.AbsolutePath, targetName, pSourceNode.Type);
		                            	
									//we allow different cases
									retCode = GetRow(renamedNodeKey, out pRow);

									if (retCode == GigaTouchGlobal.RetCodes.Ok && pRow != null)
									{
										retCode = SelectNode(pRow);
									}
								}
							} //Key is too long
						}
						else
						{
							if (errorMessages == null)
							{
								errorMessages = new List<string>();
							}
							errorMessages.Add(invalidNodeCharacters);
							retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
						}
                    } //source name == target name
				}
                else
				{
					retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }

                if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            formOperation = GigaTouchGlobal.FormOperation.None;
            return retCode;
        }
        #endregion

        //========================================================================
        //      D	E	L	E	T	E		M	M	I
        //		_	_   _   _   _   _   _   _   _
        //========================================================================
        private GigaTouchGlobal.RetCodes RemoveNode(UltraGridRow row)
        {
			return RemoveNode(row, true);
        }
    }
}
