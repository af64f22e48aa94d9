/*
 * Holds a state machine description that is read from and written to XML, with
 * XmlStateMachine_Body as the serialized root holding a CRC and four collections: screens,
 * selection keyboard types, parameter keyboard types and container types. XmlStateMachine wraps
 * one body with a shared XmlSerializer, a file name and a status value that its operations move
 * forward. The expected order is Open to resolve the file name, Load to deserialize and index,
 * optional syntax, schema and logic checks, then SetEdited and Save to write back. Load needs a
 * successful Open, and Save writes only when the edited flag is set or the caller forces it.
 * Queries such as HasBrand and edits through SetEdited pass down through the body into the
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using VallaNex;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Root of the serialized file: the CRC attribute plus the four collection elements; the Has
    /// flags and PreviewableScreens are marked XmlIgnore and are computed from the collections on
    /// each read.
    /// </summary>
    [XmlRootAttribute("Body")]
    public class XmlStateMachine_Body
	{
        #region Properties
        private int crc;
		[XmlAttribute("Crc")]
        public int Crc
        {
            get { return crc; }
            set { crc = value; }
        }

        private XmlStateMachine_Screens screens = null;
        [XmlElement("Screens")]
        public XmlStateMachine_Screens Screens
        {
            get { return screens; }
            // The setter stores a new object built from the value by the copy constructor, not the
            // assigned reference.
            set { screens = new XmlStateMachine_Screens(value); }
        }
        /// <summary>
        /// Returns null when no screens are held, otherwise a separate screens object holding only
        /// the previewable ones.
        /// </summary>
        [XmlIgnore]
        public XmlStateMachine_Screens PreviewableScreens
        {
            get
            {
                XmlStateMachine_Screens returnValue = null;
                if (screens != null)
                {
                    // Removals below are made on the list of this new object built from the stored
                    // screens.
                    returnValue = new XmlStateMachine_Screens(screens);
                    for (int i = 0; i < returnValue.Screens.Count; i++)
                    {
                        // Only a value equal to FALSE, ignoring case, drops a screen; any other
                        // text, empty included, keeps it.
                        if (returnValue.Screens[i].Previewable.ToUpper() == "FALSE")
                        {
                            returnValue.Screens.RemoveAt(i);
                            // Step back so the element that shifted into slot i is tested as well;
                            // for previewable flags false, false, true the first two are removed
                            // in turn at index 0 and only the third remains.
                            i--;
                        }
                    }
                }
                return returnValue;
            }
        }

        private XmlStateMachine_SelectionKeyboardTypes selectionKeyboardTypes;
        [XmlElement("SelectionKeyboardTypes")]
        public XmlStateMachine_SelectionKeyboardTypes SelectionKeyboardTypes
        {
            get { return selectionKeyboardTypes; }
            set { selectionKeyboardTypes = new XmlStateMachine_SelectionKeyboardTypes(value); }
        }

        private XmlStateMachine_ParameterKeyboardTypes parameterKeyboardTypes;
        [XmlElement("ParameterKeyboardTypes")]
        public XmlStateMachine_ParameterKeyboardTypes ParameterKeyboardTypes
        {
            get { return parameterKeyboardTypes; }
            // Unlike Screens and SelectionKeyboardTypes, this setter keeps the assigned reference
            // itself, so caller and body share one object.
            set { parameterKeyboardTypes = value; }
        }

        private XmlStateMachine_ContainerTypes containerTypes;
        [XmlElement("ContainerTypes")]
        public XmlStateMachine_ContainerTypes ContainerTypes
        {
            get { return containerTypes; }
            // As with ParameterKeyboardTypes, the assigned reference is stored as is.
            set { containerTypes = value; }
        }

        private bool hasRssLabel = false;
        [XmlIgnore]
        public bool HasRssLabel
        {
            get
            {
                // The field is recomputed on every read; the checks stop at the first collection
                // that reports a label, in the order screens, selection, parameter, container, and
                // null collections are skipped.
                hasRssLabel = false;
                if (screens != null && screens.HasRssLabel) hasRssLabel = true;
                if (!hasRssLabel && selectionKeyboardTypes != null && selectionKeyboardTypes.HasRssLabel) hasRssLabel = true;
                if (!hasRssLabel && parameterKeyboardTypes != null && parameterKeyboardTypes.HasRssLabel) hasRssLabel = true;
                if (!hasRssLabel && containerTypes != null && containerTypes.HasRssLabel) hasRssLabel = true;
                return hasRssLabel;
            }
        }

        private bool hasBrand = false;
        [XmlIgnore]
        public bool HasBrand
        {
            get
            {
                // Same pattern as HasRssLabel: recomputed on each read, true if any non-null
                // collection reports a brand.
                hasBrand = false;
                if (screens != null && screens.HasBrand) hasBrand = true;
                if (!hasBrand && selectionKeyboardTypes != null && selectionKeyboardTypes.HasBrand) hasBrand = true;
                if (!hasBrand && parameterKeyboardTypes != null && parameterKeyboardTypes.HasBrand) hasBrand = true;
                if (!hasBrand && containerTypes != null && containerTypes.HasBrand) hasBrand = true;
                return hasBrand;
            }
        }

        private bool hasCategory = false;
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                // Same pattern as HasRssLabel, for categories.
                hasCategory = false;
                if (screens != null && screens.HasCategory) hasCategory = true;
                if (!hasCategory && selectionKeyboardTypes != null && selectionKeyboardTypes.HasCategory) hasCategory = true;
                if (!hasCategory && parameterKeyboardTypes != null && parameterKeyboardTypes.HasCategory) hasCategory = true;
                if (!hasCategory && containerTypes != null && containerTypes.HasCategory) hasCategory = true;
                return hasCategory;
            }
        }

        private bool hasBatteryPromo = false;
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get
            {
                // Same pattern as HasRssLabel, for the battery promotion.
                hasBatteryPromo = false;
                if (screens != null && screens.HasBatteryPromo) hasBatteryPromo = true;
                if (!hasBatteryPromo && selectionKeyboardTypes != null && selectionKeyboardTypes.HasBatteryPromo) hasBatteryPromo = true;
                if (!hasBatteryPromo && parameterKeyboardTypes != null && parameterKeyboardTypes.HasBatteryPromo) hasBatteryPromo = true;
                if (!hasBatteryPromo && containerTypes != null && containerTypes.HasBatteryPromo) hasBatteryPromo = true;
                return hasBatteryPromo;
            }
        }

        private bool hasDateTime = false;
        [XmlIgnore]
        public bool HasDateTime
        {
            get
            {
                // Only the screens are asked here; the keyboard and container collections are not
                // consulted for date and time.
                hasDateTime = false;
                if (screens != null && screens.HasDateTime) hasDateTime = true;
                return hasDateTime;
            }
        }

        #endregion

        #region Constructors
        public XmlStateMachine_Body()
        { Init_StateMachine_Body(pCrc: 0, pScreens: null, pSelectionKeyboardTypes: null, pParameterKeyboardTypes: null, pContainerTypes: null); }
        public XmlStateMachine_Body(int pCrc)
        { Init_StateMachine_Body(pCrc: pCrc, pScreens: null, pSelectionKeyboardTypes: null, pParameterKeyboardTypes: null, pContainerTypes: null); }
        public XmlStateMachine_Body(XmlStateMachine_Screens pScreens)
        { Init_StateMachine_Body(pCrc: 0, pScreens: pScreens, pSelectionKeyboardTypes: null, pParameterKeyboardTypes: null, pContainerTypes: null); }
        public XmlStateMachine_Body(int pCrc, XmlStateMachine_Screens pScreens)
        { Init_StateMachine_Body(pCrc: pCrc, pScreens: pScreens, pSelectionKeyboardTypes: null, pParameterKeyboardTypes: null, pContainerTypes: null); }
        public XmlStateMachine_Body(int pCrc, XmlStateMachine_Screens pScreens, XmlStateMachine_SelectionKeyboardTypes pSelectionKeyboardTypes, XmlStateMachine_ParameterKeyboardTypes pParameterKeyboardTypes, XmlStateMachine_ContainerTypes pContainerTypes)
        { Init_StateMachine_Body(pCrc, pScreens, pSelectionKeyboardTypes, pParameterKeyboardTypes, pContainerTypes); }

        /// <summary>
        /// Leaves none of the four collections null: a given one is copied through its copy
        /// constructor, and a missing one is replaced by an empty instance.
        /// </summary>
        private void Init_StateMachine_Body(int pCrc, XmlStateMachine_Screens pScreens, XmlStateMachine_SelectionKeyboardTypes pSelectionKeyboardTypes, XmlStateMachine_ParameterKeyboardTypes pParameterKeyboardTypes, XmlStateMachine_ContainerTypes pContainerTypes)
        {
            crc = pCrc;
            if (pScreens != null)
                screens = new XmlStateMachine_Screens(pScreens);
            else
                screens = new XmlStateMachine_Screens();
            if (pSelectionKeyboardTypes != null)
                selectionKeyboardTypes = new XmlStateMachine_SelectionKeyboardTypes(pSelectionKeyboardTypes);
            else
                selectionKeyboardTypes = new XmlStateMachine_SelectionKeyboardTypes();
            if (pParameterKeyboardTypes != null)
                parameterKeyboardTypes = new XmlStateMachine_ParameterKeyboardTypes(pParameterKeyboardTypes);
            else
                parameterKeyboardTypes = new XmlStateMachine_ParameterKeyboardTypes();
            if (pContainerTypes != null)
                containerTypes = new XmlStateMachine_ContainerTypes(pContainerTypes);
            else
                containerTypes = new XmlStateMachine_ContainerTypes();
            return;
        }

        /// <summary>
        /// A non-null source has each collection passed to that collection's copy constructor; a
        /// null source gives the same state as the parameterless constructor.
        /// </summary>
        public XmlStateMachine_Body(XmlStateMachine_Body pCopy)
        {
            if (pCopy != null)
            {
                crc = pCopy.Crc;
                screens = new XmlStateMachine_Screens(pCopy.Screens);
                selectionKeyboardTypes = new XmlStateMachine_SelectionKeyboardTypes(pCopy.SelectionKeyboardTypes);
                parameterKeyboardTypes = new XmlStateMachine_ParameterKeyboardTypes(pCopy.ParameterKeyboardTypes);
                containerTypes = new XmlStateMachine_ContainerTypes(pCopy.ContainerTypes);
            }
            else
                Init_StateMachine_Body(0, null, null, null, null);
            return;
        }
        #endregion

        #region Override Functions
        public override string ToString()
        {
            return this.ToString(tabLevel: 0);
        }
        /// <summary>
        /// Output starts with Body:Crc= and the value, then each non-null collection on its own
        /// line, formatted by its own ToString with the same tabLevel.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string returnValue = "";

            returnValue = "Body:" + "Crc=" + Crc.ToString();
            if (screens != null) returnValue += Environment.NewLine + screens.ToString(tabLevel);
            if (selectionKeyboardTypes != null) returnValue += Environment.NewLine + selectionKeyboardTypes.ToString(tabLevel);
            if (parameterKeyboardTypes != null) returnValue += Environment.NewLine + parameterKeyboardTypes.ToString(tabLevel);
            if (containerTypes != null) returnValue += Environment.NewLine + containerTypes.ToString(tabLevel);

            return returnValue;
        }
        #endregion

        /// <summary>
        /// Routes the object to one collection chosen by its KeyboardType: None goes to the
        /// screens, and Selection, Parameter and Container go to their matching collection. A null
        /// object, a null collection or any other keyboard type returns Ok with nothing changed; an
        /// exception is logged and its code returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            try
            { 
                if (pObject != null)
                {
                    switch (pObject.KeyboardType)
                    {
                        case GigaTouchGlobal.KeyboardType.None:
                            if (screens != null) returnValue = screens.SetEdited(pObject);
                            break;
                        case GigaTouchGlobal.KeyboardType.Selection:
                            if (selectionKeyboardTypes != null) returnValue = selectionKeyboardTypes.SetEdited(pObject);
                            break;
                        case GigaTouchGlobal.KeyboardType.Parameter:
                            if (parameterKeyboardTypes != null) returnValue = parameterKeyboardTypes.SetEdited(pObject);
                            break;
                        case GigaTouchGlobal.KeyboardType.Container:
                            if (containerTypes != null) returnValue = containerTypes.SetEdited(pObject);
                            break;
                    }
                }
            }
            catch (Exception ex)
            { returnValue = GigaTouchGlobal.WriteException(ex); }

            return returnValue;
        }
    }

    /// <summary>
    /// Wraps one body with its file name, serializer and status; the checks, Open, Save and Load
    /// set an in-progress status while running and advance it only on success, so a failure leaves
    /// the in-progress value.
    /// </summary>
    public class XmlStateMachine
    {
        #region Private reference variables
        private XmlStateMachine_Body body = null;
        /// <summary>
        /// Shared by Serialize and Deserialize; Close sets it to null and Open rebuilds it when
        /// missing.
        /// </summary>
        private XmlSerializer ser = null;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning stores a copy made by the body copy constructor; a null value gives an empty
        /// body through that constructor.
        /// </summary>
        public XmlStateMachine_Body Body { get { return body; } set { body = new XmlStateMachine_Body(value); } }
        public GigaTouchGlobal.XmlStatus Status { get { return status; } }

        private string fileName = "";
        public string FileName { get { return fileName; } set { fileName = value; } }

        private string fileCode = "";
        public string FileCode { get { return fileCode; } }

        /// <summary>
        /// statusOpened gates Load, statusLoaded gates SetReady and SetEdited(bool), and
        /// statusEdited gates Save; Close clears the first two but not statusEdited.
        /// </summary>
        bool statusOpened = false;
        bool statusLoaded = false;
        bool statusEdited = false;
        GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;

        GigaTouchGlobal.UnknowableBool hasRssLabel = GigaTouchGlobal.UnknowableBool.Unchecked;
        public bool HasRssLabel
        {
            get
            {
                // Computed from the body on the first read only; nothing in this class sets the
                // field back to Unchecked, so the first answer is returned from then on, across
                // Load and edits.
                if (hasRssLabel == GigaTouchGlobal.UnknowableBool.Unchecked)
                {
                    hasRssLabel = GigaTouchGlobal.UnknowableBool.False;
                    if (body != null && body.HasRssLabel) hasRssLabel = GigaTouchGlobal.UnknowableBool.True;
                }
                return GTGlobal.ConversionManager.UnknowableBoolToBool(hasRssLabel);
            }
        }

        GigaTouchGlobal.UnknowableBool hasBrand = GigaTouchGlobal.UnknowableBool.Unchecked;
        public bool HasBrand
        {
            get
            {
                // Cached the same way as HasRssLabel.
                if (hasBrand == GigaTouchGlobal.UnknowableBool.Unchecked)
                {
                    hasBrand = GigaTouchGlobal.UnknowableBool.False;
                    if (body != null && body.HasBrand) hasBrand = GigaTouchGlobal.UnknowableBool.True;
                }
                return GTGlobal.ConversionManager.UnknowableBoolToBool(hasBrand);
            }
        }

        GigaTouchGlobal.UnknowableBool hasCategory = GigaTouchGlobal.UnknowableBool.Unchecked;
        public bool HasCategory
        {
            get
            {
                // Cached the same way as HasRssLabel.
                if (hasCategory == GigaTouchGlobal.UnknowableBool.Unchecked)
                {
                    hasCategory = GigaTouchGlobal.UnknowableBool.False;
                    if (body != null && body.HasCategory) hasCategory = GigaTouchGlobal.UnknowableBool.True;
                }
                return GTGlobal.ConversionManager.UnknowableBoolToBool(hasCategory);
            }
        }

        GigaTouchGlobal.UnknowableBool hasBatteryPromo = GigaTouchGlobal.UnknowableBool.Unchecked;
        public bool HasBatteryPromo
        {
            get
            {
                // Cached the same way as HasRssLabel.
                if (hasBatteryPromo == GigaTouchGlobal.UnknowableBool.Unchecked)
                {
                    hasBatteryPromo = GigaTouchGlobal.UnknowableBool.False;
                    if (body != null && body.HasBatteryPromo) hasBatteryPromo = GigaTouchGlobal.UnknowableBool.True;
                }
                return GTGlobal.ConversionManager.UnknowableBoolToBool(hasBatteryPromo);
            }
        }

        GigaTouchGlobal.UnknowableBool hasDateTime = GigaTouchGlobal.UnknowableBool.Unchecked;
        public bool HasDateTime
        {
            get
            {
                // Cached the same way as HasRssLabel, and the body answers from its screens only.
                if (hasDateTime == GigaTouchGlobal.UnknowableBool.Unchecked)
                {
                    hasDateTime = GigaTouchGlobal.UnknowableBool.False;
                    if (body != null && body.HasDateTime) hasDateTime = GigaTouchGlobal.UnknowableBool.True;
                }
                return GTGlobal.ConversionManager.UnknowableBoolToBool(hasDateTime);
            }
        }

        public bool IsEdited { get { return (statusEdited); } }

        #endregion

        #region Constructors
        public XmlStateMachine()
        { Init_StateMachine(pBody: null); }
        public XmlStateMachine(XmlStateMachine_Body pBody)
        { Init_StateMachine(pBody: pBody); }
        /// <summary>
        /// Status moves from Creating to Created even when building the serializer fails; the
        /// failure is only logged, and ser stays null until Open creates it.
        /// </summary>
        private void Init_StateMachine(XmlStateMachine_Body pBody)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;

            if (pBody != null)
                body = new XmlStateMachine_Body(pBody);
            else
                body = new XmlStateMachine_Body();
            try
            { ser = new XmlSerializer(typeof(XmlStateMachine_Body)); }
            catch (Exception ex)
            { GigaTouchGlobal.WriteException(ex); }

            status = GigaTouchGlobal.XmlStatus.Created;
        }
        /// <summary>
        /// When the source is not null, only its Body is copied and a new serializer is built, so
        /// file name and flags keep their defaults.
        /// </summary>
        public XmlStateMachine(XmlStateMachine pCopy)
        {
            status = GigaTouchGlobal.XmlStatus.Creating;
            if (pCopy != null)
            {
                body = new XmlStateMachine_Body(pCopy.Body);
                try
                { ser = new XmlSerializer(typeof(XmlStateMachine_Body)); }
                catch (Exception ex)
                { GigaTouchGlobal.WriteException(ex); }
                status = GigaTouchGlobal.XmlStatus.Created;
            }
            else
                Init_StateMachine(pBody: null);

            return;
        }
        #endregion
        #region Override Functions
        public override string ToString()
        {
            return this.ToString(tabLevel: 0);
        }
        /// <summary>
        /// The body is formatted one tab level deeper than the level passed in; with no body the
        /// result is an empty string.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string returnValue = "";

            if (body != null) returnValue += body.ToString(tabLevel + 1);

            return returnValue;
        }
        #endregion

        /// <summary>
        /// Points the checker at the file name without extension and the given folder, then maps
        /// its result onto RetCodes; a code not named in the switch leaves Ok. On success the
        /// status becomes CheckedSyntax. The list created first is replaced by the one the checker
        /// returns.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath, SyntaxChecker xmlChecker, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;
            SyntaxChecker.SyntaxRetCodes iRetVal = SyntaxChecker.SyntaxRetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            errorMessages = new List<string>();

            xmlChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xmlChecker.XmlPath = filePath;

            iRetVal = xmlChecker.CheckXmlSyntax(out errorMessages);
            switch (iRetVal)
            {
                case SyntaxChecker.SyntaxRetCodes.Ok:
                    returnValue = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SyntaxChecker.SyntaxRetCodes.Exception:
                    returnValue = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed:
                    returnValue = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
                    break;
            }

            if (returnValue == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.CheckedSyntax;

            return returnValue;
        }
        
        /// <summary>
        /// Validates the file against an XSD chosen from the file name, mapping the checker's
        /// result onto RetCodes the same way as the syntax check; on success the status becomes
        /// CheckedSchema.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSchema(string filePath, SchemaChecker xsdChecker, out List<string> errorMessages)
        {
            SchemaChecker.SchemaRetCodes iRetVal = SchemaChecker.SchemaRetCodes.Ok;
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            int cloneIndex = -1;
            string objectName = "";

            status = GigaTouchGlobal.XmlStatus.CheckingSchema;
            errorMessages = new List<string>();

            xsdChecker.XmlFile = SystemUtil.GetFileName_noExt(fileName);
            xsdChecker.XmlPath = filePath;

            // A name ending in two digits is treated as a numbered copy and the digits are dropped
            // to find the schema; for example Screens03 is checked against Screens with cloneIndex
            // 3. The name needs at least two characters for Substring, and no catch surrounds it
            // here.
            objectName = SystemUtil.GetFileName_noExt(fileName);
            if (int.TryParse(objectName.Substring(objectName.Length - 2, 2), out cloneIndex))
            { objectName = objectName.Substring(0, objectName.Length - 2); }

            // Schemas are looked up in the XsdSchemas folder under the resource files path, by the
            // base object name.
            iRetVal = xsdChecker.CheckXmlOnSchema(objectName, GTGlobal.PathManager.ResourceFilesPath + @"\XsdSchemas", out errorMessages);
            switch (iRetVal)
            {
                case SchemaChecker.SchemaRetCodes.Ok:
                    returnValue = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case SchemaChecker.SchemaRetCodes.Exception:
                    returnValue = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaCheckFailed:
                    returnValue = GigaTouchGlobal.RetCodes.SchemaCheckFailed;
                    break;
                case SchemaChecker.SchemaRetCodes.SchemaFileNotFound:
                    returnValue = GigaTouchGlobal.RetCodes.SchemaFileNotFound;
                    break;
            }

            if (returnValue == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.CheckedSchema;

            return returnValue;
        }

        /// <summary>
        /// Only screen ids are checked. Every repeat of an id already seen is appended to one
        /// combined message, so ids 1, 2, 1, 2, 1 give the localized DuplicateScreenID text
        /// followed directly by 1, 2, 1. Success sets Ready directly, not CheckedLogic.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            List<int> screenIDs = null;
            string iErrorMessage = "";

            status = GigaTouchGlobal.XmlStatus.CheckingLogic;
            errorMessages = new List<string>();

            if (body != null && body.Screens != null && body.Screens != null && body.Screens.Screens != null)
            {
                screenIDs = new List<int>();

                foreach (XmlStateMachine_Screen screen in body.Screens.Screens)
                {
                    if (screenIDs.Contains(screen.Id))
                    {
                        returnValue = GigaTouchGlobal.RetCodes.LogicCheckFailed;
                        if (iErrorMessage == "")
                            iErrorMessage = LocalizationManager.GetString("DuplicateScreenID");
                        else
                            iErrorMessage += String.Format(", ");
                        iErrorMessage += String.Format("{0}", screen.Id);
                    }
                    else
                        screenIDs.Add(screen.Id);
                }
            }

            if (iErrorMessage != "")
                errorMessages.Add(iErrorMessage);
            
            if (returnValue == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;

            return returnValue;
        }

        /// <summary>
        /// Resolves which file will be read without reading it: the folder must exist or be empty,
        /// the name must hold no invalid characters, and the file must exist either as given or
        /// under a numbered name. Only an Ok result sets statusOpened, which Load requires. On
        /// failure the list gets the problem and solution texts for the code, preceded by the full
        /// path for a super user.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(string filePath, string pFileName, out List<string> errorMessages)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            string invalidChars = "";
            bool fileNameIsDifferent = false;

            status = GigaTouchGlobal.XmlStatus.Opening;
            fileName = pFileName;
            // fileCode comes from the requested name with every StateMachine occurrence removed,
            // so MainStateMachine.xml gives Main.xml; it is not updated when a numbered name is
            // picked below.
            fileCode = fileName.Replace("StateMachine", "");
            errorMessages = new List<string>();

            try
            {
                // Rebuilds the serializer dropped by Close, so a closed object can be opened
                // again.
                if (ser == null) ser = new XmlSerializer(typeof(XmlStateMachine_Body));
                if (System.IO.Directory.Exists(filePath) || filePath == "")
                {
                    invalidChars = GTGlobal.StringManager.InvalidCharsInName(fileName);
                    if (invalidChars != "")
                    {
                        errorMessages.Add("Apertura file state machine: (" + filePath + @"\" + fileName + ") caratteri non accettabili individuati: " + invalidChars);
                        returnValue = GigaTouchGlobal.RetCodes.FileNameInvalid;
                    }
                    else
                    {
                        if (!System.IO.File.Exists(filePath + @"\" + fileName))
                        {
                            string baseName = SystemUtil.GetFileName_noExt(fileName);
                            string extension = SystemUtil.GetFileExtension(fileName);
                            // Tries the base name with a two-digit counter from 00 to 99 before
                            // the extension and keeps the first that exists. fileName is changed
                            // in place, so after a miss it holds the last name tried, and that
                            // name appears in the error path.
                            for (int i = 0; i < 100; i++)
                            {
                                fileName = baseName + i.ToString("00") + extension;
                                if (System.IO.File.Exists(filePath + @"\" + fileName))
                                {
                                    fileNameIsDifferent = true;
                                    break;
                                }
                            }
                            if (!fileNameIsDifferent)
                                returnValue = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                        }
                    }
                }
                else
                {
                    returnValue = GigaTouchGlobal.RetCodes.PathDoesNotExist;
                }
            }
            catch (Exception ex)
            { returnValue = GigaTouchGlobal.WriteException(ex); }

            if (returnValue == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            else
            {
                if (Program.SuperUser) errorMessages.Add(filePath + @"\" + fileName);
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(returnValue));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(returnValue));
            }
            return returnValue;
        }

        /// <summary>
        /// Writes only when edited or forced, otherwise returns SaveUnnecessary without touching
        /// the file; the edited flag is cleared only on Ok. The target is the fileName resolved by
        /// Open, inside filePath.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(string filePath, GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited = false)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            if (statusEdited || forceIfNotEdited)
            {
                returnValue = Serialize(filePath, saveMode);
            }
            else
                returnValue = GigaTouchGlobal.RetCodes.SaveUnnecessary;

            if (returnValue == GigaTouchGlobal.RetCodes.Ok) statusEdited = false;

            return returnValue;
        }

        private GigaTouchGlobal.RetCodes Serialize(string filePath)
        { return this.Serialize(filePath, GigaTouchGlobal.SaveMode.Overwrite); }
        private GigaTouchGlobal.RetCodes Serialize(string filePath, GigaTouchGlobal.SaveMode saveMode)
        {
            XmlWriter wr = null;
            XmlWriterSettings wrSettings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Saving;
            try
            {
                // Overwrite writes a temporary file first and replaces the existing file only after
                // the write succeeds. Any other mode refuses with FileExists and writes nothing.
                bool replaceExisting = false;
                if (System.IO.File.Exists(filePath + @"\" + fileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                        replaceExisting = true;
                    else
                        returnValue = GigaTouchGlobal.RetCodes.FileExists;
                }
                if (returnValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Indented UTF-8 output; with CloseOutput, closing the writer also releases
                    // the file it opened.
                    wrSettings.Indent = true;
                    wrSettings.NewLineOnAttributes = false;
                    wrSettings.Encoding = System.Text.Encoding.UTF8;
                    wrSettings.CloseOutput = true;

                    wr = XmlWriter.Create(filePath + @"\" + fileName + (replaceExisting ? ".tmp" : ""), wrSettings);
                    ser.Serialize(wr, body);
                    wr.Close();
                    if (replaceExisting)
                    {
                        returnValue = SystemUtil.RenameFile(filePath, fileName, fileName + ".tmp", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes a half-written writer so the file handle is released before the exception
                // is logged; if the failure came while writing, the rename that replaces an
                // existing file has not run.
                if (wr != null && wr.WriteState != WriteState.Closed) wr.Close();
                returnValue = GigaTouchGlobal.WriteException(ex);
            }
            finally
            { wr = null; }

            // Success sets Ready; a failure leaves the status at Saving.
            if (returnValue == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;

            return returnValue;
        }

        /// <summary>
        /// Needs a successful Open first, otherwise returns Closed. Runs Deserialize, then
        /// InitIndexes, then the preview setup, each only while the previous step returned Ok;
        /// statusLoaded is set only when all of them succeed.
        /// </summary>
        public GigaTouchGlobal.RetCodes Load(string filePath, object pEmptyPreview)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            if (statusOpened)
                returnValue = Deserialize(filePath); 
            else
                returnValue = GigaTouchGlobal.RetCodes.Closed;

            if (returnValue == GigaTouchGlobal.RetCodes.Ok) returnValue = InitIndexes();
            if (returnValue == GigaTouchGlobal.RetCodes.Ok)
            {
                if (body != null && body.Screens != null && body.Screens.Screens != null)
                    for (int i = 0; i < body.Screens.Screens.Count; i++)
                    {
                        // Previews are not stored in the file. Every screen starts with the
                        // placeholder image (none without WPF) and is flagged as having no real preview.
                        if (pEmptyPreview != null) SetPreview(body.Screens.Screens[i], pEmptyPreview);
                        body.Screens.Screens[i].PreviewIsNotAvailable = true;
                    }
            }
            if (returnValue == GigaTouchGlobal.RetCodes.Ok) statusLoaded = true;

            return returnValue;
        }

        /// <summary>
        /// The WPF step of Load, apart so that Load holds no WPF type and compiles where WPF is
        /// missing (Mono), which never calls this.
        /// </summary>
        private static void SetPreview(XmlStateMachine_Screen pScreen, object pPreview)
        {
            // A direct cast, so an object that is not a BitmapSource throws InvalidCastException.
            pScreen.Preview = (BitmapSource)pPreview;
        }

        /// <summary>
        /// Reads the file resolved by Open with the shared serializer, which is present when called
        /// through Load because a successful Open creates it.
        /// </summary>
        private GigaTouchGlobal.RetCodes Deserialize(string filePath)
        {
            XmlReader re = null;
            XmlReaderSettings reSettings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            status = GigaTouchGlobal.XmlStatus.Loading;
            try
            {
                reSettings.CloseInput = true;
                re = XmlReader.Create(filePath + @"\" + fileName, reSettings);

                // The body is replaced before deserializing, so a failure inside Deserialize
                // leaves this empty body instead of the earlier content; a failure while creating
                // the reader leaves the earlier body.
                body = new XmlStateMachine_Body();
                body = (XmlStateMachine_Body)ser.Deserialize(re);

                re.Close();
            }
            catch (Exception ex)
            {
                if (re != null) re.Close();
                returnValue = GigaTouchGlobal.WriteException(ex);
            }
            finally
            { re = null; }

            if (returnValue == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Loaded;

            return returnValue;
        }

        /// <summary>
        /// Asks each non-null collection to build its indexes. Each call's code replaces the
        /// previous one, so the returned code is the one from the last collection called, and a
        /// non-Ok code from an earlier collection does not stop the later calls.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitIndexes()
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (body != null)
                {
                    if (body.Screens != null)
                        returnValue = body.Screens.InitIndexes();
                    if (body.SelectionKeyboardTypes != null)
                        returnValue = body.SelectionKeyboardTypes.InitIndexes();
                    if (body.ParameterKeyboardTypes != null)
                        returnValue = body.ParameterKeyboardTypes.InitIndexes();
                    if (body.ContainerTypes != null)
                        returnValue = body.ContainerTypes.InitIndexes();
                }
            }
            catch (Exception ex)
            { returnValue = GigaTouchGlobal.WriteException(ex); }

            return returnValue;
        }

        /// <summary>
        /// Drops the serializer and clears the opened and loaded flags, so Load and SetEdited(bool)
        /// fail until Open and Load run again; the body, the file name and the edited flag are
        /// kept.
        /// </summary>
        public GigaTouchGlobal.RetCodes Close()
        {
            int returnValue = 0;
            
            status = GigaTouchGlobal.XmlStatus.Closing;
            ser = null;

            if (returnValue == 0)
            {
                status = GigaTouchGlobal.XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
            }

            return (GigaTouchGlobal.RetCodes)returnValue;
        }

        /// <summary>
        /// Moves to Ready only after a load, and only from Loaded, CheckedLogic or Ready; any other
        /// status, such as CheckedSchema, returns Fail and leaves the status as it is.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetReady()
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Fail;
            if (statusLoaded)
            {
                switch (status)
                {
                    case GigaTouchGlobal.XmlStatus.Loaded:
                    case GigaTouchGlobal.XmlStatus.CheckedLogic:
                    case GigaTouchGlobal.XmlStatus.Ready:
                        returnValue = GigaTouchGlobal.RetCodes.Ok;
                        status = GigaTouchGlobal.XmlStatus.Ready;
                        break;

                    default:
                        break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sets or clears the flag that Save checks; before a load it returns Fail and changes
        /// nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Fail;
            if (statusLoaded)
            {
                statusEdited = pStateToSet;
                returnValue = GigaTouchGlobal.RetCodes.Ok;
            }
            return returnValue;
        }
        /// <summary>
        /// Passes the object to the body's dispatcher. This does not touch the edited flag that
        /// Save checks, which only SetEdited(bool) and Save change. A null object or body returns
        /// Ok, and an exception is logged and its code returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pObject != null && body != null)
                {
                    returnValue = body.SetEdited(pObject);
                }
            }
            catch (Exception ex)
            { returnValue = GigaTouchGlobal.WriteException(ex); }

            return returnValue;
        }
    }
}
