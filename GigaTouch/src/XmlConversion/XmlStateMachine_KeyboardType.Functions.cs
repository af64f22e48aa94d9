/*
 * Supplies the behaviour of the selection and parameter keyboard containers: construction, a text
 * dump, propagation of edits, and index setup. The two classes carry largely the same logic; they
 * differ in their copy constructors. Every constructor goes through an Init helper that replaces a
 * null content list with an empty one. InitIndexes must run before SetEdited. It stamps each
 * direct screen-object child with its position in Content, and hands each Button that position
 * before calling the button's own InitIndexes. SetEdited then marks the keyboard edited, finds the
 * matching button in the cached Buttons list and stores it back into Content at that stamped
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Controls;
using Wpf = System.Windows;
using WF = System.Windows.Forms;
using System.Windows.Forms.Integration;
using GigaTouch.GTGlobal;
namespace GigaTouch.XmlConversion
{
	public partial class XmlStateMachine_SelectionKeyboardType
	{
		#region ###########################    Constructors    ####################################################

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create the object while reading
		/// XML. It gives Id -1, an empty description, layout 0, visible and enabled set, and an
		/// empty content list.
		/// </summary>
		public XmlStateMachine_SelectionKeyboardType()
		{
			Init_StateMachine_SelectionKeyboardType(-1, "", default(int), true, true, default(List<XmlStateMachine_ScreenObject>));
		}

		/// <summary>
		/// Short form of the constructor: the description stays empty and the keyboard starts
		/// visible and enabled.
		/// </summary>
		public XmlStateMachine_SelectionKeyboardType(int pId, int pLayout, List<XmlStateMachine_ScreenObject> pContent)
		{
			Init_StateMachine_SelectionKeyboardType(pId, "", pLayout, true, true, pContent);
		}
		public XmlStateMachine_SelectionKeyboardType
		(int pId, string pDescription, int pLayout, bool pVisible, bool pEnabled, List<XmlStateMachine_ScreenObject> pContent)
		{
			Init_StateMachine_SelectionKeyboardType(pId, pDescription, pLayout, pVisible, pEnabled, pContent);
		}

		/// <summary>
		/// Shared initialiser for all constructors. Visible and Enabled are set through their
		/// properties, which store the strings "true" or "false". A null pContent becomes a new
		/// empty list, so content is never null right after construction.
		/// </summary>
		private void Init_StateMachine_SelectionKeyboardType
		(int pId, string pDescription, int pLayout, bool pVisible, bool pEnabled, List<XmlStateMachine_ScreenObject> pContent)
		{
			id = pId;
			description = pDescription;
			layout = pLayout;
			Visible = pVisible;
			Enabled = pEnabled;
			if (pContent != null)
			{
				content = pContent;
			}
			else
			{
				content = new List<XmlStateMachine_ScreenObject>();
			}
		}
		#endregion
		
		#region ###########################    Functions    #######################################################

		/// <summary>
		/// Copies the scalar values, but assigns Content by reference, so the copy and the source
		/// share one list and changes to it show in both. A null source falls back to the same
		/// defaults as the parameterless constructor.
		/// </summary>
		public XmlStateMachine_SelectionKeyboardType(XmlStateMachine_SelectionKeyboardType pCopy)
		{
			if (pCopy != null)
			{
				id = pCopy.Id;
				description = pCopy.Description;
				layout = pCopy.Layout;
				Visible = pCopy.Visible;
				// Enabled is read through the getter, so a non-empty GTEnabled decides the copied
				// value. For example, a source with GTEnabled "false" and EnabledString "true"
				// yields a copy with EnabledString "false". GTEnabled, GTVisible and
				// GTVisibleDebug themselves are not copied.
				Enabled = pCopy.Enabled;
				// Reading Buttons here builds the source's button cache as a side effect; when it
				// yields null, the copy gets a new empty list instead of the source's Content.
				if (pCopy.Buttons != null)
				{
					content = pCopy.Content;
				}
				else
				{
					content = new List<XmlStateMachine_ScreenObject>();
				}
			}
			else
			{
				Init_StateMachine_SelectionKeyboardType(-1, "", default(int), true, true, default(List<XmlStateMachine_ScreenObject>));
			}
		}
		public override string ToString()
		{
			return this.ToString(0);
		}
		/// <summary>
		/// Writes one header line indented by tabLevel, then each Button in Content one level
		/// deeper. Children that are not buttons are left out, and a null content gives an empty
		/// string.
		/// </summary>
		public string ToString(int tabLevel)
		{
			StringBuilder strBuild = new StringBuilder();
			if (content != null)
			{
				strBuild.Append
				(GTGlobal.StringManager.AddTab(tabLevel) + "Id=" + id.ToString() + "/tDescription=" + description + " Layout=" + layout.ToString() + " Visible=" + visible + " Enabled=" + enabled);
				foreach (XmlStateMachine_Button tmp in content.OfType<XmlStateMachine_Button>())
				{
					strBuild.Append(tmp.ToString(tabLevel + 1));
				}				
			}
			return strBuild.ToString();
		}
		/// <summary>
		/// Sets edited before any lookup, so the flag is set even when pObject is null or no button
		/// matches. Only the first matching button is handled, because of the break. It relies on
		/// each button's ParentContainerContentIndex from a prior InitIndexes call.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				edited = true;
				if (buttons != null)
				{
					if (pObject != null)
					{
						for (int i = 0; i < buttons.Count; i++)
						{
							// With a SelectionKeyboard container type, pObject is taken to be the
							// button itself and is matched by its own Id; otherwise pObject is
							// matched to the button that holds it through ContainerId.
							if (pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard)
							{
								if (buttons[i].Id == pObject.Id)
								{
									// buttons[i] is written back to its own slot in Content, which
									// InitIndexes stored on it.
									content[buttons[i].ParentContainerContentIndex] = buttons[i];
									break;
								}
							}
							else
							{
								if (buttons[i].Id == pObject.ContainerId)
								{
									// The button first applies the edit to its own children; its
									// return code becomes this method's result.
									retValue = buttons[i].SetEdited(pObject);
									content[buttons[i].ParentContainerContentIndex] = buttons[i];
									break;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception, for example a stale index that falls outside Content, is logged
				// and turned into a return code instead of reaching the caller.
				retValue = GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}


		/// <summary>
		/// Stamps each direct child with its Content index. For a button, it also sets that index
		/// on the matching Buttons entry and lets the button index its own children. Returns the
		/// last button's code, or the code from a caught exception.
		/// </summary>
		public GigaTouchGlobal.RetCodes InitIndexes()
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;			
			int animationBoxCount = 0;
			int buttonCount = 0;
			int pictureBoxCount = 0;
			int qrCodeBoxCount = 0;
			int labelBoxCount = 0;
			int dateTimeBoxCount = 0;
			int labelCharBoxCount = 0;
			int sliderCount = 0;
			int progressBarBoxCount = 0;
			int inputCount = 0;
			try
			{
				if (content != null)
				{
					for (int i = 0; i < content.Count; i++)
					{
						// Only types whose immediate base is XmlStateMachine_ScreenObject are
						// stamped; a type two levels below it is skipped.
						if (content[i].GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
						{
							content[i].ParentContainerContentIndex = i;
							switch (content[i].GetType().Name)
							{
								case "XmlStateMachine_AnimationBox":
								animationBoxCount++;
							break;
							// buttonCount pairs the n-th Button met in Content with Buttons[n];
							// this works because Buttons is filtered from Content in the same
							// order.
							case "XmlStateMachine_Button":
								{
									Buttons[buttonCount].ParentContainerContentIndex = i; 
									retValue = Buttons[buttonCount].InitIndexes();
									if (retValue == GigaTouchGlobal.RetCodes.Ok) 
									{
										buttonCount++;
									}																
								}
							break;
							case "XmlStateMachine_PictureBox":
								pictureBoxCount++;
							break;
							case "XmlStateMachine_QRCodeBox":
								qrCodeBoxCount++;
							break;
							case "XmlStateMachine_Label":
								labelBoxCount++;
							break;
							case "XmlStateMachine_DateTime":
								dateTimeBoxCount++;
							break;
							case "XmlStateMachine_LabelChar":
								labelCharBoxCount++;
							break;
							case "XmlStateMachine_Slider":
								sliderCount++;
							break;
							case "XmlStateMachine_ProgressBar":
								progressBarBoxCount++;
							break;
							case "XmlStateMachine_InputBox":
								inputCount++;
							break;
							default:
							break;
							}
						}
					}					 
				}
			}
			catch (Exception ex)
			{
				retValue = GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}
		#endregion
	}
	public partial class XmlStateMachine_ParameterKeyboardType
	{
		#region ###########################    Constructors    ####################################################

		/// <summary>
		/// Same defaults as the selection keyboard's parameterless constructor.
		/// </summary>
		public XmlStateMachine_ParameterKeyboardType()
		{
			Init_StateMachine_ParameterKeyboardType(-1, "", default(int), true, true, default(List<XmlStateMachine_ScreenObject>));
		}

		public XmlStateMachine_ParameterKeyboardType(int pId, int pLayout, List<XmlStateMachine_ScreenObject> pContent)
		{
			Init_StateMachine_ParameterKeyboardType(pId, "", pLayout, true, true, pContent);
		}
		public XmlStateMachine_ParameterKeyboardType
		(int pId, string pDescription, int pLayout, bool pVisible, bool pEnabled, List<XmlStateMachine_ScreenObject> pContent)
		{
			Init_StateMachine_ParameterKeyboardType(pId, pDescription, pLayout, pVisible, pEnabled, pContent);
		}

		/// <summary>
		/// Same initialiser as the selection keyboard: a null pContent becomes an empty list.
		/// </summary>
		private void Init_StateMachine_ParameterKeyboardType
		(int pId, string pDescription, int pLayout, bool pVisible, bool pEnabled, List<XmlStateMachine_ScreenObject> pContent)
		{
			id = pId;
			description = pDescription;
			layout = pLayout;
			Visible = pVisible;
			Enabled = pEnabled;
			if (pContent != null)
			{
				content = pContent;
			}
			else
			{
				content = new List<XmlStateMachine_ScreenObject>();
			}
		}
		#endregion
		
		#region ###########################    Functions    #######################################################

		/// <summary>
		/// Unlike the selection keyboard, Content is assigned with no Buttons check, so a null
		/// source list stays null here. The list is shared with the source.
		/// </summary>
		public XmlStateMachine_ParameterKeyboardType(XmlStateMachine_ParameterKeyboardType pCopy)
		{
			if (pCopy != null)
			{
				id = pCopy.Id;
				description = pCopy.Description;
				layout = pCopy.Layout;
				Visible = pCopy.Visible;
				Enabled = pCopy.Enabled;
				content = pCopy.Content;
			}
			else
			{
				Init_StateMachine_ParameterKeyboardType(-1, "", default(int), true, true, default(List<XmlStateMachine_ScreenObject>));
			}
		}
		public override string ToString()
		{
			return this.ToString(0);
		}
		/// <summary>
		/// Same output as the selection keyboard: a header line, then the buttons one tab level
		/// deeper.
		/// </summary>
		public string ToString(int tabLevel)
		{
			StringBuilder strBuild = new StringBuilder();
			if (content != null)
			{
				strBuild.Append
				(GTGlobal.StringManager.AddTab(tabLevel) + "Id=" + id.ToString() + "/tDescription=" + description + " Layout=" + layout.ToString() + " Visible=" + visible + " Enabled=" + enabled);
				foreach (XmlStateMachine_Button tmp in content.OfType<XmlStateMachine_Button>())
				{
					strBuild.Append(tmp.ToString(tabLevel + 1));
				}				
			}
			return strBuild.ToString();
		}
		/// <summary>
		/// Mirrors the selection keyboard's SetEdited, including the test against
		/// PreviewableScreenObject.SelectionKeyboard that picks the direct-match branch.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				edited = true;
				if (buttons != null)
				{
					if (pObject != null)
					{
						for (int i = 0; i < buttons.Count; i++)
						{
							if (pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard)
							{
								if (buttons[i].Id == pObject.Id)
								{
									// buttons[i] is written back to its own slot in Content, which
									// InitIndexes stored on it.
									content[buttons[i].ParentContainerContentIndex] = buttons[i];
									break;
								}
							}
							else
							{
								if (buttons[i].Id == pObject.ContainerId)
								{
									retValue = buttons[i].SetEdited(pObject);
									content[buttons[i].ParentContainerContentIndex] = buttons[i];
									break;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				retValue = GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}


		/// <summary>
		/// Mirrors the selection keyboard's InitIndexes; it must run before SetEdited so that the
		/// stored content indexes are valid.
		/// </summary>
		public GigaTouchGlobal.RetCodes InitIndexes()
		{
			GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;			
			int animationBoxCount = 0;
			int buttonCount = 0;
			int pictureBoxCount = 0;
			int qrCodeBoxCount = 0;
			int labelBoxCount = 0;
			int dateTimeBoxCount = 0;
			int labelCharBoxCount = 0;
			int sliderCount = 0;
			int progressBarBoxCount = 0;
			int inputCount = 0;
			try
			{
				if (content != null)
				{
					for (int i = 0; i < content.Count; i++)
					{
						if (content[i].GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
						{
							content[i].ParentContainerContentIndex = i;
							switch (content[i].GetType().Name)
							{
								case "XmlStateMachine_AnimationBox":
								animationBoxCount++;
							break;
							case "XmlStateMachine_Button":
								{
									Buttons[buttonCount].ParentContainerContentIndex = i; 
									retValue = Buttons[buttonCount].InitIndexes();
									if (retValue == GigaTouchGlobal.RetCodes.Ok) 
									{
										buttonCount++;
									}																
								}
							break;
							case "XmlStateMachine_PictureBox":
								pictureBoxCount++;
							break;
							case "XmlStateMachine_QRCodeBox":
								qrCodeBoxCount++;
							break;
							case "XmlStateMachine_Label":
								labelBoxCount++;
							break;
							case "XmlStateMachine_DateTime":
								dateTimeBoxCount++;
							break;
							case "XmlStateMachine_LabelChar":
								labelCharBoxCount++;
							break;
							case "XmlStateMachine_Slider":
								sliderCount++;
							break;
							case "XmlStateMachine_ProgressBar":
								progressBarBoxCount++;
							break;
							case "XmlStateMachine_InputBox":
								inputCount++;
							break;
							default:
							break;
							}
						}
					}					 
				}
			}
			catch (Exception ex)
			{
				retValue = GigaTouchGlobal.WriteException(ex);
			}
			return retValue;
		}
		#endregion
	}
}
