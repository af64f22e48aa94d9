/*
 * Models one screen button as an XML-serializable object: the attributes of a Button element map
 * onto the XmlAttribute properties, and PictureBox, Label and QRCodeBox child elements fill the
 * Content list in document order. Several ids come in pairs of a plain value and a GT value, which
 * may be a number or an expression. The setters keep a parsed numeric copy of each, and properties
 * such as TextId, PictureId, PressedPictureId and Enabled return the GT value when it is set.
 * Typed views of Content are built lazily and cached. InitIndexes records each child's position in
 * Content, and SetEdited uses those positions to write an edited child back. Feature flags such as
 * HasBrand or HasCategory are recomputed on every read by scanning the picture strings and the
 * children.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
	/// <summary>
	/// Id, position, size, Page, Layer, Switch and Case are stored in the screen object base class
	/// and are only re-exposed here. The button-specific settings are stored in the fields below.
	/// </summary>
	public class XmlStateMachine_Button : XmlStateMachine_ScreenObject
	{
		#region Member Variables

		// Button Elements

		/// <summary>
		/// Base Id
		/// Key type (0: Normal / 1: Control / 2: Special / 3: List Control / 4: HPB) 
		/// </summary>
		private int keyType;
		/// <summary>
		/// Base Id
		/// KeyData value without Shift
		/// </summary>
		private int keyData;
		/// <summary>
		/// Base Id
		/// KeyData value with Shift
		/// </summary>
		private int keyDataCaps;
		/// <summary>
		/// Base Id
		/// Button language id (-1 for any language)
		/// </summary>
		private int languageId = -1;
		/// <summary>
		/// Base Id
		/// Image size adaptation mode on the button (Stretch / Adapt)
		/// </summary>
		private string displayMode = "Stretch";
		/// <summary>
		/// Base Id
		/// Special key attribute (None / GUIDE / GMIX / GBACK)
		/// </summary>
		private string specialKey = "None";
		/// <summary>
		/// Base id
		/// Text Id of the text over the button (without CAPS)
		/// </summary>
		private int textId = -1;
		/// <summary>
		/// Text Id of the text over the button (without CAPS) using GTXPath format
		/// "{@TEXT@DB::id@(table), In(Value, x), Or, If(Contains(compareString, x))}
		/// </summary>
		private string gtTextId = "-1";
		/// <summary>
		/// Numeric id obtained for a GTTextId expression; -1 means none has been set, and TextId
		/// then returns -1 for a non-numeric GTTextId.
		/// </summary>
		private int solvedGtTextId = -1;
		/// <summary>
		/// Base Id
		/// Text Id of the text over the button (with CAPS)
		/// </summary>
		private int textIdCaps = -1;
		/// <summary>
		/// Base Id
		/// Text position on the button
		/// </summary>
		private int textPosX = 0;
		/// <summary>
		/// The field starts at 0, but Init_StateMachine_Button sets it to the caller's value (105
		/// from the default constructors), which matches the DefaultValue on TextPosY.
		/// </summary>
		private int textPosY;
		/// <summary>
		/// Base Id
		/// Text size on the button
		/// </summary>
		private int textSizeX = 30;
		private int textSizeY = 30;
		/// <summary>
		/// Base Id
		/// Button background picture Id (-1 for no picture)
		/// </summary>
		private string pictureId_Base = "-1";
		/// <summary>
		/// GT counterpart of pictureId_Base, either a number or an expression; when set, it takes
		/// precedence in PictureId and PictureId_XPath.
		/// </summary>
		private string gtPictureId_Base = "-1";
		/// <summary>
		/// Base Id
		/// Button background picture when the button is pressed
		/// </summary>
		private string pressedPictureId_Base = "-1";
		private string gtPressedPictureId_Base = "-1";
		/// <summary>
		/// Numeric forms of the four picture strings. The string setters update them only when the
		/// string is a number other than "-1", and -1 means no picture.
		/// </summary>
		private int pictureId_Value = -1;
		private int gtPictureId_Value = -1;
		private int pressedPictureId_Value = -1;
		private int gtPressedPictureId_Value = -1;
		/// <summary>
		/// Base Id
		/// Same as the available picture used when the button is disabled
		/// </summary>
		private int disabledMaskPictureId = -1;
		/// <summary>
		/// Base Id
		/// Same as the available picture used when the button is dispensed
		/// </summary>
		private int dispensingMaskPictureId = -1;
		/// <summary>
		/// Base Id
		/// Button status (Up / Down)
		/// </summary>
		private string status = "None";
		/// <summary>
		/// Base Id
		/// Is a selection button? (true / false)
		/// </summary>
		private string isSelectionButton = "false";
		/// <summary>
		/// Base Id
		/// Is the button Enabled? (true / false)
		/// </summary>
		private string enabled = "true";
		/// <summary>
		/// When set, overrides the Enabled value (true / false)
		/// </summary>
		private string gtEnabled = "";
		/// <summary>
		/// Base Id
		/// Is the button buzzing after a click?
		/// </summary>
		private string buzzer = "false";
		/// <summary>
		/// Base Id
		/// Is the button sensitive to double clicks? (True, False)
		/// </summary>
		private string doubleClick = "false";

		/// <summary>
		/// Raw text of the OnKeyDown, OnKeyUp and OnDoubleClick attributes; this class stores and
		/// prints them but does not interpret them.
		/// </summary>
		private string onKeyDown = "";
		private string onKeyUp = "";
		private string onDoubleClick = "";
		/// <summary>
		/// Base Id
		/// Text font on the button
		/// </summary>
		private int fontId = 0;
		/// <summary>
		/// base Id
		/// Color of the button (#AARRGGBB like #FFFF0000)
		/// </summary>
		private string backcolorString = "#FFFFFF00";
		/// <summary>
		/// Parsed form of backcolorString, updated only inside the BackcolorString setter; writing
		/// backcolorString directly leaves this value unchanged.
		/// </summary>
		private long backcolor;
		/// <summary>
		/// base Id
		/// Receiver (from 0 to nFunctions - 1)
		/// </summary>
		private int receiverId = -1;
		/// <summary>
		/// Identifies the type of the Receiver (Function, List, Quiz, Pharmacy, Link, etc.)
		/// </summary>
		private string receiverType = "";

		// Keyboard Element
		private GigaTouchGlobal.KeyboardType containerKeyboardType;
		/// <summary>
		/// Not serialized; only the constructors and the ContainerKeyboardLayout setter change it.
		/// </summary>
		private int containerKeyboardLayout = -1;

		// Content
		private List<XmlStateMachine_ScreenObject> content;
		/// <summary>
		/// Lazy typed views of content; each is null until its first read and is rebuilt on every
		/// read while its recreate flag is true.
		/// </summary>
		private List<XmlStateMachine_Label> labels;
		/// <summary>
		/// Set through the Recreate properties; the typed-view getters only read these flags and
		/// never reset them.
		/// </summary>
		private bool recreateLabels;
		private List<XmlStateMachine_PictureBox> pictureBoxes;
		private List<XmlStateMachine_QRCodeBox> qrCodeBoxes;
		private bool recreatePictureBoxes;
		private bool recreateQRCodeBoxes;

		// Features:
		private bool hasRssLabel;
		/// <summary>
		/// Each of these holds the last result computed by its getter; every read resets the field
		/// to false and scans again.
		/// </summary>
		private bool hasBrand;
		private bool hasCategory;
		private bool hasBatteryPromo;

		// Mip Helpers
		private bool wasHexFormat;
		/// <summary>
		/// Together with wasHexFormat, this records whether the matching key value was read with a
		/// 0x prefix, so it is written back in the same form.
		/// </summary>
		private bool wasHexFormatCaps;
		#endregion
		#region Properties

		/// <summary>
		/// Base members are redeclared with new so that XmlSerializer sees them under these
		/// attribute names on this type, while the values stay in the base class.
		/// </summary>
		[XmlAttribute("Id")]
		public new int Id
		{
			get { return base.Id; }
			set { base.Id = value; }
		}
		[XmlAttribute("PosX")]
		public new int PosX
		{
			get { return base.PosX; }
			set { base.PosX = value; }
		}
		[XmlAttribute("PosY")]
		public new int PosY
		{
			get { return base.PosY; }
			set { base.PosY = value; }
		}
		[XmlAttribute("SizeX")]
		public new int SizeX
		{
			get { return base.SizeX; }
			set { base.SizeX = value; }
		}
		[XmlAttribute("SizeY")]
		public new int SizeY
		{
			get { return base.SizeY; }
			set { base.SizeY = value; }
		}
		[XmlAttribute("KeyType")]
		[System.ComponentModel.DefaultValue(0)]
		public int KeyType
		{
			get { return keyType; }
			set { keyType = value; }
		}
		[XmlAttribute("KeyData")]
		[System.ComponentModel.DefaultValue(0)]
		public string KeyDataHex
		{
			get
			{
				// Writes back in the form that was read. For example, "0x1B" is stored as 27 and
				// returned as "0x1b" in lower case, while "27" is returned as "27".
				if (wasHexFormat)
					return "0x" + keyData.ToString("x");
				else
					return KeyData.ToString();
			}
			set
			{
				// Only a 0x or 0X prefix selects hexadecimal. The value must be non-null and
				// parseable, otherwise the parse throws and keyData keeps its previous value.
				if (value.StartsWith("0x") || value.StartsWith("0X"))
				{
					wasHexFormat = true;
					keyData = int.Parse(value.Substring(2), System.Globalization.NumberStyles.HexNumber);
				}
				else
				{
					keyData = int.Parse(value);
					wasHexFormat = false;
				}
			}
		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// </summary>
		[XmlIgnore]
		public int KeyData
		{
			get { return keyData; }
			set { keyData = value; }
		}

		[XmlAttribute("KeyDataCaps")]
		[System.ComponentModel.DefaultValue(0)]
		public string KeyDataCapsHex
		{
			get
			{
				if (wasHexFormatCaps)
					return "0x" + keyDataCaps.ToString("x");
				else
					return KeyDataCaps.ToString();
			}
			set
			{
				// Same parsing as KeyDataHex, but tracked by its own hex flag, so KeyData and
				// KeyDataCaps can use different forms.
				if (value.StartsWith("0x") || value.StartsWith("0X"))
				{
					wasHexFormatCaps = true;
					keyDataCaps = int.Parse(value.Substring(2), System.Globalization.NumberStyles.HexNumber);
				}
				else
				{
					keyDataCaps = int.Parse(value);
					wasHexFormatCaps = false;
				}
			}
		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// </summary>
		[XmlIgnore]
		public int KeyDataCaps
		{
			get { return keyDataCaps; }
			set { keyDataCaps = value; }
		}
		[XmlAttribute("LanguageId")]
		[System.ComponentModel.DefaultValue(-1)]
		public int LanguageId
		{
			get { return languageId; }
			set { languageId = value; }
		}
		[XmlAttribute("DisplayMode")]
		[System.ComponentModel.DefaultValue("Stretch")]
		public string DisplayMode
		{
			get { return displayMode; }
			set { displayMode = value; }
		}
		[XmlAttribute("SpecialKey")]
		[System.ComponentModel.DefaultValue("None")]
		public string SpecialKey
		{
			get { return specialKey; }
			set { specialKey = value; }
		}
		/// <summary>
		/// Raw TextId attribute. The id used for display is TextId below, which prefers GTTextId
		/// when that is set.
		/// </summary>
		[XmlAttribute("TextId")]
		[System.ComponentModel.DefaultValue(-1)]
		public int BaseTextId
		{
			get { return textId; }
			set { textId = value; }
		}
		[XmlAttribute("GTTextId")]
		[System.ComponentModel.DefaultValue("-1")]
		public string GTTextId
		{
			get { return gtTextId; }
			set { gtTextId = value; }
		}
		[XmlIgnore]
		public int TextId
		{
			get 
			{
				// GTTextId "-1" falls back to the plain text id. Otherwise a solved id or a
				// non-numeric GTTextId yields solvedGtTextId, and a numeric GTTextId is parsed.
				// Example: GTTextId "12" with nothing solved gives 12, and an expression with
				// nothing solved gives -1.
				int retValue = -1;
				if (gtTextId != "-1")
				{
					if (solvedGtTextId != -1 || !GigaTouchGlobal.IsNumeric(gtTextId))
					{
						retValue = solvedGtTextId;
					}
					else
					{
						retValue = int.Parse(gtTextId);
					}
				}
				else
					retValue = textId;
				return retValue;
			}
			set 
			{
				// Once a GT id has been solved, assignment replaces both the solved id and
				// GTTextId; before that, it changes only the plain text id.
				if (solvedGtTextId != -1)
				{
					solvedGtTextId = value;
					gtTextId = value.ToString();
				}
				else
				{
					textId = value;
				}   
			}
		}
		/// <summary>
		/// Not serialized; changed only through this setter or the TextId setter, and read by
		/// TextId.
		/// </summary>
		[XmlIgnore]
		public int SolvedGtTextId
		{
			get { return solvedGtTextId; }
			set { solvedGtTextId = value; }
		}
		[XmlAttribute("TextIdCaps")]
		[System.ComponentModel.DefaultValue(-1)]
		public int TextIdCaps
		{
			get { return textIdCaps; }
			set { textIdCaps = value;}
		}

		[XmlAttribute("PictureId")]
		[System.ComponentModel.DefaultValue("-1")]
		public string PictureId_Base
		{
			get { return pictureId_Base; }
			// The string is always stored, but its numeric copy changes only when the string is a
			// number other than "-1". Example: "7" sets PictureId_Value to 7, while "-1" or an
			// expression leaves the previous value.
			set
			{
				pictureId_Base = value;
				if (GigaTouchGlobal.IsNumeric(pictureId_Base))
				{
					if (pictureId_Base != "-1")
						pictureId_Value = int.Parse(pictureId_Base);
				}
			}
		}

		[XmlAttribute("GTPictureId")]
		[System.ComponentModel.DefaultValue("-1")]
		public string GTPictureId_Base
		{
			get { return gtPictureId_Base; }
			set
			{
				// Same rule as PictureId_Base, applied to the GT picture string and its numeric
				// copy.
				gtPictureId_Base = value;
				if (GigaTouchGlobal.IsNumeric(gtPictureId_Base))
				{
					if (gtPictureId_Base != "-1")
						gtPictureId_Value = int.Parse(gtPictureId_Base);
				}
			}
		}
		/// <summary>
		/// Numeric copies exposed without serialization; writing them does not change the matching
		/// strings.
		/// </summary>
		[XmlIgnore]
		public int PictureId_Value
		{
			get { return pictureId_Value; }
			set { pictureId_Value = value; }
		}
		[XmlIgnore]
		public int GTPictureId_Value
		{
			get { return gtPictureId_Value; }
			set { gtPictureId_Value = value; }
		}

		/// <summary>
		/// Not exported by serializer (ignored)
		/// Final pictureId taking into account GTPictureIdXPath or PictureId
		/// If GTPictureIdXPath is set, pictureId is obtained from it (faster and jumping PictureId if necessary)
		/// </summary>
		[XmlIgnore]
		public int PictureId
		{
			get
			{
				// A GT value other than -1 takes precedence. Example: PictureId_Value 5 with
				// GTPictureId_Value 9 gives 9, and with the GT value at -1 the result is 5.
				int retValue = -1;
				try
				{
					retValue = pictureId_Value;
					if (gtPictureId_Value != -1)
					{
						retValue = gtPictureId_Value;
					}
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
				return retValue;
			}
			

		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// Returns the XPath sentence if any exist
		/// </summary>
		[XmlIgnore]
		public string PictureId_XPath
		{
			get
			{
				// Returns whichever picture string is not a number, preferring the GT string when
				// both are expressions; when neither is an expression the result stays "-1".
				string retValue = "-1";
				try
				{
					if (pictureId_Base != "-1")
						if (GigaTouchGlobal.IsNumeric(pictureId_Base) == false)
							if (pictureId_Base != "-1")
								retValue = pictureId_Base;
					if (gtPictureId_Base != "-1")
						if (GigaTouchGlobal.IsNumeric(gtPictureId_Base) == false)
							if (gtPictureId_Base != "-1")
								retValue = gtPictureId_Base;
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
				return retValue;
			}			
		}
		
		[XmlAttribute("PressedPictureId")]
		[System.ComponentModel.DefaultValue("-1")]
		public string PressedPictureId_Base
		{
			get { return pressedPictureId_Base; }
			set
			{
				// Same rule as PictureId_Base: only a numeric string other than "-1" updates the
				// numeric copy.
				pressedPictureId_Base = value; 
				if(GigaTouchGlobal.IsNumeric(pressedPictureId_Base))
				{
					if(pressedPictureId_Base != "-1")
						pressedPictureId_Value = int.Parse(pressedPictureId_Base);
				}
			}
		}


		[XmlAttribute("GTPressedPictureId")]
		[System.ComponentModel.DefaultValue("-1")]
		public string GTPressedPictureId_Base
		{
			get { return gtPressedPictureId_Base; }
			set
			{
				gtPressedPictureId_Base = value; 
				if(GigaTouchGlobal.IsNumeric(gtPressedPictureId_Base))
				{
					if(gtPressedPictureId_Base != "-1")
						gtPressedPictureId_Value = int.Parse(gtPressedPictureId_Base);
				}
			}
		}

		[XmlIgnore]
		public int PressedPictureId_Value
		{
			get { return pressedPictureId_Value; }
			set { pressedPictureId_Value = value; }
		}
		[XmlIgnore]
		public int GTPressedPictureId_Value
		{
			get { return gtPressedPictureId_Value; }
			set { gtPressedPictureId_Value = value; }
		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// Final pressedPictureId taking into account GTPressedPictureIdXPath or PressedPictureId
		/// If GTPressedPictureIdXPath is set, pressedPictureId is obtained from it (faster and jumping PressedPictureId if necessary)
		/// </summary>
		[XmlIgnore]
		public int PressedPictureId
		{
			get
			{
				int retValue = -1;
				try
				{
					// The GT pressed picture is used when it is not -1, the same precedence as in
					// PictureId.
					retValue = pressedPictureId_Value;
					if (gtPressedPictureId_Value != -1)
					{
						retValue = gtPressedPictureId_Value;
					}
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
				return retValue;
			}
		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// Returns the XPath sentence if any exist
		/// </summary>		
		[XmlIgnore]
		public string PressedPictureId_XPath
		{
			get
			{
				// Same selection as PictureId_XPath, applied to the pressed-picture strings.
				string retValue = "-1";
				try
				{
					if (pressedPictureId_Base != "-1")
						if (GigaTouchGlobal.IsNumeric(pressedPictureId_Base) == false)
							if (pressedPictureId_Base != "-1")
								retValue = pressedPictureId_Base;
					if (gtPressedPictureId_Base != "-1")
						if (GigaTouchGlobal.IsNumeric(gtPressedPictureId_Base) == false)
							if (gtPressedPictureId_Base != "-1")
								retValue = gtPressedPictureId_Base;
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
				return retValue;
			}		
		}

		[XmlAttribute("DisabledMaskPictureId")]
		[System.ComponentModel.DefaultValue(-1)]
		public int DisabledMaskPictureId
		{
			get { return disabledMaskPictureId; }
			set { disabledMaskPictureId = value; }
		}
		[XmlAttribute("DispensingMaskPictureId")]
		[System.ComponentModel.DefaultValue(-1)]
		public int DispensingMaskPictureId
		{
			get { return dispensingMaskPictureId; }
			set { dispensingMaskPictureId = value; }
		}
		[XmlAttribute("Status")]
		[System.ComponentModel.DefaultValue("None")]
		public string Status
		{
			get { return status; }
			set { status = value; }
		}
		/// <summary>
		/// Kept as text; nothing in this class converts it to a bool.
		/// </summary>
		[XmlAttribute("IsSelectionButton")]
		[System.ComponentModel.DefaultValue("false")]
		public string IsSelectionButtonString
		{
			get { return isSelectionButton; }
			set { isSelectionButton = value; }
		}
		[XmlAttribute("Enabled")]
		[System.ComponentModel.DefaultValue("true")]
		public string EnabledString
		{
			get { return enabled; }
			set { enabled = value; }
		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// </summary>
		[XmlIgnore]
		public bool Enabled
		{
			get
			{
				// A non-empty GTEnabled overrides the Enabled attribute. The comparison with
				// "true" ignores case, so "True" counts as true and any other text as false.
				// Example: Enabled "true" with GTEnabled "False" yields false.
				if (gtEnabled != "")
					return (gtEnabled.ToUpper() == "true".ToUpper());
				else
					return (enabled.ToUpper() == "true".ToUpper());
			}
			// Writes only the plain attribute; when GTEnabled is non-empty, it still decides what
			// the getter returns.
			set { enabled = (value == true) ? "true" : "false"; }
		}
		[XmlAttribute("GTEnabled")]
		[System.ComponentModel.DefaultValue("")]
		public string GTEnabled
		{
			get { return gtEnabled; }
			set { gtEnabled = value; }
		}
		/// <summary>
		/// Not exported by serializer (ignored)
		/// </summary>
		[XmlIgnore]
		public bool Visible
		{
			// Visibility is evaluated by the base IsVisible with no screen variables, while the
			// setter stores a plain bool through Visible_Bool.
			get { return IsVisible(null); }
			set { Visible_Bool = value; }
		}
		[XmlAttribute("Page")]
		[System.ComponentModel.DefaultValue(0)]
		public new int Page
		{
			get { return base.Page; }
			set { base.Page = value; }
		}
		[XmlAttribute("Buzzer")]
		[System.ComponentModel.DefaultValue("false")]
		public string Buzzer
		{
			get { return buzzer; }
			set { buzzer = value; }
		}
		[XmlAttribute("DoubleClick")]
		[System.ComponentModel.DefaultValue("false")]
		public string DoubleClick
		{
			get { return doubleClick; }
			set { doubleClick = value; }
		}
		[XmlAttribute("OnKeyDown")]
		[System.ComponentModel.DefaultValue("")]
		public string OnKeyDown
		{
			get { return onKeyDown; }
			set { onKeyDown = value; }
		}
		[XmlAttribute("OnKeyUp")]
		[System.ComponentModel.DefaultValue("")]
		public string OnKeyUp
		{
			get { return onKeyUp; }
			set { onKeyUp = value; }
		}
		[XmlAttribute("OnDoubleClick")]
		[System.ComponentModel.DefaultValue("")]
		public string OnDoubleClick
		{
			get { return onDoubleClick; }
			set { onDoubleClick = value; }
		}

		[XmlAttribute("FontId")]
		[System.ComponentModel.DefaultValue(0)]
		public int FontId
		{
			get { return fontId; }
			set { fontId = value; }
		}
		[XmlAttribute("Backcolor")]
		[System.ComponentModel.DefaultValue("#FFFFFF00")]
		public string BackcolorString
		{
			get { return backcolorString; }
			// Keeps the parsed color in step with the text. The constructors assign through this
			// property, so backcolor is filled as well.
			set 
			{ 
				backcolorString = value;
				backcolor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(backcolorString);
			}
		}
		[XmlAttribute("Layer")]
		[System.ComponentModel.DefaultValue(0)]
		public new int Layer
		{
			get { return base.Layer; }
			set { base.Layer = value; }
		}
		[XmlAttribute("ReceiverId")]
		[System.ComponentModel.DefaultValue(-1)]
		public int ReceiverId
		{
			get { return receiverId; }
			set { receiverId = value; }
		}
		[XmlAttribute("ReceiverType")]
		[System.ComponentModel.DefaultValue("")]
		public string ReceiverType
		{
			get { return receiverType; }
			set { receiverType = value; }
		}
		[XmlAttribute("TextPosX")]
		[System.ComponentModel.DefaultValue(0)]
		public int TextPosX
		{
			get { return textPosX; }
			set { textPosX = value; }
		}
		/// <summary>
		/// XmlSerializer omits an attribute whose value equals its DefaultValue, and on reading
		/// leaves a missing one as the constructor set it. That is why 105, 150 and 40 here match
		/// what the parameterless constructor passes.
		/// </summary>
		[XmlAttribute("TextPosY")]
		[System.ComponentModel.DefaultValue(105)]
		public int TextPosY
		{
			get { return textPosY; }
			set { textPosY = value; }
		}
		[XmlAttribute("TextSizeX")]
		[System.ComponentModel.DefaultValue(150)]
		public int TextSizeX
		{
			get { return textSizeX; }
			set { textSizeX = value; }
		}
		[XmlAttribute("TextSizeY")]
		[System.ComponentModel.DefaultValue(40)]
		public int TextSizeY
		{
			get { return textSizeY; }
			set { textSizeY = value; }
		}
		/// <summary>
		/// Not serialized; only the constructors and these setters fill the container keyboard
		/// values.
		/// </summary>
		[XmlIgnore()]
		public GigaTouchGlobal.KeyboardType ContainerKeyboardType
		{
			get { return containerKeyboardType; }
			set { containerKeyboardType = value; }
		}
		[XmlIgnore()]
		public int ContainerKeyboardLayout
		{
			get { return containerKeyboardLayout; }
			set { containerKeyboardLayout = value; }
		}
		/// <summary>
		/// Re-exposes the base switch and case pair under the XML attribute names Switch and Case.
		/// </summary>
		[XmlAttribute("Switch")]
		[System.ComponentModel.DefaultValue("")]
		public new string ReadSwitch
		{
			get { return base.ReadSwitch; }
			set { base.ReadSwitch = value; }
		}
		[XmlAttribute("Case")]
		[System.ComponentModel.DefaultValue(-1)]
		public new int ReadCase
		{
			get { return base.ReadCase; }
			set { base.ReadCase = value; }
		}		
		/// <summary>
		/// Init_StateMachine_Button sets this to Button; it is not written to XML.
		/// </summary>
		[XmlIgnore]
		public new GigaTouchGlobal.PreviewableScreenObject ObjectType
		{
			get { return base.ObjectType; }
			set { base.ObjectType = value; }
		}
		[XmlIgnore]
		public bool HasRssLabel
		{
			get
			{
				// True once any child whose exact type is XmlStateMachine_Label reports an RSS
				// label. The test compares types exactly, so subclasses of the label type are not
				// matched.
				hasRssLabel = false;
				if(content != null)
				{
					foreach(XmlStateMachine_ScreenObject so in content)
					{
						if(so.GetType() == typeof(XmlStateMachine_Label))
						{
							if(((XmlStateMachine_Label)so).HasRssLabel)
							{
								hasRssLabel = true;
								break;
							}
						}
					}
				}
				return hasRssLabel;
			}
		}
		[XmlIgnore]
		public bool HasBrand
		{
			get 
			{ 
				// The picture strings are searched for "'Brand" or "::Brand". Children are
				// inspected only if neither picture string matches, and only picture boxes among
				// them count.
				hasBrand = false;
				//First, check if has brand in Base or GT pictures
				if(pictureId_Base.Contains(@"'Brand") || gtPictureId_Base.Contains(@"'Brand") || pictureId_Base.Contains(@"::Brand") || gtPictureId_Base.Contains(@"::Brand"))
					hasBrand = true;
				else
				{
					//Not found yet, so let's check in contents
					if(content != null)
					{
						foreach(XmlStateMachine_ScreenObject so in content)
						{							
							if(so.GetType() == typeof(XmlStateMachine_PictureBox))
							{								
								if(((XmlStateMachine_PictureBox)so).HasBrand)
								{
									hasBrand = true;
									break;
								}
							}
						}
					}
				}
				return hasBrand; 
			}
		}
		[XmlIgnore]
		public bool HasCategory
		{
			get 
			{
				// Like HasBrand, but also true when the base object reports a category, and both
				// picture boxes and labels are asked. The loop does not stop at the first match,
				// so every child is queried.
				hasCategory = false;
				//First, check if has category in Base or GT pictures
				if(pictureId_Base.Contains(@"'Category") || gtPictureId_Base.Contains(@"'Category") || pictureId_Base.Contains(@"::Category") || gtPictureId_Base.Contains(@"::Category") 
					|| base.HasCategory)
					hasCategory = true;
				else
				{
					//Not found yet, so let's check in contents
					if(content != null)
					{
						foreach(XmlStateMachine_ScreenObject so in content)
						{
							// Children are matched by class name, so only these exact type names
							// take part.
							switch(so.GetType().Name)
							{
								case("XmlStateMachine_PictureBox"):
									if(((XmlStateMachine_PictureBox)so).HasCategory)
									{
										hasCategory = true;
									}
									break;
								case("XmlStateMachine_Label"):
									if(((XmlStateMachine_Label)so).HasCategory)
									{
										hasCategory = true;
									}
									break;
							}
						}
					}
				}
				return hasCategory; 
			}
		}
		public bool HasCategoryInPage(int pPageId)
		{
			// True only when the button is on page pPageId and has a category. Because &&
			// short-circuits, the HasCategory scan runs only when the page matches.
			return (this.Page == pPageId && this.HasCategory);
		}
		[XmlIgnore]
		public bool HasBatteryPromo
		{
			get 
			{
				// Same scan as HasCategory, with "Promo" as the marker searched in the picture
				// strings.
				hasBatteryPromo = false;
				//First, check if has Promo in Base or GT pictures
				if(pictureId_Base.Contains(@"'Promo") || gtPictureId_Base.Contains(@"'Promo") || pictureId_Base.Contains(@"::Promo") || gtPictureId_Base.Contains(@"::Promo") 
					|| base.HasBatteryPromo)
					hasBatteryPromo = true;
				else
				{
					//Not found yet, so let's check in contents
					if(content != null)
					{
						foreach(XmlStateMachine_ScreenObject so in content)
						{
							switch(so.GetType().Name)
							{
								case("XmlStateMachine_PictureBox"):
									if(((XmlStateMachine_PictureBox)so).HasBatteryPromo)
									{
										hasBatteryPromo = true;
									}
									break;
								case("XmlStateMachine_Label"):
									if(((XmlStateMachine_Label)so).HasBatteryPromo)
									{
										hasBatteryPromo = true;
									}
									break;
							}
						}
					}
				}
				return hasBatteryPromo; 
			}
		}
		public bool HasBatteryPromoInPage(int pPageId)
		{
			// As with HasCategoryInPage, the promo scan runs only when the page matches.
			return (this.Page == pPageId && this.HasBatteryPromo);
		}


		/// <summary>
		/// Each child element name maps to its own type, so one list holds all children in document
		/// order, with mixed types.
		/// </summary>
		[XmlElement("PictureBox", typeof(XmlStateMachine_PictureBox))]
		[XmlElement("Label", typeof(XmlStateMachine_Label))]
		[XmlElement("QRCodeBox", typeof(XmlStateMachine_QRCodeBox))]
		public List<XmlStateMachine_ScreenObject> Content
		{
			get { return content; }
			set { content = value; }
		}
		/// <summary>
		/// Only the labels of the content
		/// </summary>
		[XmlIgnore]
		public List<XmlStateMachine_Label> Labels
		{
			get
			{
				// Rebuilt when the cache is null or RecreateLabels is true. With no content, the
				// previous cache (possibly null) is returned. FindAll keeps content order, which
				// InitIndexes relies on when it numbers entries.
				List<XmlStateMachine_ScreenObject> tmpList = null;
				if(labels == null || recreateLabels)
				{
					if(content != null)
					{
						tmpList = content.FindAll(
							delegate(XmlStateMachine_ScreenObject tmp)
							{
                                return tmp.GetType() == typeof(XmlStateMachine_Label);
                            }
							);
					}
					if(tmpList != null)
						labels = (List<XmlStateMachine_Label>)GigaTouchGlobal.ToNonAnonymousList(tmpList, typeof(XmlStateMachine_Label));
				}
				return labels;
			}
		}
		/// <summary>
		/// Only the picture boxes of the content
		/// </summary>
		[XmlIgnore]
		public List<XmlStateMachine_PictureBox> PictureBoxes
		{
			get
			{
				// Same lazy rebuild rules as Labels, selecting only children whose exact type is
				// the picture box type.
				List<XmlStateMachine_ScreenObject> tmpList = null;
				if(pictureBoxes == null || recreatePictureBoxes)
				{
					if(content != null)
					{
						tmpList = content.FindAll(
							delegate(XmlStateMachine_ScreenObject tmp)
							{
								return tmp.GetType() == typeof(XmlStateMachine_PictureBox);
							}
							);
					}
					if(tmpList != null)
						pictureBoxes = (List<XmlStateMachine_PictureBox>)GigaTouchGlobal.ToNonAnonymousList(tmpList, typeof(XmlStateMachine_PictureBox));
				}
				return pictureBoxes;
			}
		}
		/// <summary>
		/// Only the QR code boxes of the content
		/// </summary>
		[XmlIgnore]
		public List<XmlStateMachine_QRCodeBox> QRCodeBoxes
		{
			get
			{
				// Same lazy rebuild rules as Labels, selecting only children whose exact type is
				// the QR code box type.
				List<XmlStateMachine_ScreenObject> tmpList = null;
				if(qrCodeBoxes == null || recreateQRCodeBoxes)
				{
					if(content != null)
					{
						tmpList = content.FindAll(
							delegate(XmlStateMachine_ScreenObject tmp)
							{
								return tmp.GetType() == typeof(XmlStateMachine_QRCodeBox);
							}
							);
					}
					if(tmpList != null)
						qrCodeBoxes = (List<XmlStateMachine_QRCodeBox>)GigaTouchGlobal.ToNonAnonymousList(tmpList, typeof(XmlStateMachine_QRCodeBox));
				}
				return qrCodeBoxes;
			}
		}

		/// <summary>
		/// Setting a flag to true makes the matching typed view rebuild on every read until the
		/// flag is set back to false.
		/// </summary>
		[XmlIgnore]
		public bool RecreateLabels
		{
			get { return recreateLabels; }
			set { recreateLabels = value; }
		}
		[XmlIgnore]
		public bool RecreatePictureBoxes
		{
			get { return recreatePictureBoxes; }
			set { recreatePictureBoxes = value; }
		}
		[XmlIgnore]
		public bool RecreateQRCodeBoxes
		{
			get { return recreateQRCodeBoxes; }
			set { recreateQRCodeBoxes = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// XmlSerializer needs this parameterless constructor. The values passed here are what a
		/// button keeps for any attribute missing from the XML.
		/// </summary>
		public XmlStateMachine_Button()
		{
			Init_StateMachine_Button(-1, 0, 0, 30, 30, 0, 0, 0, -1, "None", -1, -1, "-1", "-1", -1, -1, "None", "false", true, "", "Stretch", 0, 
				"false", "false", "", "", "", 0, "#FFFFFF00", 0, 0, 105, 150, 40, -1, "", GigaTouchGlobal.KeyboardType.None, -1, null, "", -1);
		}
		/// <summary>
		/// Only id, position and size are given; everything else takes the same defaults as the
		/// parameterless constructor.
		/// </summary>
		public XmlStateMachine_Button(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
		{
			Init_StateMachine_Button(pId, pPosX, pPosY, pSizeX, pSizeY, 0, 0, 0, -1, "None", -1, -1, "-1", "-1", -1, -1, "None", "false", true, "", "Stretch", 0, 
				"false", "false", "", "", "", 0, "#FFFFFF00", 0, 0, 105, 150, 40, -1, "", GigaTouchGlobal.KeyboardType.None, -1, null, "", -1);
		}
		/// <summary>
		/// No content list and no switch/case are given. Init_StateMachine_Button then creates an
		/// empty content list and sets Switch to "" and Case to -1.
		/// </summary>
		public XmlStateMachine_Button(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pKeyType, int pKeyData, int pKeyDataCaps, int pLanguageId, string pSpecialKey, int pTextId, int pTextIdCaps,
			 string pPictureId, string pPressedPictureId, int pDisabledMaskPictureId, int pDispensingMaskPictureId, string pStatus, string pIsSelectionButton, bool pEnabled, string pVisible, string pDisplayMode, int pPage, 
			string pBuzzer, string pDoubleClick, string pOnKeyDown, string pOnKeyUp, string pOnDoubleClick, int pFontId, string pBackcolorString, int pLayer, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pReceiverId,
			string pReceiverType, GigaTouchGlobal.KeyboardType pKeyboardType, int pKeyboardLayout)
		{
			Init_StateMachine_Button(pId, pPosX, pPosY, pSizeX, pSizeY, pKeyType, pKeyData, pKeyDataCaps, pLanguageId, pSpecialKey, pTextId, pTextIdCaps,
				pPictureId, pPressedPictureId, pDisabledMaskPictureId, pDispensingMaskPictureId, pStatus, pIsSelectionButton, pEnabled, pVisible, pDisplayMode, pPage, 
				pBuzzer, pDoubleClick, pOnKeyDown, pOnKeyUp, pOnDoubleClick, pFontId, pBackcolorString, pLayer, pTextPosX, pTextPosY, pTextSizeX, pTextSizeY, pReceiverId,
				pReceiverType, pKeyboardType, pKeyboardLayout, null, "", -1);
		}
		/// <summary>
		/// The content list is taken by reference, not copied; a null list is replaced by a new
		/// empty one.
		/// </summary>
		public XmlStateMachine_Button(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pKeyType, int pKeyData, int pKeyDataCaps, int pLanguageId, string pSpecialKey, int pTextId, int pTextIdCaps,
			 string pPictureId, string pPressedPictureId, int pDisabledMaskPictureId, int pDispensingMaskPictureId, string pStatus, string pIsSelectionButton, bool pEnabled, string pVisible, string pDisplayMode, int pPage, 
			string pBuzzer, string pDoubleClick, string pOnKeyDown, string pOnKeyUp, string pOnDoubleClick, int pFontId, string pBackcolorString, int pLayer, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pReceiverId,
			string pReceiverType, GigaTouchGlobal.KeyboardType pKeyboardType, int pKeyboardLayout, List<XmlStateMachine_ScreenObject> pContent)
		{
			Init_StateMachine_Button(pId, pPosX, pPosY, pSizeX, pSizeY, pKeyType, pKeyData, pKeyDataCaps, pLanguageId, pSpecialKey, pTextId, pTextIdCaps,
				pPictureId, pPressedPictureId, pDisabledMaskPictureId, pDispensingMaskPictureId, pStatus, pIsSelectionButton, pEnabled, pVisible, pDisplayMode, pPage, 
				pBuzzer, pDoubleClick, pOnKeyDown, pOnKeyUp, pOnDoubleClick, pFontId, pBackcolorString, pLayer, pTextPosX, pTextPosY, pTextSizeX, pTextSizeY, pReceiverId,
				pReceiverType, pKeyboardType, pKeyboardLayout, pContent, "", -1);
		}
		public XmlStateMachine_Button(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pKeyType, int pKeyData, int pKeyDataCaps, int pLanguageId, string pSpecialKey, int pTextId, int pTextIdCaps,
			 string pPictureId, string pPressedPictureId, int pDisabledMaskPictureId, int pDispensingMaskPictureId, string pStatus, string pIsSelectionButton, bool pEnabled, string pVisible, string pDisplayMode, int pPage, 
			string pBuzzer, string pDoubleClick, string pOnKeyDown, string pOnKeyUp, string pOnDoubleClick, int pFontId, string pBackcolorString, int pLayer, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pReceiverId,
			string pReceiverType, GigaTouchGlobal.KeyboardType pKeyboardType, int pKeyboardLayout, List<XmlStateMachine_ScreenObject> pContent, string pSwitch, int pCase)
		{
			Init_StateMachine_Button(pId, pPosX, pPosY, pSizeX, pSizeY, pKeyType, pKeyData, pKeyDataCaps, pLanguageId, pSpecialKey, pTextId, pTextIdCaps,
				pPictureId, pPressedPictureId, pDisabledMaskPictureId, pDispensingMaskPictureId, pStatus, pIsSelectionButton, pEnabled, pVisible, pDisplayMode, pPage, 
				pBuzzer, pDoubleClick, pOnKeyDown, pOnKeyUp, pOnDoubleClick, pFontId, pBackcolorString, pLayer, pTextPosX, pTextPosY, pTextSizeX, pTextSizeY, pReceiverId,
				pReceiverType, pKeyboardType, pKeyboardLayout, pContent, pSwitch, pCase);
		}
		/// <summary>
		/// Shared by all constructors except the copy constructor with a non-null source. Fields
		/// not listed here, such as the GT strings and gtEnabled, keep their field initializers.
		/// </summary>
		private void Init_StateMachine_Button(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pKeyType, int pKeyData, int pKeyDataCaps, int pLanguageId, string pSpecialKey, int pTextId, int pTextIdCaps,
			 string pPictureId, string pPressedPictureId, int pDisabledMaskPictureId, int pDispensingMaskPictureId, string pStatus, string pIsSelectionButton, bool pEnabled, string pVisible, string pDisplayMode, int pPage, 
			string pBuzzer, string pDoubleClick, string pOnKeyDown, string pOnKeyUp, string pOnDoubleClick, int pFontId, string pBackcolorString, int pLayer, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pReceiverId,
			string pReceiverType, GigaTouchGlobal.KeyboardType pKeyboardType, int pKeyboardLayout, List<XmlStateMachine_ScreenObject> pContent, string pSwitch, int pCase)
		{
			// Id, position and size go through the redeclared properties into the base class.
			Id = pId;
			PosX = pPosX;
			PosY = pPosY;
			SizeX = pSizeX;
			SizeY = pSizeY;
			keyType = pKeyType;
			keyData = pKeyData;
			keyDataCaps = pKeyDataCaps;
			languageId = pLanguageId;
			specialKey = pSpecialKey;
			// Goes through the TextId setter. On a new object solvedGtTextId is still -1, so this
			// sets the plain text id.
			TextId = pTextId;
			textIdCaps = pTextIdCaps;
			// Assigned through the setters, so the numeric values follow a numeric id.
			PictureId_Base = pPictureId; //Base value
			PressedPictureId_Base = pPressedPictureId; //Base Value
			disabledMaskPictureId = pDisabledMaskPictureId;
			dispensingMaskPictureId = pDispensingMaskPictureId;
			status = pStatus;
			isSelectionButton = pIsSelectionButton;
			// The bool setter stores the value as the text "true" or "false".
			Enabled = pEnabled;
			Visible_Base = pVisible; //Base value
			displayMode = pDisplayMode;
			Page = pPage;
			buzzer = pBuzzer;
			doubleClick = pDoubleClick;
			onKeyDown = pOnKeyDown;
			onKeyUp = pOnKeyUp;
			onDoubleClick = pOnDoubleClick;
			fontId = pFontId;
			// Assigned through the property so the parsed backcolor is filled too.
			BackcolorString = pBackcolorString;
			Layer = pLayer;
			receiverId = pReceiverId;
			receiverType = pReceiverType;
			textPosX = pTextPosX;
			textPosY = pTextPosY;
			textSizeX = pTextSizeX;
			textSizeY = pTextSizeY;
			receiverId = pReceiverId;
			containerKeyboardType = pKeyboardType;
			containerKeyboardLayout = pKeyboardLayout;
			ReadSwitch = pSwitch;
			ReadCase = pCase;
			// After this step content is non-null, so the typed views and InitIndexes have a list
			// to work on.
			if (pContent == null)
				content = new List<XmlStateMachine_ScreenObject>();
			else
				content = pContent;
			ObjectType = GigaTouchGlobal.PreviewableScreenObject.Button;
		}
		/// <summary>
		/// Copies the source's button settings one by one after the base settings; a null source
		/// yields the same default button as the parameterless constructor.
		/// </summary>
		public XmlStateMachine_Button(XmlStateMachine_Button pCopy)
		{
			if (pCopy != null)
			{
				// Base settings are copied first through SetInfo, and the lines below then fill
				// the button's own fields.
				SetInfo(pCopy);

				displayMode = pCopy.DisplayMode;
				keyType = pCopy.KeyType;
				// The key values are copied but their hex flags are not, so the copy writes both
				// key attributes in decimal.
				keyData = pCopy.KeyData;
				keyDataCaps = pCopy.KeyDataCaps;
				languageId = pCopy.LanguageId;
				specialKey = pCopy.SpecialKey;
				// Copies the resolved id. The source's getter applies its GT rules, and since this
				// object has no solved id yet, the result goes into the plain text id while
				// GTTextId stays "-1".
				this.TextId = pCopy.TextId;
				textIdCaps = pCopy.TextIdCaps;
				// Strings and numeric copies are assigned to the fields directly, so nothing is
				// parsed again and each pair stays exactly as in the source.
				pictureId_Base = pCopy.PictureId_Base;
				pressedPictureId_Base = pCopy.PressedPictureId_Base;
				pictureId_Value = pCopy.PictureId_Value;
				pressedPictureId_Value = pCopy.PressedPictureId_Value;
				gtPictureId_Base = pCopy.GTPictureId_Base;
				gtPressedPictureId_Base = pCopy.GTPressedPictureId_Base;
				gtPictureId_Value = pCopy.GTPictureId_Value;
				gtPressedPictureId_Value = pCopy.GTPressedPictureId_Value;
				disabledMaskPictureId = pCopy.DisabledMaskPictureId;
				dispensingMaskPictureId = pCopy.DispensingMaskPictureId;
				status = pCopy.Status;
				IsSelectionButtonString = pCopy.IsSelectionButtonString;
				// Copies the effective value, which already reflects the source's GTEnabled;
				// gtEnabled itself is copied further down.
				Enabled = pCopy.Enabled;
				buzzer = pCopy.Buzzer;
				doubleClick = pCopy.DoubleClick;
				onKeyDown = pCopy.OnKeyDown;
				onKeyUp = pCopy.OnKeyUp;
				onDoubleClick = pCopy.OnDoubleClick;
				fontId = pCopy.FontId;
				BackcolorString = pCopy.BackcolorString;
				textPosX = pCopy.TextPosX;
				textPosY = pCopy.TextPosY;
				textSizeX = pCopy.TextSizeX;
				textSizeY = pCopy.TextSizeY;
				receiverId = pCopy.receiverId;
				receiverType = pCopy.ReceiverType;
				gtEnabled = pCopy.GTEnabled;
				containerKeyboardType = pCopy.ContainerKeyboardType;
				containerKeyboardLayout = pCopy.ContainerKeyboardLayout;
				// The content list is shared, not duplicated: both buttons hold the same list
				// object, while the copy's typed caches start null.
				content = pCopy.Content;
            }
			else
			{
				// A null source falls back to the defaults of the parameterless constructor.
				Init_StateMachine_Button(-1, 0, 0, 30, 30, 0, 0, 0, -1, "None", -1, -1, "-1", "-1", -1, -1, "None", "false", true, "", "Stretch", 0, 
					"false", "false", "", "", "", 0, "#FFFFFF00", 0, 0, 105, 150, 40, -1, "", GigaTouchGlobal.KeyboardType.None, -1, null, "", -1);
			}
		}
		#endregion

		#region Methods
		public override string ToString()
		{
			return ToString(0);
		}
		/// <summary>
		/// Exports current XmlStateMachine_Button to a string in complete mode
		/// </summary>
		/// <returns>String representing the button</returns>
		public string ToString(int tabLevel)
		{
			// Each button starts on a new line indented by tabLevel, followed by name=value pairs.
			// Children appear under a Content line at tabLevel + 1 and are each printed at
			// tabLevel + 2; at level 0, for example, child labels print at level 2.
			string retValue = "";

			retValue = Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel);
			retValue += GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(ObjectType) + ":";
			retValue += " Id=" + Id.ToString();
			retValue += " PosX=" + PosX.ToString();
			retValue += " PosY=" + PosY.ToString();
			retValue += " SizeX=" + SizeX.ToString();
			retValue += " SizeY=" + SizeY.ToString();
			retValue += " KeyType=" + keyType.ToString();
			retValue += " KeyData=" + keyData.ToString();
			retValue += " KeyDataCaps=" + keyDataCaps.ToString();
			retValue += " LanguageId=" + languageId.ToString();
			retValue += " SpecialKey=" + specialKey.ToString();
            // Prints the plain text id field rather than the resolved TextId, and the raw Enabled
            // text, while Visible is the evaluated value.
            retValue += " TextId=" + textId.ToString();
			retValue += " TextIdCaps=" + textIdCaps.ToString();
			// Shows the numeric copy followed by the stored string; the two differ when the string
			// is an expression.
			retValue += " PictureId=" + pictureId_Value.ToString() + " = " + pictureId_Base;
			retValue += " PressedPictureId=" + pressedPictureId_Value.ToString() + " = " + pressedPictureId_Base;
			retValue += " DisabledMaskPictureId=" + disabledMaskPictureId.ToString();
			retValue += " DispensingMaskPictureId=" + dispensingMaskPictureId.ToString();
			retValue += " Status=" + status;
			retValue += " IsSelectionButton=" + isSelectionButton;
			retValue += " Visible=" + Visible.ToString();
			retValue += " Enabled=" + enabled;
			retValue += " DisplayMode=" + displayMode.ToString();
			retValue += " Page=" + Page.ToString();
			retValue += " Buzzer=" + buzzer;
			retValue += " DoubleClick=" + doubleClick;
			retValue += " OnKeyDown=" + onKeyDown;
			retValue += " OnKeyUp=" + onKeyUp;
			retValue += " OnDoubleClick=" + onDoubleClick;
			retValue += " FontId=" + fontId.ToString();
			retValue += " Backcolor=" + backcolorString;
			retValue += " Layer=" + Layer.ToString();
			retValue += " Switch=" + ReadSwitch.ToString();
			retValue += " Case=" + ReadCase.ToString();
			if (content != null && content.Count > 0)
			{
				retValue += Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel + 1) + "Content";
				foreach (XmlStateMachine_ScreenObject sm in content)
				{
					retValue += sm.ToString(tabLevel+2);
				}
			}

			return retValue;
		}
		/// <summary>
		/// Returns the content 
		/// </summary>
		public List<XmlStateMachine_ScreenObject> GetContent(bool pOnlyVisibleContent, bool pXPathBasedVisiblesAreTrue, bool pSortByLayer, ScreenVariables pVariables)
		{
			// FindAll returns a new list, so filtering and sorting here never reorder Content
			// itself. The result is null when there is no content or when an exception was logged.
			List<XmlStateMachine_ScreenObject> retValue = null;
			try
			{
				if (content != null)
				{
					retValue = content.FindAll(
						delegate(XmlStateMachine_ScreenObject tmp)
						{
							// A child is kept when filtering is off, when it is visible with
							// pVariables, or when its visibility depends on an XPath and
							// pXPathBasedVisiblesAreTrue counts those as visible.
							return (pOnlyVisibleContent == false || (tmp).IsVisible(pVariables) || (tmp.IsXPathBasedVisible() && pXPathBasedVisiblesAreTrue));
						});

					if (retValue != null && pSortByLayer)
						retValue.Sort(delegate(XmlStateMachine_ScreenObject a, XmlStateMachine_ScreenObject b)
						{
							// Sorts ascending by Layer. List.Sort is not stable, so children on
							// the same layer may come back in a different relative order.
							return (a.Layer < b.Layer) ? -1 : ((a.Layer > b.Layer) ? 1 : 0);
						});
				}

			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}

		/// <summary>
		/// Searches StateMachineObjectDefinition inside a container object and setting edited pObject to parent content position
		/// </summary>
		/// <param name="pObject">Object Searched</param>
		/// <returns>Ok, or the error code if an exception occurred</returns>
		public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
		{
			// Writes an edited child back into content at the position recorded by InitIndexes. It
			// reads the cached typed lists directly, not through the properties, so they must have
			// been built earlier; a null cache means nothing is written.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// Only Button and SelectionButton containers are handled; for any other container
				// type the result is Ok with no change.
				if (pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Button || pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.SelectionButton)
				{
					switch (pObject.Type)
					{
						case (GigaTouchGlobal.PreviewableScreenObject.Label):
							if (labels != null)
							{
								for (int tmp = 0; tmp < labels.Count; tmp++)
								{
									if (labels[tmp].Id == pObject.Id)
									{
										// The first entry with a matching Id wins, and its
										// ParentContainerContentIndex picks the slot in content.
										// An index outside content throws, and the code from
										// WriteException is returned.
										content[labels[tmp].ParentContainerContentIndex] = labels[tmp];
										break;
									}
								}
							}
							break;
						case (GigaTouchGlobal.PreviewableScreenObject.PictureBox):
							if (pictureBoxes != null)
							{
								for (int tmp = 0; tmp < pictureBoxes.Count; tmp++)
								{
									if (pictureBoxes[tmp].Id == pObject.Id)
									{
										content[pictureBoxes[tmp].ParentContainerContentIndex] = pictureBoxes[tmp];
										break;
									}
								}
							}
							break;
						case (GigaTouchGlobal.PreviewableScreenObject.QRCodeBox):
							if (qrCodeBoxes != null)
							{
								for (int tmp = 0; tmp < qrCodeBoxes.Count; tmp++)
								{
									if (qrCodeBoxes[tmp].Id == pObject.Id)
									{
										content[qrCodeBoxes[tmp].ParentContainerContentIndex] = qrCodeBoxes[tmp];
										break;
									}
								}
							}
							break;
					}
				}

			}
			catch (Exception ex)
			{
				retValue = GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}
		/// <summary>
		/// Sets all indexes to their own types at the moment of load.
		/// </summary>
		public GigaTouchGlobal.RetCodes InitIndexes()
		{
			// Numbers every direct child by its place in Content and gives the same number to the
			// matching entry of the typed view. Per-type counters walk the typed lists in step
			// with Content. Example: content [Label, PictureBox, Label] gives Labels[0]=0,
			// PictureBoxes[0]=1 and Labels[1]=2.
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			int iPictureBox = 0;
			int iLabel = 0;
			int iQRCodeBox = 0;
			try
			{
				if (content != null)
				{
					for (int tmp = 0; tmp < content.Count; tmp++)
					{
						// Only children whose direct base class is the screen object base are
						// numbered; any other child is skipped and does not advance a counter.
						if (content[tmp].GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
						{
							//Let's assume that it is not a container than can include more content (labels, pictureBoxes, etc)
							content[tmp].ParentContainerContentIndex = tmp;
							//Now, as it is uncertain, let's explore just in case it is a container
							switch (content[tmp].GetType().Name)
							{
								case ("XmlStateMachine_PictureBox"):
									// Reading the property builds the typed view on first use;
									// while RecreatePictureBoxes is true, it is rebuilt on each
									// access inside this loop.
									PictureBoxes[iPictureBox].ParentContainerContentIndex = tmp;
									iPictureBox++;
									break;
								case ("XmlStateMachine_Label"):
									Labels[iLabel].ParentContainerContentIndex = tmp;
									iLabel++;
									break;
								case ("XmlStateMachine_QRCodeBox"):
									QRCodeBoxes[iQRCodeBox].ParentContainerContentIndex = tmp;
									iQRCodeBox++;
									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception stops the numbering part way, leaving later children with their
				// previous indexes, and the code from WriteException is returned.
				retValue = GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}
		#endregion

	}
}
