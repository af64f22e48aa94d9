/*
 * Checks a package file and builds a repository node that describes it. It also merges one group
 * of settings from an edited MMI global file into a machine global file. FullCheck runs the MMI
 * check, then the database check, then opens the package's binary structure and asks two private
 * helpers whether setup and firmware modules are present; one shared return code decides at each
 * step whether the next step runs. The results from both module checks go into one list for the
 * caller, and the subnodes they return are attached to the node only at the end. MergeGlobalInfo
 * opens both global files, copies the keys that belong to the MMI file's review group, sets the
 * TouchInitMarker entry when needed and saves the machine file. Both public methods turn any
 * exception into the code that GigaTouchGlobal.WriteException returns.
 */
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel;
using GigaTouch.XmlConversion;
using System;
using System.Collections.Generic;

namespace GigaTouch.Package
{
    public partial class Package
    {
        // Funzioni Statiche

        public static GigaTouchGlobal.RetCodes FullCheck(
            string pFullName,
            bool pErrorInMsg,
            out RepositoryNode pNode,
            out List<TestResult> pResults)
        {
            // The return code is the one piece of state that links the steps. Each check writes
            // it, and the next block reads it to decide whether to run. It starts as Ok, so the
            // caller only sees a failure that a step actually produced or that the catch block
            // assigned.
            GigaTouchGlobal.RetCodes lRetVal = GigaTouchGlobal.RetCodes.Ok;
            // Both module checks reuse this variable as their out target. Its contents are copied
            // into pResults right after each call, so reusing it loses no results.
            List<TestResult> lResults = new List<TestResult>();
            // The subnodes start null. They stay null for any check that is skipped or that finds
            // nothing, and they are attached to pNode only when the code is Ok at the final block.
            MMIRepositorySubNode lMMINode = null;
            FirmwareRepositorySubNode lFirmwareNode = null;
            PlaylistRepositorySubNode lPlaylistNode = null;
            SetupRepositorySubNode lSetupNode = null;
            DatabaseRepositorySubNode lDatabaseNode = null;
            PlanogramRepositorySubNode lPlanogramNode = null;
            PackageStructure lPackageStructure = null;
            // Both out parameters are assigned before the try block. Even when an exception is
            // caught, the caller still gets a non-null node with default fields and a non-null
            // results list, which may be partly filled.
            pNode = new RepositoryNode();

            pResults = new List<TestResult>();

            try
            {
                // The MMI check runs first and returns two subnodes from the same file: the MMI
                // subnode and the playlist subnode. Whatever it returns becomes the running code
                // that gates the database check.
                lRetVal = MMI.FullCheck(
                    pFullName,
                    pErrorInMsg,
                    out lMMINode,
                    out lPlaylistNode,
                    out lResults);
                // A check may return a null list. This guard keeps AddRange from throwing on null,
                // which would otherwise send a normal result through the catch block and replace
                // the running code.
                if (lResults != null)
                {
                    pResults.AddRange(lResults);
                }

                // The database check runs only after a clean MMI check. If MMI returned
                // NoVersionAvailable, this call is skipped but the structure block below still
                // runs, so the node is built with null database and planogram subnodes.
                if(lRetVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    lRetVal = Database.FullCheck(
                    pFullName,
                    pErrorInMsg,
                    out lDatabaseNode,
                    out lPlanogramNode,
                    out lResults);
                    if (lResults != null)
                    {
                        pResults.AddRange(lResults);
                    }
                }
                                
                // Here NoVersionAvailable from either check is accepted along with Ok. Any other
                // code skips the structure probes and the node filling, and is returned unchanged.
                // Example: MMI returns Ok and the database returns NoVersionAvailable, so the
                // structure is opened, setup and firmware are probed, and the node is filled.
                if(lRetVal == GigaTouchGlobal.RetCodes.Ok || lRetVal == GigaTouchGlobal.RetCodes.NoVersionAvailable)
                {
                    lPackageStructure = new PackageStructure();
                    // The structure is opened from the same full name that both module checks
                    // received. If Open fails, both probes are skipped and their subnodes stay
                    // null.
                    lRetVal = lPackageStructure.Open(pFullName);

                    if(lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The setup probe runs before the firmware probe. If it returns anything
                        // but Ok, the firmware probe does not run and its subnode also stays null.
                        lRetVal = CheckIfSetupModuleIsAvailableOnBinStructure(
                            lPackageStructure,
                            out lSetupNode);
                    }
                    if(lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lRetVal = CheckIfFirmwareModulesAreAvailableOnBinStructure(
                            lPackageStructure,
                            out lFirmwareNode);
                    }

                    // Inside this branch, the codes from the structure open and the two probes are
                    // replaced by Ok here. Their outcome shows only as null or non-null setup and
                    // firmware subnodes, and never reaches the caller as a code.
                    lRetVal = GigaTouchGlobal.RetCodes.Ok;
                }
                
                // The code is Ok here either straight from the module checks or through the reset
                // above. Any other code leaves pNode with only the defaults it got when it was
                // created.
                if(lRetVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    pNode.Name = SystemUtil.GetFileName_noExt(pFullName);
                    // Each root is trimmed of a trailing backslash before the prefix test, so the
                    // match works whether or not the configured root ends with one. The temporary
                    // root is tested first, so a file under both roots gets its relative path from
                    // the temporary one. StartsWith with a string argument compares by the current
                    // culture and is case-sensitive, so a path that differs from a root only in
                    // letter case matches neither branch. When neither root matches, RelativePath
                    // keeps its default.
                    if (pFullName.StartsWith(GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd(new[] { '\\' })))
                    {
                        // The path relative to the temporary root is reduced to its folder part,
                        // so RelativePath names the folder that holds the package, not the package
                        // file.
                        pNode.RelativePath = SystemUtil.GetFolderPath(SystemUtil.GetRelativePath(pFullName, GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd(new[] { '\\' })));
                    }
                                        
                    else if (pFullName.StartsWith(GigaTouch.GTGlobal.PathManager.RepositoryPath.TrimEnd(new[] { '\\' })))
                    {
                        // This is the same reduction to a folder part, measured from the
                        // repository root instead.
                        pNode.RelativePath = SystemUtil.GetFolderPath(SystemUtil.GetRelativePath(pFullName, GigaTouch.GTGlobal.PathManager.RepositoryPath.TrimEnd(new[] { '\\' })));
                    }
                    pNode.Type = GigaTouchGlobal.ArchiveObject.Package;
                    // Each subnode is attached as its check left it, so any skipped or negative
                    // check appears as a null subnode.
                    pNode.NodeMMI = lMMINode;
                    pNode.NodePlaylist = lPlaylistNode;
                    pNode.NodeSetup = lSetupNode;
                    pNode.NodeDatabase = lDatabaseNode;
                    pNode.NodePlanogram = lPlanogramNode;
                    pNode.NodeFirmware = lFirmwareNode;
                }
            }
            catch (Exception Ex)
            {
                // An exception from any step lands here, including the path helpers. The code
                // returned by WriteException replaces the running code, and pNode keeps whatever
                // fields were set before the throw.
                lRetVal = GigaTouchGlobal.WriteException(Ex);
            }

            return lRetVal;
        }

        // [20171023]
        private static GigaTouchGlobal.RetCodes CheckIfSetupModuleIsAvailableOnBinStructure(
            PackageStructure pStructure,
            out SetupRepositorySubNode pSubnode)
        {
            // Reports whether the opened structure has a setup module by returning either a new,
            // empty subnode or null; whether the object exists is the whole answer. A null
            // structure is not an error: it returns Ok with a null subnode.
            GigaTouchGlobal.RetCodes lRetVal = GigaTouchGlobal.RetCodes.Ok;
            // This is assigned before the try block, so the out parameter is set on every path,
            // including the catch.
            pSubnode = null;
            try
            {
                if (pStructure != null && pStructure.HasSetupModule)
                {
                    pSubnode = new SetupRepositorySubNode();
                }
            }
            catch (Exception Ex)
            {
                // An exception while reading the structure becomes the code from WriteException,
                // and the subnode stays null. FullCheck then resets that code to Ok, so the caller
                // sees only the missing subnode.
                lRetVal = GigaTouchGlobal.WriteException(Ex);
            }

            return lRetVal;
        }

        // [20171023]
        private static GigaTouchGlobal.RetCodes CheckIfFirmwareModulesAreAvailableOnBinStructure(
            PackageStructure pStructure,
            out FirmwareRepositorySubNode pSubnode)
        {
            // Works like the setup probe, for firmware modules. It returns Ok with a new empty
            // subnode when HasFirmwareModules is true, and Ok with null when it is false or the
            // structure is null.
            GigaTouchGlobal.RetCodes lRetVal = GigaTouchGlobal.RetCodes.Ok;
            pSubnode = null;
            try
            {
                if (pStructure != null && pStructure.HasFirmwareModules)
                {
                    pSubnode = new FirmwareRepositorySubNode();
                }
            }
            catch (Exception Ex)
            {
                // Exceptions follow the same path as in the setup probe. The out parameter is
                // already null, so no partial subnode escapes.
                lRetVal = GigaTouchGlobal.WriteException(Ex);
            }

            return lRetVal;
        }

        // [20170704]
        public static GigaTouchGlobal.RetCodes MergeGlobalInfo(
            ReviewFile pMMIGlobal,
            ReviewFile pMachineGlobal)
        {
            // Reads both global files and copies only the keys that belong to the MMI file's
            // ParentGroupType into the machine file, then saves it. The result is Ok only when
            // something was written. A run with nothing to save returns OperationCancelled, so the
            // caller can tell it apart from a failure code.
            GigaTouchGlobal.RetCodes lRetVal = GigaTouchGlobal.RetCodes.Ok;
            XmlGlobal lMMIGlobal = null;
            XmlGlobal lMachineGlobal = null;
            // Holds the key being copied. Each key string is looked up exactly as written, and the
            // same text is used to read from the MMI file and to write to the machine file, so a
            // key must not be renamed on one side only.
            string lSelection = "";
            // Holds the machine file's TouchInitMarker as read. Every group that handles the
            // marker compares it with -1 and 1.
            int lValue = -1;
            // The bounds of the id range whose pictures and animations get replaced. They stay -1
            // unless a playlist case reads them, and -1 fails the greater-than-zero test, so other
            // groups never touch pictures or animations.
            int lPlaylistMinId = -1;
            int lPlaylistMaxId = -1;
            List<int> lIds = null;
            List<string> lMessages = null;
            // The group cases set this to ask for a save. It also decides, at the end, whether the
            // result is Ok or OperationCancelled.
            bool lSaveMachineGlobal = false;
            try
            {
                // Both review files must be non-null, and the edited MMI file and the current
                // machine file must exist on disk. Otherwise nothing is opened, nothing is saved,
                // and the method returns OperationCancelled.
                if (pMMIGlobal != null && pMachineGlobal != null && SystemUtil.FileExists(pMMIGlobal.FullName_Win_Edited) && SystemUtil.FileExists(pMachineGlobal.FullName_Win_Current))
                {
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lMMIGlobal = new XmlGlobal();
                        
                        // Opening a global file takes three steps, Open, then Load from the same
                        // edited path, then SetReady, and each step runs only if the one before
                        // left Ok. Messages from Open go into lMessages and are not used further
                        // here.
                        lRetVal = lMMIGlobal.Open(pMMIGlobal.Path_Win_Edited, pMMIGlobal.Name_Original, out lMessages);
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lRetVal = lMMIGlobal.Load(pMMIGlobal.Path_Win_Edited);
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lMMIGlobal.SetReady();
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lMachineGlobal = new XmlGlobal();
                        // The machine file is opened only after the MMI file is fully ready. It is
                        // opened from its edited path, which is also the path the save below
                        // writes to.
                        lRetVal = lMachineGlobal.Open(pMachineGlobal.Path_Win_Edited, pMachineGlobal.Name_Original, out lMessages);
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lRetVal = lMachineGlobal.Load(pMachineGlobal.Path_Win_Edited);
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lMachineGlobal.SetReady();
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok && lMMIGlobal != null && lMachineGlobal != null)
                    {
                        // The group type of the MMI review file chooses which keys move. Unknown
                        // writes nothing and leaves the save flag false, so that run returns
                        // OperationCancelled.
                        switch (pMMIGlobal.ParentGroupType)
                        {
                            case ReviewManager.ReviewGroupType.Unknown:
                                break;
                            case ReviewManager.ReviewGroupType.Messages:
                                // The Messages group copies no keys. It only applies the marker
                                // rule to the machine file.
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                // The marker rule used in every group keeps a value of -1 or 1 and
                                // sets any other value to 1. For example, 0 or 5 becomes 1, and 1
                                // or -1 stays as it is.
                                if(lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                    // Messages is the only group that asks for a save only when
                                    // the marker changed. With the marker already at 1 or -1, this
                                    // group returns OperationCancelled.
                                    lSaveMachineGlobal = true;
                                }
                                break;
                            case ReviewManager.ReviewGroupType.SelectionSettings:
                                // DrinkNameTextId
                                lSelection = "DrinkNameTextId000To019";
                                // The four drink name blocks are read and written as strings, so
                                // their text moves as it is, whatever it holds.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "DrinkNameTextId020To039";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "DrinkNameTextId040To059";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "DrinkNameTextId060To079";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                // A save is requested whether or not the marker changed, because
                                // the four name blocks above were already written.
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.Fonts:
                                // Grandezze fonts
                                lMachineGlobal.Body.Fonts = new XmlGlobal_Fonts(lMMIGlobal.Body.Fonts);
                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.PlaylistStandby:
                                // Playlist1
                                lSelection = "Playlist1Lenght";
                                // Whether a key is read with GetGlobals_Int or GetGlobals_String
                                // decides which SetGlobals overload writes it, so switching the
                                // getter changes how the value is stored. Every Playlist1 key is
                                // copied from the MMI file one by one.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist1Type";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist1Id";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist1IdMin";
                                // Min and max are also kept in locals, because besides being
                                // written they bound the picture and animation replacement below.
                                lPlaylistMinId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMinId);
                                lSelection = "Playlist1IdMax";
                                lPlaylistMaxId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMaxId);
                                lSelection = "Playlist1Time";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist1ScreenId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist1PictureBoxId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist1AnimationBoxId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist1Sound";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                
                                // Pictures e Animations da aggiornare
                                lIds = new List<int>();
                                // The media merge needs both bounds above zero and max strictly
                                // above min. Example: min 100 and max 119 cover ids 100 to 119
                                // inclusive. Min 100 with max 100 is not merged, and a bound of 0
                                // or -1 also skips the merge, so only the scalar keys are copied.
                                if (lPlaylistMinId > 0 && lPlaylistMaxId > 0 && lPlaylistMaxId > lPlaylistMinId)
                                {
                                    for (int i = lPlaylistMinId; i <= lPlaylistMaxId; i++)
                                    {
                                        lIds.Add(i);
                                    }
                                    // RemoveItems gets the same min and max that the copy loops
                                    // below test inclusively. It is called before the copies, so
                                    // the machine lists are trimmed by the range before the MMI
                                    // items in it are appended.
                                    lMachineGlobal.Body.Pictures.RemoveItems(lPlaylistMinId, lPlaylistMaxId);
                                    lMachineGlobal.Body.Animations.RemoveItems(lPlaylistMinId, lPlaylistMaxId);

                                    // Every MMI picture with an id inside the inclusive range is
                                    // appended. Machine pictures outside the range stay as they
                                    // were.
                                    for (int i = 0; i < lMMIGlobal.Body.Pictures.Pictures.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Pictures.Pictures[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Pictures.Pictures[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Pictures.Pictures.Add(lMMIGlobal.Body.Pictures.Pictures[i]);
                                        }
                                    }
                                    // The appended pictures sit at the end of the list, so the
                                    // list is sorted again by ascending id. The comparison returns
                                    // -1, 0 or 1 without subtracting ids, so it cannot overflow
                                    // for extreme ids. List.Sort is not stable, so items with
                                    // equal ids may change their relative order.
                                    lMachineGlobal.Body.Pictures.Pictures.Sort(delegate (XmlCommon_Picture a, XmlCommon_Picture b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });

                                    // Animations go through the same copy and sort as pictures,
                                    // using the same bounds, so both lists end up covering the
                                    // same range.
                                    for (int i = 0; i < lMMIGlobal.Body.Animations.Animations.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Animations.Animations[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Animations.Animations[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Animations.Animations.Add(lMMIGlobal.Body.Animations.Animations[i]);
                                        }
                                    }
                                    lMachineGlobal.Body.Animations.Animations.Sort(delegate (XmlCommon_Animation a, XmlCommon_Animation b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });
                                }

                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                // The marker rule runs after the playlist keys and media are
                                // written. The save is requested whether or not the marker
                                // changed.
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.PlaylistDisabled:
                                // Playlist2
                                lSelection = "Playlist2Lenght";
                                // Same steps as the Playlist1 group, using the Playlist2 keys and
                                // range. Only the key prefix differs between the three numbered
                                // playlist cases, so a change to one of them usually has to be
                                // made in the other two as well.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist2Type";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist2Id";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist2IdMin";
                                lPlaylistMinId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMinId);
                                lSelection = "Playlist2IdMax";
                                lPlaylistMaxId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMaxId);
                                lSelection = "Playlist2Time";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist2ScreenId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist2PictureBoxId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist2AnimationBoxId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist2Sound";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));

                                // Pictures e Animations da aggiornare
                                lIds = new List<int>();
                                // The same strict rule applies. Example: min 300 and max 301 merge
                                // ids 300 and 301, while min 300 and max 300 merge nothing.
                                if (lPlaylistMinId > 0 && lPlaylistMaxId > 0 && lPlaylistMaxId > lPlaylistMinId)
                                {
                                    for (int i = lPlaylistMinId; i <= lPlaylistMaxId; i++)
                                    {
                                        lIds.Add(i);
                                    }
                                    lMachineGlobal.Body.Pictures.RemoveItems(lPlaylistMinId, lPlaylistMaxId);
                                    lMachineGlobal.Body.Animations.RemoveItems(lPlaylistMinId, lPlaylistMaxId);

                                    for (int i = 0; i < lMMIGlobal.Body.Pictures.Pictures.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Pictures.Pictures[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Pictures.Pictures[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Pictures.Pictures.Add(lMMIGlobal.Body.Pictures.Pictures[i]);
                                        }
                                    }
                                    lMachineGlobal.Body.Pictures.Pictures.Sort(delegate (XmlCommon_Picture a, XmlCommon_Picture b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });

                                    for (int i = 0; i < lMMIGlobal.Body.Animations.Animations.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Animations.Animations[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Animations.Animations[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Animations.Animations.Add(lMMIGlobal.Body.Animations.Animations[i]);
                                        }
                                    }
                                    lMachineGlobal.Body.Animations.Animations.Sort(delegate (XmlCommon_Animation a, XmlCommon_Animation b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });
                                }

                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.PlaylistRotation:
                                // Playlist3
                                lSelection = "Playlist3Lenght";
                                // This is the third copy of the playlist steps, using the
                                // Playlist3 keys and their own min and max.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist3Type";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist3Id";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist3IdMin";
                                lPlaylistMinId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMinId);
                                lSelection = "Playlist3IdMax";
                                lPlaylistMaxId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMaxId);
                                lSelection = "Playlist3Time";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "Playlist3ScreenId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist3PictureBoxId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist3AnimationBoxId";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "Playlist3Sound";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));

                                // Pictures e Animations da aggiornare
                                lIds = new List<int>();
                                // The range test and the replacement work exactly as in the two
                                // playlist cases above.
                                if (lPlaylistMinId > 0 && lPlaylistMaxId > 0 && lPlaylistMaxId > lPlaylistMinId)
                                {
                                    for (int i = lPlaylistMinId; i <= lPlaylistMaxId; i++)
                                    {
                                        lIds.Add(i);
                                    }
                                    lMachineGlobal.Body.Pictures.RemoveItems(lPlaylistMinId, lPlaylistMaxId);
                                    lMachineGlobal.Body.Animations.RemoveItems(lPlaylistMinId, lPlaylistMaxId);

                                    for (int i = 0; i < lMMIGlobal.Body.Pictures.Pictures.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Pictures.Pictures[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Pictures.Pictures[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Pictures.Pictures.Add(lMMIGlobal.Body.Pictures.Pictures[i]);
                                        }
                                    }
                                    lMachineGlobal.Body.Pictures.Pictures.Sort(delegate (XmlCommon_Picture a, XmlCommon_Picture b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });

                                    for (int i = 0; i < lMMIGlobal.Body.Animations.Animations.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Animations.Animations[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Animations.Animations[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Animations.Animations.Add(lMMIGlobal.Body.Animations.Animations[i]);
                                        }
                                    }
                                    lMachineGlobal.Body.Animations.Animations.Sort(delegate (XmlCommon_Animation a, XmlCommon_Animation b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });
                                }

                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.PlaylistDirect:
                                // Selection Playlist

                                lSelection = "SelectionPlay";
                                // The direct playlist group copies per-selection blocks: a base
                                // key plus five range blocks each for play, sound and type. It
                                // describes its media range by a first id and a count instead of a
                                // min and a max.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlay000To027";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlay028To055";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlay056To083";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlay084To111";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlay112To139";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlayFirstId";
                                // lPlaylistMinId takes the first id. lPlaylistMaxId is first
                                // loaded with the count rather than an id, and both are written to
                                // the machine file as read.
                                lPlaylistMinId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMinId);
                                lSelection = "SelectionPlayCount";
                                lPlaylistMaxId = lMMIGlobal.GetGlobals_Int(lSelection);
                                lMachineGlobal.SetGlobals(lSelection, lPlaylistMaxId);

                                // SelectionPlayCount is written to the machine file as a count
                                // first and only then turned into the last id of the range, so
                                // these two steps must stay in this order. For example, FirstId
                                // 200 with Count 20 gives 219, and ids 200 to 219 inclusive (20
                                // ids) are replaced. A count of 0 leaves the last id below the
                                // first, and the picture and animation merge below is skipped.
                                lPlaylistMaxId = lPlaylistMinId + lPlaylistMaxId - 1;

                                // These keys are copied after the range conversion and do not
                                // depend on it. The conversion only feeds the media merge below.
                                lSelection = "SelectionPlayPath";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlaySound";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlaySound000To027";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlaySound028To055";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlaySound056To083";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlaySound084To111";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlaySound112To139";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));

                                lSelection = "SelectionPlayType";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlayType000To027";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlayType028To055";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlayType056To083";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlayType084To111";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "SelectionPlayType112To139";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));

                                // Pictures e Animations da aggiornare
                                lIds = new List<int>();
                                // Unlike the three numbered playlists, this test accepts a range
                                // of a single id. Example: FirstId 200 with Count 1 gives a last
                                // id of 200, and since 200 >= 200 the picture and animation with
                                // id 200 are replaced.
                                if (lPlaylistMinId > 0 && lPlaylistMaxId > 0 && lPlaylistMaxId >= lPlaylistMinId)
                                {
                                    for (int i = lPlaylistMinId; i <= lPlaylistMaxId; i++)
                                    {
                                        lIds.Add(i);
                                    }
                                    lMachineGlobal.Body.Pictures.RemoveItems(lPlaylistMinId, lPlaylistMaxId);
                                    lMachineGlobal.Body.Animations.RemoveItems(lPlaylistMinId, lPlaylistMaxId);

                                    for (int i = 0; i < lMMIGlobal.Body.Pictures.Pictures.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Pictures.Pictures[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Pictures.Pictures[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Pictures.Pictures.Add(lMMIGlobal.Body.Pictures.Pictures[i]);
                                        }
                                    }
                                    // In this case pictures are reordered by the pictures
                                    // collection's own Sort, not by the inline comparison used in
                                    // the other cases. Animations below still use the inline
                                    // comparison.
                                    lMachineGlobal.Body.Pictures.Sort();

                                    for (int i = 0; i < lMMIGlobal.Body.Animations.Animations.Count; i++)
                                    {
                                        if (lMMIGlobal.Body.Animations.Animations[i].Id >= lPlaylistMinId && lMMIGlobal.Body.Animations.Animations[i].Id <= lPlaylistMaxId)
                                        {
                                            lMachineGlobal.Body.Animations.Animations.Add(lMMIGlobal.Body.Animations.Animations[i]);
                                        }
                                    }
                                    lMachineGlobal.Body.Animations.Animations.Sort(delegate (XmlCommon_Animation a, XmlCommon_Animation b)
                                    {
                                        return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
                                    });
                                }

                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.Rss:
                                // Rss
                                lSelection = "RssUrl";
                                // The URL and the enabled flag are copied through the string
                                // getter and the two refresh times through the integer getter. No
                                // range logic applies here.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "RssFeedRefreshTimeSec";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "RssItemRefreshTimeSec";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "RssFeedEnabled";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));

                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                // The marker rule runs as in the other groups, and the save is
                                // requested whether or not the marker changed.
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                lSaveMachineGlobal = true;
                                break;
                            case ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo:
                                // Brands
                                lSelection = "BrandMainOffset";
                                // Brand, category and promo keys are copied as a flat list with no
                                // id range and no media merge. Most offsets, lengths and set
                                // minimums go through the integer getter.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandMainPictureSet1Min";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandMainPictureSet2Min";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandMainPictureSet3Min";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandMainPictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric1Offset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric1Length";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric1PictureSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric1PictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric2Offset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric2Length";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric2PictureSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGeneric2PictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGenericSelOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGenericSelLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGenericSelPictureSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandGenericSelPictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandBeansOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandBeansLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandBeansPictureSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandBeansPictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "BrandSelectionToPicture000To019";
                                // The selection-to-picture blocks are copied as text, one block
                                // per range key.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "BrandSelectionToPicture020To039";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "BrandSelectionToPicture040To059";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                // Category...
                                lSelection = "CategoryButtonIds";
                                // Several category keys, such as the ids, type, enabled, picture
                                // offset, brand offset and label offset, are read as strings,
                                // while their set minimums and lengths are read as integers. Keep
                                // each getter as it is when editing.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "CategoryButtonNum";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonsType";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "CategoryButtonEnabled";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "CategoryButtonPictureOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "CategoryButtonPictureSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonPictureSetMinDisabili";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonPictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonBrandOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "CategoryButtonBrandSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonBrandSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonLabelOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "CategoryButtonLabelSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "CategoryButtonLabelSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                // Promo...
                                lSelection = "PromoButtonIds";
                                // The promo keys mirror the category keys one for one under a
                                // different prefix, with the same split between string and integer
                                // getters.
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "PromoButtonNum";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "PromoButtonsType";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "PromoButtonEnabled";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "PromoButtonPictureOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "PromoButtonPictureSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "PromoButtonPictureSetMinDisabili";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "PromoButtonPictureSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "PromoButtonLabelOffset";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_String(lSelection));
                                lSelection = "PromoButtonLabelSetMin";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                lSelection = "PromoButtonLabelSetLength";
                                lMachineGlobal.SetGlobals(lSelection, lMMIGlobal.GetGlobals_Int(lSelection));
                                // Una volta scritto il Global Bin va popolato il parametro TouchInitMarker
                                lSelection = "TouchInitMarker";
                                lValue = lMachineGlobal.GetGlobals_Int(lSelection);
                                if (lValue != -1 && lValue != 1)
                                {
                                    lMachineGlobal.SetGlobals("TouchInitMarker", 1);
                                }
                                // Here too the save is requested whatever the marker was, because
                                // the brand, category and promo keys above were already written.
                                lSaveMachineGlobal = true;

                                break;
                            default:
                                // Any group type not listed writes nothing, leaves the save flag
                                // false and ends as OperationCancelled.
                                break;
                        }
                    }

                    // Salvo
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok && lMachineGlobal != null && lSaveMachineGlobal)
                    {
                        // The machine file is written back to its edited path in overwrite mode,
                        // but only when a group asked for a save and every step so far left Ok.
                        lMachineGlobal.Save(pMachineGlobal.Path_Win_Edited, GigaTouchGlobal.SaveMode.Overwrite, true);
                    }

                    // Libero i decadi
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok && lMMIGlobal != null)
                    {
                        // After the save, both documents are closed and their references cleared,
                        // the MMI file first and then the machine file.
                        lMMIGlobal.Close();
                        lMMIGlobal = null;
                    }
                    if (lRetVal == GigaTouchGlobal.RetCodes.Ok && lMachineGlobal != null)
                    {
                        lMachineGlobal.Close();
                        lMachineGlobal = null;
                    }
                }

                // Example: a Messages review whose machine marker is already 1 writes nothing, so
                // the result is OperationCancelled. A failure code from opening or loading either
                // file is kept as it is, because this test needs Ok.
                if(!lSaveMachineGlobal && lRetVal == GigaTouchGlobal.RetCodes.Ok) // se non richiesto == non salvato != errore
                {
                    lRetVal = GigaTouchGlobal.RetCodes.OperationCancelled;
                }
            }
            catch (Exception Ex)
            {
                // An exception anywhere, including during the save or close, replaces the result
                // with the code from WriteException.
                lRetVal = GigaTouchGlobal.WriteException(Ex);
            }

            return lRetVal;
        }
    }
}
