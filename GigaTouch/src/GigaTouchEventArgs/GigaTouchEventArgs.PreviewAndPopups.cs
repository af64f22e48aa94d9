/*
 * Defines the event argument types raised for property previews, browser selection, animation
 * playback, file transfer, option edits, file changes, popup commands, language choices and
 * entering edit mode. Each one takes its values in a constructor and exposes them only through
 * read-only properties, so every handler sees the same fixed snapshot. Several classes send all
 * their constructor overloads through one private Init method, which fills defaults such as a
 * property id of -1 or false flags for arguments a shorter overload leaves out.
 * ChangeItemsEventArgs is the only type whose properties compute values: they read and split the
 * first entry of its file lists.
 */
using System;
using System.Collections.Generic;
using GigaTouch.Package ;
using System.Windows.Controls;
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel ;
using System.Data ;
using static GigaTouch.GigaTouchGlobal;



namespace GigaTouch.GigaTouchEventArgs {
    #region PreviewObjectValueChanged

    /// <summary>
    /// Carries a property edit on a StateMachineObjectDefinition as the new value, the old value
    /// and the property it touches. The property is given both by its specific name and by its
    /// generic attribute.
    /// </summary>
    public class PreviewObjectValueChangedEventArgs : EventArgs
    {
        private object newValue;
        private object oldValue;
        /// <summary>
        /// No constructor accepts this directly. Each one derives it from the specific property
        /// name through GTGlobal.ConversionManager.SpecificPropertyToGeneric, so the generic and
        /// specific fields always describe the same property.
        /// </summary>
        private GigaTouchGlobal.GenericStateMachineObjectAttributes genericEditedProperty;
        private StateMachineObjectDefinition obj;
        /// <summary>
        /// False whenever one of the two overloads without pApplyOnlyToObj is used.
        /// </summary>
        private bool applyOnlyToObj;
        private string specificEditedProperty = "";
        /// <summary>
        /// Stays -1 when a constructor without pPropertyId is used, because the matching Init
        /// overload never assigns it. Handlers can test for -1 to tell that no id was supplied.
        /// </summary>
        private int propertyId = -1;

        public StateMachineObjectDefinition EditedObject
        {
            get { return obj; }
        }
        public object NewValue
        {
            get { return newValue; }
        }
        public object OldValue
        {
            get { return oldValue; }
        }
        public int PropertyId
        {
            get { return propertyId; }
        }
        public GigaTouchGlobal.GenericStateMachineObjectAttributes GenericEditedProperty
        {
            get { return genericEditedProperty; }
        }
        public string SpecificEditedProperty
        {
            get { return specificEditedProperty; }
        }
        public bool ApplyOnlyToObj
        {
            get { return applyOnlyToObj; }
        }

        /// <summary>
        /// The four constructors cover every combination of having or not having a property id and
        /// an apply-only flag. All of them convert the specific property name to its generic
        /// attribute before storing anything.
        /// </summary>
        public PreviewObjectValueChangedEventArgs(object pNewValue, object pOldValue, string pSpecificEditedProperty, StateMachineObjectDefinition pEditedObject)
        {
            Init_PreviewObjectValueChangedEventArgs(pNewValue, pOldValue, pSpecificEditedProperty, GTGlobal.ConversionManager.SpecificPropertyToGeneric(pSpecificEditedProperty), pEditedObject, false);
        }
        public PreviewObjectValueChangedEventArgs(object pNewValue, object pOldValue, string pSpecificEditedProperty, StateMachineObjectDefinition pEditedObject, bool pApplyOnlyToObj)
        {
            Init_PreviewObjectValueChangedEventArgs(pNewValue, pOldValue, pSpecificEditedProperty, GTGlobal.ConversionManager.SpecificPropertyToGeneric(pSpecificEditedProperty), pEditedObject, pApplyOnlyToObj);
        }
        public PreviewObjectValueChangedEventArgs(object pNewValue, object pOldValue, int pPropertyId, string pSpecificEditedProperty, StateMachineObjectDefinition pEditedObject)
        {
            Init_PreviewObjectValueChangedEventArgs(pNewValue, pOldValue, pPropertyId, pSpecificEditedProperty, GTGlobal.ConversionManager.SpecificPropertyToGeneric(pSpecificEditedProperty), pEditedObject, false);
        }
        public PreviewObjectValueChangedEventArgs(object pNewValue, object pOldValue, int pPropertyId, string pSpecificEditedProperty, StateMachineObjectDefinition pEditedObject, bool pApplyOnlyToObj)
        {
            Init_PreviewObjectValueChangedEventArgs(pNewValue, pOldValue, pPropertyId, pSpecificEditedProperty, GTGlobal.ConversionManager.SpecificPropertyToGeneric(pSpecificEditedProperty), pEditedObject, pApplyOnlyToObj);
        }

        /// <summary>
        /// Used by the overloads without an id. It assigns everything except propertyId, which
        /// therefore keeps its -1 initializer.
        /// </summary>
        private void Init_PreviewObjectValueChangedEventArgs(object pNewValue, object pOldValue, string pSpecificEditedProperty, GigaTouchGlobal.GenericStateMachineObjectAttributes pGenericEditedProperty, StateMachineObjectDefinition pEditedObject, bool pApplyOnlyToObj)
        {
            newValue = pNewValue;
            oldValue = pOldValue;
            specificEditedProperty = pSpecificEditedProperty;
            genericEditedProperty = pGenericEditedProperty;
            obj = pEditedObject;
            applyOnlyToObj = pApplyOnlyToObj;
        }
        /// <summary>
        /// Same as the other Init overload, plus propertyId. Keep the two in step when adding a
        /// field, or one group of constructors will leave it at its default.
        /// </summary>
        private void Init_PreviewObjectValueChangedEventArgs(object pNewValue, object pOldValue, int pPropertyId, string pSpecificEditedProperty, GigaTouchGlobal.GenericStateMachineObjectAttributes pGenericEditedProperty, StateMachineObjectDefinition pEditedObject, bool pApplyOnlyToObj)
        {
            newValue = pNewValue;
            oldValue = pOldValue;
            propertyId = pPropertyId;
            specificEditedProperty = pSpecificEditedProperty;
            genericEditedProperty = pGenericEditedProperty;
            obj = pEditedObject;
            applyOnlyToObj = pApplyOnlyToObj;
        }

    }

    #endregion

    #region BrowserRowSelected

    /// <summary>
    /// Pairs the ArchiveObject describing the selected browser row with its RepositoryNode, both
    /// stored exactly as passed.
    /// </summary>
    public class BrowserRowSelectedEventArg : EventArgs {

        private ArchiveObject selectedRowType;
        private RepositoryNode node;

        public ArchiveObject SelectedRowType {
            get { return selectedRowType; }
        }
        public RepositoryNode Node {
            get { return node; }
        }

        public BrowserRowSelectedEventArg(ArchiveObject pSelectedRowType, RepositoryNode pNode) {
            selectedRowType = pSelectedRowType;
            node = pNode;
        }
        
    }

    #endregion

    #region AnimationEvents

    /// <summary>
    /// Reports the current playback position as a frame number held in a double, so it can carry a
    /// fractional frame.
    /// </summary>
    public class AnimationUpdateEventArgs : EventArgs {

        private double actualFrame;

        public double ActualFrame {
            get { return actualFrame; }
        }

        public AnimationUpdateEventArgs(double pActualFrame) {

            actualFrame = pActualFrame;

        }

    }

    /// <summary>
    /// Reports the size of the opened media and its frame count.
    /// </summary>
    public class AnimationOpenedEventArgs : EventArgs {

        private int mediaHeight;
        private int mediaWidth;
        private int totalFrames;

        public int MediaHeight {
            get { return mediaHeight; }
        }
        public int MediaWidth {
            get { return mediaWidth; }
        }
        public int TotalFrames {
            get { return totalFrames; }
        }

        /// <summary>
        /// Height comes before width. Swapping the two arguments at a call site would silently swap
        /// MediaHeight and MediaWidth.
        /// </summary>
        public AnimationOpenedEventArgs(int pMediaHeigth, int pMediaWidth, int pTotalFrames) {

            mediaHeight = pMediaHeigth;
            mediaWidth = pMediaWidth;
            totalFrames = pTotalFrames;

        }

    }

    #endregion

    #region SshTransfer

    /// <summary>
    /// Carries the ReviewPanel.ReviewFile involved in a transfer, stored as passed.
    /// </summary>
    public class SshTransferEventArgs : EventArgs {

        private ReviewPanel.ReviewFile file;

        public ReviewPanel.ReviewFile File {
            get { return file; }
        }

        public SshTransferEventArgs(ReviewPanel.ReviewFile pFile) {

            file = pFile;

        }

    }

    #endregion

    #region OptionTextUpdatedEvent
    /// <summary>
    /// Reports a text option change as a key and its new string value. The "" initializers are
    /// always overwritten by the constructor, so a null argument reaches the handler as null.
    /// </summary>
    public class OptionTextUpdatedEventArgs : EventArgs {

        private string optionKey = "";
        private string optionValue = "";

        public string OptionKey {
            get { return optionKey; }
        }
        public string OptionValue {
            get { return optionValue; }
        }

        public OptionTextUpdatedEventArgs(string pOptionKey, string pOptionValue) {

            optionValue = pOptionValue;
            optionKey = pOptionKey;

        }

    }
    #endregion

    #region OptionCheckedChangedEvent
    /// <summary>
    /// Reports a checkbox option change as a key and its new checked state.
    /// </summary>
    public class OptionCheckedChangedEventArgs : EventArgs {

        private string optionKey = "";
        private bool optionValue;

        public string OptionKey {
            get { return optionKey; }
        }
        public bool OptionValue {
            get { return optionValue; }
        }

        public OptionCheckedChangedEventArgs(string pOptionKey, bool pOptionValue) {

            optionValue = pOptionValue;
            optionKey = pOptionKey;

        }

    }
    #endregion

    #region SelectFilesActions

    /// <summary>
    /// Describes a replacement of files: the entries in FilesToEliminate are taken out and those in
    /// FilesToUse take their place. The source locations are optional. The single-value properties
    /// all read index 0, so they assume a non-null list holds at least one entry.
    /// </summary>
    public class ChangeItemsEventArgs : EventArgs {

        private List<string> filesToEliminate;
        /// <summary>
        /// Only the overloads that take MediaLocation arguments create this list. Otherwise it
        /// stays null, and FileToEliminate_Location falls back to its default.
        /// </summary>
        private List<MediaLocation> filesToEliminateLocations;

        private List<string> filesToUse;

        public List<string> FilesToEliminate {
            get { return filesToEliminate; }
        }
        /// <summary>
        /// Returns null only when the list itself is null. Every constructor creates this list, so
        /// in practice it returns the first source file.
        /// </summary>
        public string FileToEliminate_Full {
            get {
                string ret = null;
                if (filesToEliminate != null) {
                    ret = filesToEliminate[0];
                }
                return ret;
            }
        }
        /// <summary>
        /// Runs the first source file through SystemUtil.GetFolderPath. A null first entry is
        /// passed on as null without the call.
        /// </summary>
        public string FileToEliminate_Path {
            get {
                string ret = this.FileToEliminate_Full;
                if (ret != null) {
                    ret = GigaTouch.SystemUtil.GetFolderPath(ret);
                }
                return ret;
            }
        }
        /// <summary>
        /// Runs the first source file through SystemUtil.GetFileName_Ext, again passing null
        /// straight through.
        /// </summary>
        public string FileToEliminate_Name {
            get {
                string ret = this.FileToEliminate_Full;
                if (ret != null) {
                    ret = GigaTouch.SystemUtil.GetFileName_Ext(ret);
                }
                return ret;
            }
        }

        public List<MediaLocation> FilesToEliminate_Locations {
            get { return filesToEliminateLocations; }
        }
        /// <summary>
        /// Defaults to MediaLocation.Repository when no locations were given. For example, new
        /// ChangeItemsEventArgs("a.png", "b.png") reports Repository, while the overload given
        /// MediaLocation.Repository's sibling value reports that value from index 0.
        /// </summary>
        public MediaLocation FileToEliminate_Location {
            get {
                MediaLocation ret = MediaLocation.Repository;
                if (filesToEliminateLocations != null) {
                    ret = filesToEliminateLocations[0];
                }
                return ret;
            }
        }

        public List<string> FilesToUse {
            get { return filesToUse; }
        }
        /// <summary>
        /// Null when the single-source constructor was used, since that overload sets filesToUse to
        /// null. The FileToUse_Path and FileToUse_Name getters then also return null.
        /// </summary>
        public string FileToUse_Full {
            get {
                string ret = null;
                if (filesToUse != null) {
                    ret = filesToUse[0];
                }
                return ret;
            }
        }
        /// <summary>
        /// Folder part of the first destination, through SystemUtil.GetFolderPath.
        /// </summary>
        public string FileToUse_Path {
            get {
                string ret = this.FileToUse_Full ;
                if (ret != null) {
                    ret = GigaTouch.SystemUtil.GetFolderPath(ret);
                }
                return ret;
            }
        }
        /// <summary>
        /// File-name part of the first destination, through SystemUtil.GetFileName_Ext.
        /// </summary>
        public string FileToUse_Name {
            get {
                string ret = this.FileToUse_Full ;
                if (ret != null) {
                    ret = GigaTouch.SystemUtil.GetFileName_Ext(ret);
                }
                return ret;
            }
        }

        /// <summary>
        /// Only removes a file. FilesToUse is null rather than empty, so handlers must null-check
        /// it before reading Count.
        /// </summary>
        public ChangeItemsEventArgs(string pSourceFile) {

            filesToEliminate = new List<string>();
            filesToEliminate.Add(pSourceFile);
            filesToUse = null;

        }
        public ChangeItemsEventArgs(string pSourceFile, string pDestinationFile) {
            filesToEliminate = new List<string>();
            filesToEliminate.Add(pSourceFile);
            filesToUse = new List<string>();
            filesToUse.Add(pDestinationFile);
        }

        public ChangeItemsEventArgs(string pSourceFile, MediaLocation pSourceLocation, string pDestinationFile) {
            filesToEliminate = new List<string>();
            filesToEliminate.Add(pSourceFile);
            filesToEliminateLocations = new List<MediaLocation>();
            filesToEliminateLocations.Add(pSourceLocation);
            filesToUse = new List<string>();
            filesToUse.Add(pDestinationFile);
        }

        /// <summary>
        /// AddRange copies the entries into new lists, so later changes to the caller's lists do
        /// not reach this object. A null argument makes AddRange throw ArgumentNullException. The
        /// two lists are not checked to have matching lengths.
        /// </summary>
        public ChangeItemsEventArgs(List<string> pSourceFiles, List<string> pDestinationFiles) {
            filesToEliminate = new List<string>();
            filesToEliminate.AddRange(pSourceFiles);
            filesToUse = new List<string>();
            filesToUse.AddRange(pDestinationFiles);
        }

        /// <summary>
        /// The location list is copied in the same way and, like the file lists, its length is not
        /// checked against pSourceFiles.
        /// </summary>
        public ChangeItemsEventArgs(List<string> pSourceFiles, List<MediaLocation> pSourceLocations, List<string> pDestinationFiles) {
            filesToEliminate = new List<string>();
            filesToEliminate.AddRange(pSourceFiles);
            filesToEliminateLocations = new List<MediaLocation>();
            filesToEliminateLocations.AddRange(pSourceLocations);
            filesToUse = new List<string>();
            filesToUse.AddRange(pDestinationFiles);
        }

        /// <summary>
        /// Builds the destination by joining folder and name with a backslash. For example, "media"
        /// and "a.png" give "media\a.png". A folder that already ends in a backslash produces a
        /// doubled separator.
        /// </summary>
        public ChangeItemsEventArgs(string pSourceFile, string pDestinationFilePath, string pDestinationFileName) {
            filesToEliminate = new List<string>();
            filesToEliminate.Add(pSourceFile);
            filesToUse = new List<string>();
            filesToUse.Add(pDestinationFilePath + "\\" + pDestinationFileName);
        }

        /// <summary>
        /// Same joining as the overload above, with the source location recorded at index 0 of the
        /// location list.
        /// </summary>
        public ChangeItemsEventArgs(string pSourceFile, MediaLocation pLocation, string pDestinationFilePath, string pDestinationFileName) {
            filesToEliminate = new List<string>();
            filesToEliminate.Add(pSourceFile);
            filesToEliminateLocations = new List<MediaLocation>();
            filesToEliminateLocations.Add(pLocation);
            filesToUse = new List<string>();
            filesToUse.Add(pDestinationFilePath + "\\" + pDestinationFileName);
        }

        /// <summary>
        /// Joins every destination name to the one shared folder, in order. For example, "out" with
        /// ["a.png", "b.png"] gives ["out\a.png", "out\b.png"]. A null name list leaves FilesToUse
        /// empty rather than null.
        /// </summary>
        public ChangeItemsEventArgs(List<string> pSourceFiles, string pDestinationFilePath, List<string> pDestinationFileNames) {
            filesToEliminate = new List<string>();
            filesToEliminate.AddRange(pSourceFiles);
            filesToUse = new List<string>();
            if (pDestinationFileNames != null) {
                for (int i = 0; i < pDestinationFileNames.Count; i++) {
                    filesToUse.Add(pDestinationFilePath + "\\" + pDestinationFileNames[i]);
                }
            }
        }

        /// <summary>
        /// Same destination joining as the overload above, with the source locations copied
        /// alongside the source files.
        /// </summary>
        public ChangeItemsEventArgs(List<string> pSourceFiles, List<MediaLocation> pSourceLocations, string pDestinationFilePath, List<string> pDestinationFileNames) {
            filesToEliminate = new List<string>();
            filesToEliminate.AddRange(pSourceFiles);
            filesToEliminateLocations = new List<MediaLocation>();
            filesToEliminateLocations.AddRange(pSourceLocations );
            filesToUse = new List<string>();
            if (pDestinationFileNames != null) {
                for (int i = 0; i < pDestinationFileNames.Count; i++) {
                    filesToUse.Add(pDestinationFilePath + "\\" + pDestinationFileNames[i]);
                }
            }
        }

    }

    #endregion

    #region EnableCommands

    /// <summary>
    /// Asks a popup to set the enabled state of one of its command buttons, chosen by
    /// PopupCommandType.
    /// </summary>
    public class EnablePopupCommandEventArgs : EventArgs {

        public enum PopupCommandType {
            Cancel,
            Positive,
            Negative
        }

        private PopupCommandType commandToSet;
        private bool stateToSet;

        public PopupCommandType CommandToSet {
            get { return commandToSet; }
        }
        public bool StateToSet {
            get { return stateToSet; }
        }

        /// <summary>
        /// Omitting the state means enable: StateToSet becomes true.
        /// </summary>
        public EnablePopupCommandEventArgs(PopupCommandType pCommandToSet) {
            commandToSet = pCommandToSet;
            stateToSet = true;
        }
        public EnablePopupCommandEventArgs(PopupCommandType pCommandToSet, bool pStateToSet) {
            commandToSet = pCommandToSet;
            stateToSet = pStateToSet;
        }

    }

    #endregion

    #region SelectedFileEvent

    public class FileSelectedEventArgs : EventArgs {

        private string selectedFile = "";

        public string SelectedFile {
            get { return selectedFile; }
        }

        public FileSelectedEventArgs(string pSelectedFile) {

            selectedFile = pSelectedFile;

        }

    }

    #endregion

    #region LanguageEvents

    /// <summary>
    /// Reports a language choice change. The language is given by id, and Type tells whether it
    /// came from an option-style or a check-style control.
    /// </summary>
    public class LanguageCheckedChangedEventArgs : EventArgs {

        public enum CheckedValueType {
            Option,
            Check
        }

        private int languageId = -1;
        private CheckedValueType type;

        public CheckedValueType Type {
            get { return type; }
        }
        public int LanguageId {
            get { return languageId; }
        }

        public LanguageCheckedChangedEventArgs(CheckedValueType pType, int pLanguageId) {

            type = pType;
            languageId = pLanguageId;

        }

    }

    #endregion

    #region EditMMI_EventArgs

    /// <summary>
    /// Carries what is needed to enter edit mode for a Package. It holds the package, two lifecycle
    /// flags, four overload flags and an optional DataSet. All values are stored as passed, with no
    /// checks between the flags.
    /// </summary>
    public class EnterEditMMIModeEventArgs : EventArgs {

        private Package.Package pack;
        private bool deleteFolderOnClose;
        private bool hasBeenUpgraded;
        private bool flashOverload;
        private bool sdOverload;
        private bool hddOverload;
        private bool usbOverload;
        private DataSet collectionDataSet;
        

        public Package.Package MMI {
            get { return pack; }
        }
        public bool DeleteFolderOnClose {
            get { return deleteFolderOnClose; }
        }
        public bool HasBeenUpgraded {
            get { return hasBeenUpgraded; }
        }
        public bool FlashOverload {
            get { return flashOverload; }
        }
        public bool SDOverload {
            get { return sdOverload; }
        }
        public bool HddOverload {
            get { return hddOverload; }
        }
        public bool UsbOverload {
            get { return usbOverload; }
        }
        public DataSet CollectionDataSet {
            get { return collectionDataSet; }
        }

        /// <summary>
        /// Produces an empty instance: null package, every flag false and no DataSet.
        /// </summary>
        public EnterEditMMIModeEventArgs() {

            InitEnterEditMMIEventArgs(null, false, false, false, false, false, false, null);

        }
        /// <summary>
        /// Same as the full overload, but CollectionDataSet is left null.
        /// </summary>
        public EnterEditMMIModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pHasBeenUpgraded, bool pFlashOverload, bool pSDOverload, bool pHddOverload, bool pUsbOverload) {

            InitEnterEditMMIEventArgs(pMMI, pDeleteFolderOnClose, pHasBeenUpgraded, pFlashOverload, pSDOverload, pHddOverload, pUsbOverload, null);

        }
        public EnterEditMMIModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pHasBeenUpgraded, bool pFlashOverload, bool pSDOverload, bool pHddOverload, bool pUsbOverload, DataSet pCollectionDataSet) {

            InitEnterEditMMIEventArgs(pMMI, pDeleteFolderOnClose, pHasBeenUpgraded, pFlashOverload, pSDOverload, pHddOverload, pUsbOverload, pCollectionDataSet);

        }

        /// <summary>
        /// The single place that assigns every field, shared by all three constructors so that
        /// defaults stay consistent across overloads.
        /// </summary>
        private void InitEnterEditMMIEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pHasBeenUpgraded, bool pFlashOverload, bool pSDOverload, bool pHddOverload, bool pUsbOverload, DataSet pCollectionDataSet) {

            pack = pMMI;
            deleteFolderOnClose = pDeleteFolderOnClose;
            hasBeenUpgraded = pHasBeenUpgraded;
            collectionDataSet = pCollectionDataSet;
            flashOverload = pFlashOverload;
            sdOverload = pSDOverload;
            hddOverload = pHddOverload;
            usbOverload = pUsbOverload;
        }

    }

    #endregion

}
