/*
 * Shows one property of a state-machine object as a single row: a title label plus a read-only
 * text box, a drop-down of allowed values, or a "..." button, chosen by the property's name. Init
 * stores the owning object and its index, resets the row with Clear and then calls UpdateProperty,
 * which reads the value from PropertyDefinition.ActualValue and often turns ids into readable
 * names through GigaTouchGlobal.CurrentPackage. For list-valued properties SetComboValues builds a
 * small table of allowed values and selects the current one. Clicking "..." raises
 * RequestPropertyEdit with the property, object and index.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors.PropertiesViewer
{
    /// <summary>
    /// Control for viewing a single property of an object
    /// </summary>
    public partial class PropertiesItem : UserControl
    {
        /// <summary>
        /// Replaced by each UpdateProperty call; its PropertyName chooses the layout branch and its
        /// ActualValue supplies the value shown.
        /// </summary>
        private PropertyDefinition property;                                //used to access the properties get and set methods
        private StateMachineObjectDefinition targetObject;                  //used to access the properties get and set methods
        /// <summary>
        /// Stays -1 until Init runs; it is passed unchanged into the RequestPropertyEditEventArgs
        /// built when "..." is clicked.
        /// </summary>
        private Int32 objectIndex = -1;
        /// <summary>
        /// Exposes the definition most recently shown by UpdateProperty, or null before the first
        /// Init.
        /// </summary>
        public PropertyDefinition Property
        {
            get
            {
                return this.property;
            }
        }

        /// <summary>
        /// Object constructor
        /// </summary>
        public PropertiesItem()
        {
            // Only builds the child controls; the row shows nothing meaningful until Init is
            // called.
            InitializeComponent();
        }

        /// <summary>
        /// Display a new property
        /// </summary>
        /// <param name="pProperty">Property definition that will be displayed</param>
        /// <param name="pTargetObject">Object owning the displayes property</param>
        /// <returns>Ok if no error is found</returns>
        internal GigaTouchGlobal.RetCodes Init(PropertyDefinition pProperty, StateMachineObjectDefinition pTargetObject, Int32 pObjectIndex)
        {
            // Index and target must be stored before UpdateProperty, because several branches read
            // targetObject.Type and the "..." click handler forwards both values.
            this.objectIndex = pObjectIndex;
            this.targetObject = pTargetObject;
            // Clear must run first: UpdateProperty only switches controls on and never hides them,
            // so skipping it would leave controls visible from the previous property.
            this.Clear();
            // The result is whatever UpdateProperty returns.
            return this.UpdateProperty(pProperty);
        }

        /// <summary>
        /// Method for updating the control when property definition is changed
        /// </summary>
        /// <returns>Ok if no error is found</returns>
        public GigaTouchGlobal.RetCodes UpdateProperty(PropertyDefinition pProperty)
        {
            // Nothing below changes ret, so the method returns Ok whenever it finishes; any
            // failure inside surfaces as an exception, since there is no try/catch here.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            this.property = pProperty;
            this.lblTitle.Text = this.property.PropertyName;
            // DimGray marks properties that only a super user may view; the colour is set on the
            // label's Appearance object and is not reset by Clear.
            if(this.property.ViewRequiresSuperUser)
                this.lblTitle.Appearance.ForeColor = Color.DimGray;

            // A name ending in "Id" with a null value stops the method before the switch, so no
            // type-specific layout is applied. Example: "TriadId" with a null value gets the title
            // "TriadId = ???" and the localized "IdNotDefined" text.
            if((this.property.PropertyName.EndsWith("Id")) && (this.property.ActualValue == null))
            {
                this.lblTitle.Text += " = ???";
                this.txtValue.Text = LocalizationManager.GetString("IdNotDefined");
                return ret;
            }
            switch (this.property.PropertyName)
            {
                // These two names match no action, so only the title appears.
                case "SelectionPicture":
                case "TriadPicture":
                    break;
                // Each name in this group expects ActualValue to be a boxed Int32 picture index,
                // which MMI.GetPictureName converts to a display name.
                case "BackImage":
                case "BackPicture":
                case "CursorImage":
                case "FrontImage":
                case "FrontPicture":
                case "Picture":
                case "PressedPicture":
                case "BackgroundPicture":
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    this.txtValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetPictureName((Int32)this.property.ActualValue);
                    break;
                case "Animation":
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    this.txtValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetAnimationName((Int32)this.property.ActualValue);
                    break;
                case "TextCaps":
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    this.txtValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetText((Int32)this.property.ActualValue);
                    break;
                // Both the text box and the button are shown even when the value is null; only the
                // filename text is skipped in that case.
                case "KnobFilename":
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    if (this.property.ActualValue == null)
                        break;
                    else
                    {
                        if (this.property.EditRequiresSuperUser)
                            this.txtValue.Appearance.ForeColor = Color.SlateGray;
                        // Only the file name is shown, without its directory:
                        // Path.GetFileName("images\\knob.png") returns "knob.png".
                        this.txtValue.Text = Path.GetFileName((String)this.property.ActualValue);
                        break;
                    }
                case "KeyData":
                case "KeyDataCaps":
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    // The raw number goes into the title, while the text box shows the triad id of
                    // the owning object. Example: ActualValue 13 gives the title "KeyData = 13".
                    this.lblTitle.Text += " = " + ((Int32)this.property.ActualValue).ToString();
                    if (this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    this.txtValue.Text = "TriadId = " + GigaTouchGlobal.CurrentPackage.MMI.GetTriadId(this.targetObject).ToString();
                    break;

                //Cases with Int32 property with preview
                case "BackgroundId":
                case "Button1PictureId":
                case "Button1PressedPictureId":
                case "Button2PictureId":
                case "Button2PressedPictureId":
                case "RowPictureId":
                case "SelectedRowPictureId":
                case "AnimationId":
                case "GTAnimationId":
                case "FalseTextId":
                case "GTDescriptionId":
                case "MaximumId":
                case "MinimumId":
                case "DescriptionId":
                case "TextIdCaps":
                case "TrueTextId":
                case "Button1TextId":
                case "Button2TextId":
                case "SelectedFontId":
                case "TriadId":
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    // These ids are shown as plain numbers, and the "..." button is offered for
                    // editing. The cast requires ActualValue to be a boxed Int32.
                    this.txtValue.Text = ((Int32)this.property.ActualValue).ToString();
                    break;

                //Cases with Int32 property
                case "PictureId":
                case "PressedPictureId":
                case "FrontPictureId":
                case "BackPictureId":
                case "CursorImageId":
                case "FrontImageId":
                case "BackImageId":
                case "TextId":
                case "GTPictureId":
                case "GTPressedPictureId":
                case "GTFrontPictureId":
                case "GTBackPictureId":
                case "GTCursorImageId":
                case "GTFrontImageId":
                case "GTBackImageId":
                case "GTTextId":
                    // The button starts hidden and is shown only when the value is an Int32. A
                    // string value is displayed as-is without the button; any other type leaves
                    // the text empty.
                    this.cmdMore.Visible = false;
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    if(this.property.ActualValue.GetType() == typeof(String))
                    {
                        this.txtValue.Text = (String)this.property.ActualValue;
                    }
                    else if(this.property.ActualValue.GetType() == typeof(Int32))
                    {
                        this.txtValue.Text = ((Int32)this.property.ActualValue).ToString();
                        this.cmdMore.Visible = true;
                    }
                    break;

                //Cases with boolean property
                case "Visible":
                case "GTVisible":
                    // The combo is tried first; a string that GigaTouchGlobal.IsBoolean rejects
                    // switches the row back to the text box.
                    this.cmbValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.cmbValue.Appearance.ForeColor = Color.SlateGray;
                    // Exact type checks are used, so a value of any type other than String, Int32
                    // or Boolean leaves the combo visible but empty.
                    if((this.property.ActualValue.GetType()) == typeof(String))
                    {
                        if(GigaTouchGlobal.IsBoolean((String)this.property.ActualValue))
                        {
                            this.SetComboValues(GigaTouchGlobal.GetAttributePossibleValues(this.property.PropertyName, this.targetObject.Type), (String)this.property.ActualValue);
                            break;
                        }
                        else
                        {
                            this.txtValue.Text = (String)this.property.ActualValue;
                            this.cmbValue.Visible = false;
                            this.txtValue.Visible = true;
                            break;
                        }
                    }
                    else if(this.property.ActualValue.GetType() == typeof(Int32))
                    {
                        this.SetComboValues(GigaTouchGlobal.GetAttributePossibleValues(this.property.PropertyName, this.targetObject.Type), ((Int32)this.property.ActualValue).ToString());
                        break;
                    }
                    else if(this.property.ActualValue.GetType() == typeof(Boolean))
                    {
                        this.SetComboValues(GigaTouchGlobal.GetAttributePossibleValues(this.property.PropertyName, this.targetObject.Type), ((Boolean)this.property.ActualValue).ToString());
                        break;
                    }
                    break;

                // InitialColor is only a starting value; GetFont overwrites it through its out
                // parameter before DescribeFont uses it.
                case "FontId":
                    //Imposta la formattazione
                    Color InitialColor = this.lblTitle.Appearance.ForeColor;
                    Font TempFont = null;
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    if (Program.SuperUser)
                    { 
                        // Super users see the numeric font id in the title, while other users see
                        // only "Font".
                        this.lblTitle.Text += " = " + ((Int32)this.property.ActualValue).ToString(); 
                    }
                    else
                    {
                        this.lblTitle.Text = "Font";
                    }
                    TempFont = GigaTouchGlobal.CurrentPackage.MMI.GetFont((Int32)this.property.ActualValue, 1, out InitialColor);
                    // These fixed colours override any colour set earlier for the label or the
                    // text box, including the DimGray for super-user-only viewing.
                    this.lblTitle.Appearance.BackColor = Color.Snow;
                    this.txtValue.Appearance.BackColor = Color.Snow;
                    this.lblTitle.Appearance.ForeColor = Color.Black;
                    this.txtValue.Appearance.ForeColor = Color.Black;
                    this.cmdMore.Enabled = true;
                    this.txtValue.Text = GigaTouchGlobal.DescribeFont(TempFont, InitialColor);
                    break;
                case "LanguageId":
                    //Imposta la formattazione
                    this.cmdMore.Visible = true;
                    this.txtValue.Visible = true;
                    // Example: ActualValue 2 gives the title "LanguageId = 2", and the text box
                    // shows the name that GetLanguageName returns for 2.
                    this.lblTitle.Text += " = " + ((Int32)this.property.ActualValue).ToString();
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    this.txtValue.Text = GigaTouchGlobal.CurrentPackage.GetLanguageName((Int32)this.property.ActualValue);
                    
                    this.lblTitle.Appearance.BackColor = Color.Snow;
                    this.txtValue.Appearance.BackColor = Color.Snow;
                    this.lblTitle.Appearance.ForeColor = Color.Black;
                    this.txtValue.Appearance.ForeColor = Color.Black;
                    this.cmdMore.Enabled = true;
                    break;
                //Combo cases
                case "AutoSendValue":
                case "Buzzer":
                case "DisplayMode":
                case "Enabled":
                case "GTPreview":
                case "GTVisibleDebug":
                case "GTEnabled":
                case "HorizontalAlign":
                case "IsSelectionButton":
                case "KeyType":
                case "PlayStatus":
                case "PlayMode":
                case "ProgressBarType":
                case "ReceiverType":
                case "Selected":
                case "SetNullAtStart":
                case "SliderType":
                case "SpecialKey":
                case "Status":
                case "Style":
                case "Type":
                case "VerticalAlign":
                case "DefaultDisplayMode":
                case "SelectedDisplayMode":

                    // Allowed values come from GigaTouchGlobal.GetAttributePossibleValues for this
                    // property name and object type. The current value is turned into a string so
                    // SetComboValues can compare it without regard to case.
                    this.cmbValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.cmbValue.Appearance.ForeColor = Color.SlateGray;

                    if(this.property.ActualValue.GetType() == typeof(String))
                    {
                        this.SetComboValues(GigaTouchGlobal.GetAttributePossibleValues(this.property.PropertyName, this.targetObject.Type), (String)this.property.ActualValue);
                    }
                    else if(this.property.ActualValue.GetType() == typeof(Int32))
                    {
                        this.SetComboValues(GigaTouchGlobal.GetAttributePossibleValues(this.property.PropertyName, this.targetObject.Type), ((Int32)this.property.ActualValue).ToString());
                    }
                    else if(this.property.ActualValue.GetType() == typeof(Boolean))
                    {
                        this.SetComboValues(GigaTouchGlobal.GetAttributePossibleValues(this.property.PropertyName, this.targetObject.Type), ((Boolean)this.property.ActualValue).ToString());
                    }

                    break;
                case "Id":
                case "ScreenId":
                case "ReceiverId":
                case "DecimalDigits":
                case "DelaySec":
                case "HorizontalCursorOffset":
                case "HorizontalImageOffset":
                case "Layer":
                case "MaximumValue":
                case "MaxLength":
                case "MaxValue":
                case "MinimumValue":
                case "MinValue":
                case "Page":
                case "PosX":
                case "PosY":
                case "SizeX":
                case "SizeY":
                case "StretchVideoInCSeconds":
                case "TextPosX":
                case "TextPosY":
                case "TextSizeX":
                case "TextSizeY":
                case "Button1PosX":
                case "Button1PosY":
                case "Button1SizeX":
                case "Button1SizeY":
                case "Button2PosX":
                case "Button2PosY":
                case "Button2SizeX":
                case "Button2SizeY":
                case "Crc":
                case "Layout":
                case "Length":
                case "RefreshIntervalSec":
                case "SelectedLength":
                case "SelectedStartPos":
                case "GTFirstBannerId":
                case "GTLastBannerId":
                case "Case":
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    // Numeric properties are shown as decimal text. The unboxing cast requires an
                    // Int32, so a value of another numeric type throws InvalidCastException.
                    this.txtValue.Text = ((Int32)this.property.ActualValue).ToString();
                    break;
                case "DoubleClick":
                case "ObjectDragOver":
                case "ObjectMouseOver":
                case "ObjectSelected":
                case "OnDoubleClick":
                case "OnKeyDown":
                case "OnKeyUp":
                case "OnValueChanged":
                case "PasswordChar":
                case "PauseEvent":
                case "SetFrameEvent":
                case "StartEvent":
                case "StopEvent":
                case "Description":
                case "Format":
                case "SetValueEvent":
                case "Switch":
                    this.txtValue.Visible = true;
                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    // A null value leaves the text box empty; a non-string value throws
                    // InvalidCastException.
                    this.txtValue.Text = (String)this.property.ActualValue;
                    break;
                case "Backcolor":
                case "Foreground":
                    this.txtValue.Visible = true;
                    this.cmdMore.Visible = true;
                    // The colour is shown as the text box background, and its text is
                    // Color.ToString(). A named colour such as Red appears as "Color [Red]", and
                    // other colours as "Color [A=.., R=.., G=.., B=..]".
                    this.txtValue.Appearance.BackColor = ConversionManager.StringToColor((String)this.property.ActualValue);

                    if(this.property.EditRequiresSuperUser)
                        this.txtValue.Appearance.ForeColor = Color.SlateGray;
                    this.txtValue.Text = this.txtValue.Appearance.BackColor.ToString();
                    break;
                case "Background":
                    // The same property name means a picture index on a screen background object,
                    // and a colour string on every other object type.
                    switch(this.targetObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                            this.cmdMore.Visible = true;
                            this.txtValue.Visible = true;
                            if(this.property.EditRequiresSuperUser)
                                this.txtValue.Appearance.ForeColor = Color.SlateGray;
                            this.txtValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetPictureName((Int32)this.property.ActualValue);
                            break;
                        default:
                            this.txtValue.Visible = true;
                            this.cmdMore.Visible = true;
                            this.txtValue.Appearance.BackColor = ConversionManager.StringToColor((String)this.property.ActualValue);
                            if(this.property.EditRequiresSuperUser)
                                this.txtValue.Appearance.ForeColor = Color.SlateGray;
                            this.txtValue.Text = this.txtValue.Appearance.BackColor.ToString();
                            break;
                    }
                    break;
                case "Text":
                    // Label characters store the text directly as a string. Other object types
                    // store an Int32 text id, which MMI.GetText resolves.
                    switch (this.targetObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                            this.txtValue.Visible = true;
                            if(this.property.EditRequiresSuperUser)
                                this.txtValue.Appearance.ForeColor = Color.SlateGray;
                            this.txtValue.Text = (String)this.property.ActualValue;
                            break;
                        default:
                            this.cmdMore.Visible = true;
                            this.txtValue.Visible = true;
                            // A null text id shows the button and an empty text box instead of
                            // calling GetText.
                            if (this.property.ActualValue == null)
                                break;
                            else
                            {
                                if (this.property.EditRequiresSuperUser)
                                    this.txtValue.Appearance.ForeColor = Color.SlateGray;
                                this.txtValue.Text = GigaTouchGlobal.CurrentPackage.MMI.GetText((Int32)this.property.ActualValue);
                                break;
                            }
                    }
                    break;
                default: //else
                    this.txtValue.Visible = true;
                if(this.property.EditRequiresSuperUser)
                {
                    // A new italic font is derived from the current text box font on each call
                    // that reaches this line; Clear does not restore the earlier font.
                    this.txtValue.Font = new Font(this.txtValue.Font, FontStyle.Italic);
                    this.txtValue.Appearance.ForeColor = Color.SlateGray;
                }
                    // Any unlisted property is displayed through ToString(). A null ActualValue
                    // here throws NullReferenceException to the caller.
                    this.txtValue.Text = this.property.ActualValue.ToString();
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Popola la combo con i valori possibili (pStringValues)
        /// e seleziona, se previsto, i valori assegnati alla proprietà (pInitialValue)
        /// </summary>
        /// <param name="pStringValues">Lista dei possibili valori per una proprietà</param>
        /// <param name="pInitialValue">Valore assegnato alla proprietà</param>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes SetComboValues(System.Collections.Generic.List<String> pStringValues, String pInitialValue)
        {
            // Failures are logged by GigaTouchGlobal.WriteException, whose code is returned in
            // place of Ok; a null list leaves the combo unchanged and returns Ok.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataTable mDataTable = null;
            DataRow mDataRow = null;

            try
            {
                if(pStringValues != null)
                {
                    mDataTable = new DataTable();
                    // Both columns hold the same string: Id is hidden and used for matching, Value
                    // is the visible display member.
                    mDataTable.Columns.Add("Id", typeof(String));
                    mDataTable.Columns.Add("Value", typeof(String));

                    for(Int32 i = 0; i < pStringValues.Count; i++)
                    {
                        mDataRow = mDataTable.NewRow();
                        mDataRow["Id"] = pStringValues[i];
                        mDataRow["Value"] = pStringValues[i];
                        mDataTable.Rows.Add(mDataRow);
                    }

                    // Binding the table creates band 0 with the Id and Value columns, so the band
                    // settings below depend on this line running first.
                    this.cmbValue.DataSource = mDataTable;
                    this.cmbValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
                    this.cmbValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorder;
                    this.cmbValue.DisplayLayout.Bands[0].ColHeadersVisible = false;
                    this.cmbValue.DisplayLayout.Bands[0].HeaderVisible = false;
                    this.cmbValue.DisplayLayout.Bands[0].Columns["Id"].Hidden = true;
                    this.cmbValue.DisplayLayout.Bands[0].Columns["Value"].Hidden = false;
                    this.cmbValue.DisplayMember = "Value";

                    // Only the first row whose Id equals pInitialValue, ignoring case, is
                    // selected. Example: values "True","False" with pInitialValue "false" both
                    // become "FALSE", so the second row is selected and the combo text becomes
                    // "False". When nothing matches, no row is selected.
                    for(Int32 i = 0; i < this.cmbValue.Rows.Count; i++)
                    {
                        // A null pInitialValue throws here, and the catch below logs it.
                        if(((String)this.cmbValue.Rows[i].Cells["Id"].Value).ToUpperInvariant() == pInitialValue.ToUpperInvariant())
                        {
                            this.cmbValue.Rows[i].Selected = true;
                            this.cmbValue.Text = (String)this.cmbValue.Rows[i].Cells["Value"].Value;
                            break;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Clear editor's content
        /// </summary>
        internal void Clear()
        {
            // Resets the texts, the combo's data source, the visibility of the combo, text box and
            // button, the button's enabled state and both read-only flags. Appearance colours and
            // fonts set by UpdateProperty are left as they are.
            this.lblTitle.Text = "";
            this.txtValue.Text = "";
            this.cmbValue.DataSource = null;
            this.cmbValue.Visible = false;

            this.cmdMore.Visible = false;
            this.txtValue.Visible = false;
            // Nothing in this control sets ReadOnly back to false, so values stay read-only here;
            // changes are requested by clicking "...".
            this.cmbValue.ReadOnly = true;
            this.cmdMore.Enabled = false;
            this.txtValue.ReadOnly = true;
        }

        //Not Used
        private void txtValue_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handler per il tasto "..." - apertura finestra di edit property
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdMore_Click(object sender, EventArgs e)
        {
            try
            {
                // The event arguments carry the current property, owning object and index from the
                // last Init, so a handler knows which value to edit.
                RequestPropertyEdit.Invoke(this, new GigaTouch.GigaTouchEventArgs.RequestPropertyEditEventArgs(this.property,this.targetObject,this.objectIndex));
            }
            catch(Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handler dell'evento di cambio selezione della combo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbValue_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event raised when the user tries to show a window used for chenging a property
        /// </summary>
        internal event EventHandler<RequestPropertyEditEventArgs> RequestPropertyEdit;

        /// <summary>
        /// Avvisa il MainContainerClass che si vuole aprire la finestra di cambio delle proprietà
        /// </summary>
        /// <param name="e"></param>
        internal virtual void OnRequestPropertyEdit(RequestPropertyEditEventArgs e)
        {
            try
            {
                // Copying the delegate to a local first means the null check and the call use the
                // same subscriber list, even if it changes in between.
                EventHandler<RequestPropertyEditEventArgs> handler = this.RequestPropertyEdit;
                if(handler != null)
                {
                    handler(this, e);
                }
            }
            catch(Exception ex)
            {
                // Exceptions thrown by subscribers are logged here and not passed back to the code
                // that raised the event.
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
