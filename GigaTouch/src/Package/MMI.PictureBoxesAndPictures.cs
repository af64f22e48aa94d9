/*
 * Resolves pictures, QR code boxes, animation boxes and animations for the MMI. Box lookups find
 * screen items by id and, when several share an id, narrow them by switch name and case value.
 * Media lookups read fields from the Pictures and Animations definition stores. Picture lookups
 * try the language-specific definition first, unless the language id is -1, and fall back to the
 * base definition; overloads without a language argument use currentLanguageId. Object-level
 * helpers map a screen object and attribute name to a picture or animation id, with -1 meaning no
 * id, and then reuse the id-based methods.
 */
using System.Collections.Generic;
using System.Drawing;
using Gt=GigaTouch.GigaTouchGlobal;
using Xgt=GigaTouch.XmlConversion;
using Cf=System.Configuration;
using Infra=Infragistics.Win.UltraWinExplorerBar;
using Tools=Infragistics.Win.UltraWinToolbars;
using System.IO;

namespace GigaTouch.Package
{
	public partial class MMI
	{
		// PICTURES
		public Xgt.XmlStateMachine_PictureBox GetPictureBox (List<Xgt.XmlStateMachine_PictureBox> picCollection, StateMachineItemDefinition targetPictureBox)
		{
			List<Xgt.XmlStateMachine_PictureBox> MyPictureBoxes=null;
			Xgt.XmlStateMachine_PictureBox Result=null;

			// Collects every box with the target id. GetPictureBoxes returns null for a null
			// collection or an id of -1, so both cases end in a null result.
			MyPictureBoxes=GetPictureBoxes (picCollection, targetPictureBox.Id);
			if (MyPictureBoxes!=null && MyPictureBoxes.Count>0)
			{
				// A single id match is returned without checking its switch and case. With no
				// switch case on the target, the first match in list order wins: for example, two
				// boxes with id 5 and SwitchCase null return the first id-5 box.
				if (MyPictureBoxes.Count==1 || targetPictureBox.SwitchCase==null)
				{
					Result=MyPictureBoxes[0];
				}
				else
				{
					// Several boxes share the id, so the one whose ReadSwitch and ReadCase equal
					// the target's switch name and actual value is taken. List.Find returns null
					// when none matches.
					Result=MyPictureBoxes.Find (delegate (Xgt.XmlStateMachine_PictureBox tmp)
						{
							return (
								tmp.ReadSwitch==targetPictureBox.SwitchCase.Name
								&& tmp.ReadCase==targetPictureBox.SwitchCase.ActualValue);
						});
				}
			}

			return Result;
		}

		/// <summary>
		/// Searches the sub-screen switches whose ScreenSwitch equals the target's switch name and
		/// descends into their cases. The target's SwitchCase must be non-null whenever the list
		/// has entries, because its Name is read for each one. The loop does not stop at a match,
		/// so the result comes from the last switch with that name.
		/// </summary>
		public Xgt.XmlStateMachine_PictureBox GetPictureBox (List<Xgt.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetPictureBox)
		{
			Xgt.XmlStateMachine_PictureBox Result=null;

			if (switchCollection!=null)
			{
				for (int i=0; i<switchCollection.Count; i++)
				{
					if (switchCollection[i].ScreenSwitch==targetPictureBox.SwitchCase.Name)
					{
						Result=GetPictureBox (switchCollection[i].Cases, targetPictureBox);
					}
				}
			}

			return Result;
		}

		/// <summary>
		/// Checks each case whose ScreenCase equals the target's actual switch value and searches
		/// its picture boxes with the id and switch/case matching above. As with switches, the last
		/// matching case decides the result.
		/// </summary>
		public Xgt.XmlStateMachine_PictureBox GetPictureBox (List<Xgt.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetPictureBox)
		{
			Xgt.XmlStateMachine_PictureBox Result=null;

			if (caseCollection!=null)
			{
				for (int j=0; j<caseCollection.Count; j++)
				{
					if (caseCollection[j].ScreenCase==targetPictureBox.SwitchCase.ActualValue)
					{
						Result=GetPictureBox (caseCollection[j].PictureBoxes, targetPictureBox);
					}
				}
			}

			return Result;
		}

		public List<Xgt.XmlStateMachine_PictureBox> GetPictureBoxes (List<Xgt.XmlStateMachine_PictureBox> pictureBoxCollection, int targetPictureBoxId)
		{
			List<Xgt.XmlStateMachine_PictureBox> Result=null;

			// Returns null, not an empty list, when the collection is null or the id is -1.
			// Otherwise it returns a new list of all items with that id, which may be empty.
			if (pictureBoxCollection!=null && targetPictureBoxId!=-1)
			{
				Result=pictureBoxCollection.FindAll (delegate (Xgt.XmlStateMachine_PictureBox tmp) { return (tmp.Id==targetPictureBoxId); });
			}

			return Result;
		}

		/// <summary>
		/// The definition lookups below pass straight to the Pictures store and add no fallback of
		/// their own; the thumb, name, path, full-name and location methods layer the language
		/// fallback on top.
		/// </summary>
		public Xgt.XmlCommon_Picture GetPictureDefinition (int pId)
		{
				return Pictures.GetItem (pId);
		}

		public int GetPictureDefinitionIndex (int pId)
		{
			return Pictures.GetIndex (pId);
		}

		public Xgt.XmlCommon_LanguagePicture GetLanguagePictureDefinition (int pId, int pLanguageId)
		{
			return Pictures.GetLanguageItem (pId, pLanguageId);
		}

		public Xgt.XmlCommon_Picture GetPictureDefinition (string pFullName)
		{
			return Pictures.GetItem (pFullName);
		}

		public Xgt.XmlCommon_LanguagePicture GetLanguagePictureDefinition (string pFullName)
		{
			return Pictures.GetLanguageItem (pFullName);
		}

		public List<Xgt.XmlCommon_Picture> GetPictureDefinitions (string pFullName)
		{
			return Pictures.GetItems (pFullName);
		}

		/// <summary>
		/// Uses currentLanguageId. The other single-argument picture overloads below do the same.
		/// </summary>
		public Image GetPictureThumb (int pId)
		{
			return GetPictureThumb (pId, currentLanguageId);
		}

		/// <summary>
		/// Looks up the language-specific thumbnail first, skipping this step when pLanguageId is
		/// -1. It falls back to the base definition's thumbnail when that gives null, either
		/// because no language definition exists or because its Thumb is null.
		/// </summary>
		public Image GetPictureThumb (int pId, int pLanguageId)
		{
			Image MyImage=null;
			if (pLanguageId!=-1)
			{
				Xgt.XmlCommon_LanguagePicture MyDefinition=GetLanguagePictureDefinition (pId, pLanguageId);
				if (MyDefinition!=null)
				{
					MyImage=MyDefinition.Thumb;
				}
			}

			if (MyImage==null)
			{
				Xgt.XmlCommon_Picture MyDefinition=GetPictureDefinition (pId);
				if (MyDefinition!=null)
				{
					MyImage=MyDefinition.Thumb;
				}
			}

			return MyImage;
		}

		/// <summary>
		/// Uses the same language-first, base-second order as the id overload, but is keyed by full
		/// name. There is no language id check because the language lookup takes only the name.
		/// </summary>
		public Image GetPictureThumb (string pFullName)
		{
			Image MyImage=null;
			Xgt.XmlCommon_LanguagePicture MyDefinition=GetLanguagePictureDefinition (pFullName);
			if (MyDefinition!=null)
			{
				MyImage=MyDefinition.Thumb;
			}

			if (MyImage==null)
			{
				Xgt.XmlCommon_Picture MyDefinition1=GetPictureDefinition (pFullName);
				if (MyDefinition1!=null)
				{
					MyImage=MyDefinition1.Thumb;
				}
			}

			return MyImage;
		}

		public string GetPictureName (int pId)
		{
			return GetPictureName (pId, currentLanguageId);
		}

		public string GetPictureName (int pId, int pLanguageId)
		{
			string MyName=null;
			if (pLanguageId!=-1)
			{
				Xgt.XmlCommon_LanguagePicture MyDefinition=GetLanguagePictureDefinition (pId, pLanguageId);
				if (MyDefinition!=null)
				{
					MyName=MyDefinition.Name_ext;
				}
			}

			// Null is the fallback trigger here, so a language definition with an empty Name_ext
			// keeps the empty string and the base name is not consulted.
			if (MyName==null)
			{
				Xgt.XmlCommon_Picture MyDefinition1=GetPictureDefinition (pId);
				if (MyDefinition1!=null)
				{
					MyName=MyDefinition1.Name_ext;
				}
			}

			return MyName;
		}

		public string GetPicturePath (int pId)
		{
			return GetPicturePath (pId, currentLanguageId);
		}

		public string GetPicturePath (int pId, int pLanguageId)
		{
			// Starts as the empty string rather than null because the empty string is what
			// triggers the fallback below.
			string MyPath="";
			if (pLanguageId!=-1)
			{
				Xgt.XmlCommon_LanguagePicture MyDefinition=GetLanguagePictureDefinition (pId, pLanguageId);
				if (MyDefinition!=null)
				{
					MyPath=MyDefinition.Path_Win;
				}
			}

			// Only an empty path triggers the base lookup, so a language definition whose Path_Win
			// is null yields null unchanged. With neither definition found, the result stays
			// empty.
			if (MyPath=="")
			{
				Xgt.XmlCommon_Picture MyDefinition1=GetPictureDefinition (pId);
				if (MyDefinition1!=null)
				{
					MyPath=MyDefinition1.Path_Win;
				}
			}

			return MyPath;
		}

		public string GetPictureFullName (int pId)
		{
			return GetPictureFullName (pId, currentLanguageId);
		}

		public string GetPictureFullName (int pId, int pLanguageId)
		{
			string MyFullName="";
			if (pLanguageId!=-1)
			{
				Xgt.XmlCommon_LanguagePicture MyDefinition=GetLanguagePictureDefinition (pId, pLanguageId);
				if (MyDefinition!=null)
				{
					MyFullName=MyDefinition.FullFileName;
				}
			}

			// Uses the same empty-string sentinel as GetPicturePath. For example, an empty
			// language FullFileName falls through to the base FullFileName, and with no
			// definitions at all the result is an empty string.
			if (MyFullName=="")
			{
				Xgt.XmlCommon_Picture MyDefinition1=GetPictureDefinition (pId);
				if (MyDefinition1!=null)
				{
					MyFullName=MyDefinition1.FullFileName;
				}
			}

			return MyFullName;
		}

		public Gt.MediaLocation GetPictureLocation (int pId)
		{
			return GetPictureLocation (pId, currentLanguageId);
		}

		public Gt.MediaLocation GetPictureLocation (int pId, int pLanguageId)
		{
			// Repository is the result when neither definition exists.
			Gt.MediaLocation MyLocation=Gt.MediaLocation.Repository;
			// A MediaLocation value cannot signal "not set", so a flag records whether the
			// language definition was found. A found definition's FileLocation wins whatever its
			// value.
			bool MyLanguageFound=false;

			if (pLanguageId!=-1)
			{
				Xgt.XmlCommon_LanguagePicture MyDefinition=GetLanguagePictureDefinition (pId, pLanguageId);
				if (MyDefinition!=null)
				{
					MyLocation=MyDefinition.FileLocation;
					MyLanguageFound=true;
				}
			}

			if (!MyLanguageFound)
			{
				Xgt.XmlCommon_Picture MyDefinition1=GetPictureDefinition (pId);
				if (MyDefinition1!=null)
				{
					MyLocation=MyDefinition1.FileLocation;
				}
			}

			return MyLocation;
		}

		public Gt.MediaLocation GetPictureLocation (StateMachineObjectDefinition targetPictureBox)
		{
			return GetPictureLocation (targetPictureBox, currentLanguageId);
		}

		/// <summary>
		/// Resolves the picture box for the object, then the location of its PictureId in the given
		/// language. The result is Repository if the box is missing.
		/// </summary>
		public Gt.MediaLocation GetPictureLocation (StateMachineObjectDefinition targetPictureBox, int pLanguageId)
		{
			Gt.MediaLocation MyLocation=Gt.MediaLocation.Repository;
			Xgt.XmlStateMachine_PictureBox MyPictureBox=GetPictureBox (targetPictureBox);
			if (MyPictureBox!=null)
				MyLocation=GetPictureLocation (MyPictureBox.PictureId, pLanguageId);
			return MyLocation;
		}

		/// <summary>
		/// Maps an object and attribute name to a picture id. It returns -1 for a null object, a
		/// missing item, an unhandled object type, or an attribute name the type does not
		/// recognise.
		/// </summary>
		public int GetPictureId (StateMachineObjectDefinition pObject, string pAttribute)
		{
			int MyPicId=-1;
			if (pObject!=null)
			{
				switch (pObject.Type)
				{
					// Unknown is treated like the screen background, so an untyped object resolves
					// to its screen's BackgroundId. pAttribute is ignored for these types and for
					// picture boxes.
					case Gt.PreviewableScreenObject.Unknown:
					case Gt.PreviewableScreenObject.ScreenBackground:
					{
						Xgt.XmlStateMachine_Screen MyScreen=GetScreen (pObject.ScreenId);
						if (MyScreen!=null)
							MyPicId=MyScreen.BackgroundId;
					}
					break;

					case Gt.PreviewableScreenObject.PictureBox:
					{
						Xgt.XmlStateMachine_PictureBox MyPictureBox=GetPictureBox (pObject);
						if (MyPictureBox!=null)
							MyPicId=MyPictureBox.PictureId;
					}
					break;
					
					case Gt.PreviewableScreenObject.Button:
					{
						Xgt.XmlStateMachine_Button MyButton=GetButton (pObject);
						if (MyButton!=null)
						{
							// Each attribute accepts both the short and the Id-suffixed name; for
							// example, "PressedPicture" and "PressedPictureId" both give
							// PressedPictureId.
							switch (pAttribute)
							{
								case "Picture":
								case "PictureId":
									MyPicId=MyButton.PictureId;
									break;
								case "PressedPicture":
								case "PressedPictureId":
									MyPicId=MyButton.PressedPictureId;
									break;
							}
						}
					}
					break;

					case Gt.PreviewableScreenObject.ProgressBar:
					{
						Xgt.XmlStateMachine_ProgressBar MyProgressBar=GetProgressBar (pObject);
						if (MyProgressBar!=null)
						{
							switch (pAttribute)
							{
								case "FrontPicture":
								case "FrontPictureId":
									MyPicId=MyProgressBar.FrontPictureId;
									break;
								case "BackPicture":
								case "BackPictureId":
									MyPicId=MyProgressBar.BackPictureId;
									break;
							}
						}
					}
					break;

					// Sliders use "Image" rather than "Picture" in their attribute names, so
					// "FrontPicture" matches nothing here and leaves -1.
					case Gt.PreviewableScreenObject.Slider:
					{
						Xgt.XmlStateMachine_Slider MySlider=GetSlider (pObject);
						if (MySlider!=null)
						{
							switch (pAttribute)
							{
								case "FrontImage":
								case "FrontImageId":
									MyPicId=MySlider.FrontImageId;
									break;
								case "BackImage":
								case "BackImageId":
									MyPicId=MySlider.BackImageId;
									break;
								case "CursorImage":
								case "CursorImageId":
									MyPicId=MySlider.CursorImageId;
									break;
							}
						}
					}
					break;
				}
			}

			return MyPicId;
		}

		/// <summary>
		/// Returns the XPath string tied to the picture id rather than the id itself, or an empty
		/// string when the object, item or attribute does not resolve. Only picture boxes and
		/// buttons are handled, and picture boxes ignore pAttribute.
		/// </summary>
		public string GetGTPictureId (StateMachineObjectDefinition pObject, string pAttribute)
		{
			string MyXpath="";
			if (pObject!=null)
			{
				switch (pObject.Type)
				{
					case Gt.PreviewableScreenObject.PictureBox:
					{
						Xgt.XmlStateMachine_PictureBox MyPictureBox=GetPictureBox (pObject);
						if (MyPictureBox!=null)
						{
							MyXpath=MyPictureBox.PictureId_XPath;
						}
					}
					break;
					
					case Gt.PreviewableScreenObject.Button:
					{
						Xgt.XmlStateMachine_Button MyButton=GetButton (pObject);
						if (MyButton!=null)
						{
							switch (pAttribute)
							{
								// Button attributes here need the GT prefix, so "PictureId" alone
								// matches nothing and leaves the empty string.
								case "GTPictureId":
									MyXpath=MyButton.PictureId_XPath;
									break;
								case "GTPressedPictureId":
									MyXpath=MyButton.PressedPictureId_XPath;
									break;
							}
						}
					}
					break;
				}
			}

			return MyXpath;
		}

		/// <summary>
		/// Resolves through GetPictureId and then the single-argument id overload, so the current
		/// language id is always used. An id of -1 returns Repository without any definition
		/// lookup.
		/// </summary>
		public Gt.MediaLocation GetPictureLocation (StateMachineObjectDefinition pObject, string pAttribute)
		{
			Gt.MediaLocation MyLocation=Gt.MediaLocation.Repository;
			int MyId=GetPictureId (pObject, pAttribute);

			if (MyId!=-1)
				MyLocation=this.GetPictureLocation (MyId);

			return MyLocation;
		}

		/// <summary>
		/// Uses the same two-step resolution as the attribute-based GetPictureLocation, with the
		/// current language, and returns an empty string for an id of -1.
		/// </summary>
		public string GetPictureFullName (StateMachineObjectDefinition pObject, string pAttribute)
		{
			string MyFileName="";
			int MyId=GetPictureId (pObject, pAttribute);

			if (MyId!=-1)
				MyFileName=this.GetPictureFullName (MyId);

			return MyFileName;
		}

		public bool GetPictureReadOnly (int pId)
		{
			return GetPictureReadOnly (pId, currentLanguageId);
		}

		public bool GetPictureReadOnly (int pId, int pLanguageId)
		{
			bool MyReadOnly=false;
			bool MyLanguageFound=false;
			Xgt.XmlCommon_Picture MyDefinition=null;

			// When the user config does not ignore super permissions, Program.SuperDalteno is set
			// and this package's IsDalteno is true, the picture is never read-only. The
			// definitions are not consulted.
			if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
				MyReadOnly=false;
			else
			{
				if (pLanguageId!=-1)
				{
					Xgt.XmlCommon_LanguagePicture MyDefinition1=GetLanguagePictureDefinition (pId, pLanguageId);
					if (MyDefinition1!=null)
					{
						MyReadOnly=MyDefinition1.ReadOnly;
						MyLanguageFound=true;
					}
				}

				// Reached when the language id is -1 or no language definition exists. A found
				// language definition's ReadOnly is final even if the base one differs. Example:
				// picture 7 in language 2 with neither definition present returns true.
				if (!MyLanguageFound)
				{
					MyDefinition=GetPictureDefinition (pId);
					if (MyDefinition!=null)
					{
						MyReadOnly=MyDefinition.ReadOnly;
					}
					else
						MyReadOnly=true; // Picture read-only in GT by default
				}
			}

			return MyReadOnly;
		}

		public string GetPictureName (StateMachineObjectDefinition targetPictureBox)
		{
			return GetPictureName (targetPictureBox, currentLanguageId);
		}

		/// <summary>
		/// Returns an empty string when the picture box is missing. Otherwise it returns
		/// GetPictureName's result, which can be null when neither definition exists.
		/// </summary>
		public string GetPictureName (StateMachineObjectDefinition targetPictureBox, int pLanguageId)
		{
			string MyFilename="";
			Xgt.XmlStateMachine_PictureBox MyPictureBox=GetPictureBox (targetPictureBox);
			if (MyPictureBox!=null)
				MyFilename=GetPictureName (MyPictureBox.PictureId, pLanguageId);
			return MyFilename;
		}

		public string GetPictureFullName (StateMachineObjectDefinition targetPictureBox)
		{
			return GetPictureFullName (targetPictureBox, currentLanguageId);
		}

		/// <summary>
		/// Returns an empty string when the picture box cannot be resolved; otherwise it returns
		/// the language-first full name of the box's PictureId.
		/// </summary>
		public string GetPictureFullName (StateMachineObjectDefinition targetPictureBox, int pLanguageId)
		{
			string MyFullName="";
			Xgt.XmlStateMachine_PictureBox MyPictureBox=GetPictureBox (targetPictureBox);
			if (MyPictureBox!=null)
				MyFullName=GetPictureFullName (MyPictureBox.PictureId, pLanguageId);
			return MyFullName;
		}

		/// <summary>
		/// Returns the Id of each definition sharing this full name, in the order the store lists
		/// them. The result is null when the store returns null, and an empty list when the store's
		/// list is empty.
		/// </summary>
		public List<int> GetAffectedPictureIds (string pFullName)
		{
			List<int> MyResult=null;
			List<Xgt.XmlCommon_Picture> MyDefinitions=null;

			MyDefinitions=GetPictureDefinitions (pFullName);
			if (MyDefinitions!=null)
			{
				MyResult=new List<int> (MyDefinitions.Count);
				for (int i=0; i<MyDefinitions.Count; i++)
				{
					MyResult.Add (MyDefinitions[i].Id);
				}
			}

			return MyResult;
		}

		public bool IsPictureBoxImageReadOnly (StateMachineObjectDefinition targetPictureBox)
		{
			return IsPictureBoxImageReadOnly (targetPictureBox, currentLanguageId);
		}

		public bool IsPictureBoxImageReadOnly (StateMachineObjectDefinition targetPictureBox, int pLanguageId)
		{
			bool MyReadOnly=false;
			// Repeats the super-permission override of GetPictureReadOnly, so in that case the
			// picture box is not resolved at all.
			if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && IsDalteno)
				MyReadOnly=false;
			else
			{
				// Unlike GetPictureReadOnly, which defaults to read-only for an unknown picture, a
				// picture box that cannot be found here leaves the result false.
				Xgt.XmlStateMachine_PictureBox MyPictureBox=GetPictureBox (targetPictureBox);
				if (MyPictureBox!=null)
				{
					MyReadOnly=GetPictureReadOnly (MyPictureBox.PictureId, pLanguageId);
				}
			}

			return MyReadOnly;
		}
		
		/// <summary>
		/// Builds a screen object for the playlist's screen and picture box and resolves it. The
		/// result is null when no package is current or when either id is -1.
		/// </summary>
		public Xgt.XmlStateMachine_PictureBox GetPlaylistPictureBox (Editors.editorPlaylists.PlaylistType pType)
		{
			Xgt.XmlStateMachine_PictureBox MyPictureBox=null;

			StateMachineObjectDefinition MyTarget=null;
			int MyScreenId=-1;
			int MyPictureBoxId=-1;

			if (GigaTouchGlobal.CurrentPackage!=null)
			{
				MyScreenId=GetPlaylistScreenId (pType);
				MyPictureBoxId=GetPlaylistPictureBoxId (pType);
				if (MyScreenId!=-1 && MyPictureBoxId!=-1)
				{
					MyTarget=new StateMachineObjectDefinition (MyScreenId, new StateMachineItemDefinition (MyPictureBoxId, Gt.PreviewableScreenObject.PictureBox));
				}
				if (MyTarget!=null)
				{
					// The lookup runs on the current package's MMI, not on this instance, while
					// the two ids above come from this instance's methods.
					MyPictureBox=GigaTouchGlobal.CurrentPackage.MMI.GetPictureBox (MyTarget);
				}
			}

			return MyPictureBox;
		}
		
		// QR CODE BOXES
		public Xgt.XmlStateMachine_QRCodeBox GetQRCodeBox (StateMachineObjectDefinition targetQRCodeBox)
		{
			Xgt.XmlStateMachine_QRCodeBox MyQRCodeBox=null;

			// The box lives inside a container when a container id and type are both set, or when
			// a keyboard layout and type are both set. Otherwise it is looked up directly on the
			// screen.
			if (!(targetQRCodeBox.ContainerId==-1 || targetQRCodeBox.ContainerType==Gt.PreviewableScreenObject.Unknown)
				|| !(targetQRCodeBox.KeyboardLayout==-1 || targetQRCodeBox.KeyboardType==Gt.KeyboardType.None))
			{
				Xgt.XmlStateMachine_Button MyButton=null;
				// Only button and selection-button containers are handled. Any other container
				// type, including Unknown reached through the keyboard test alone, leaves MyButton
				// null and the result null.
				switch (targetQRCodeBox.ContainerType)
				{
					case Gt.PreviewableScreenObject.Button: MyButton=GetButton (new StateMachineObjectDefinition (targetQRCodeBox.ScreenId, targetQRCodeBox.Container, targetQRCodeBox.Keyboard, targetQRCodeBox.ExternalSwitchId, targetQRCodeBox.ExternalCaseId)); break;
					case Gt.PreviewableScreenObject.SelectionButton: MyButton=GetSelectionButton (targetQRCodeBox.Container, targetQRCodeBox.KeyboardLayout); break;
				}

				// Inside a button, the search covers only that button's QRCodeBoxes, using the
				// same id and switch/case matching as screen lists.
				if (MyButton!=null)
					MyQRCodeBox=GetQRCodeBox (MyButton.QRCodeBoxes, targetQRCodeBox.Item);
			}
			else
				MyQRCodeBox=GetQRCodeBox (targetQRCodeBox.ScreenId, targetQRCodeBox.Item);

			return MyQRCodeBox;
		}
		
		/// <summary>
		/// Returns null when the screen does not exist. Otherwise it returns every QR code box on
		/// the screen's own list with that id, which may be an empty list; sub-screen switches are
		/// not searched.
		/// </summary>
		public List<Xgt.XmlStateMachine_QRCodeBox> GetQRCodeBoxes (int targetScreenId, int targetQRCodeBoxId)
		{
			List<Xgt.XmlStateMachine_QRCodeBox> MyQRCodeBoxes=null;
			Xgt.XmlStateMachine_Screen MyScreen=null;

			MyScreen=GetScreen (targetScreenId);
			if (MyScreen!=null)
				MyQRCodeBoxes=GetQRCodeBoxes (MyScreen.QRCodeBoxes, targetQRCodeBoxId);

			return MyQRCodeBoxes;
		}
		
		public Xgt.XmlStateMachine_QRCodeBox GetQRCodeBox (int targetScreenId, StateMachineItemDefinition targetQRCodeBox)
		{
			Xgt.XmlStateMachine_QRCodeBox MyQRCodeBox=null;
			Xgt.XmlStateMachine_Screen MyScreen=null;

			MyScreen=GetScreen (targetScreenId);
			if (MyScreen!=null)
			{
				MyQRCodeBox=GetQRCodeBox (MyScreen.QRCodeBoxes, targetQRCodeBox);
				// Boxes on the screen's own list take precedence. Sub-screen switches are searched
				// only when nothing matched there and the target has a switch case, which also
				// keeps the switch search from reading a null SwitchCase.
				if (targetQRCodeBox.SwitchCase!=null && MyQRCodeBox==null)
				{
					MyQRCodeBox=GetQRCodeBox (MyScreen.SubScreenSwitches, targetQRCodeBox);
				}
			}

			return MyQRCodeBox;
		}
		
		public Xgt.XmlStateMachine_QRCodeBox GetQRCodeBox (List<Xgt.XmlStateMachine_QRCodeBox> qrcCollection, StateMachineItemDefinition targetQRCodeBox)
		{
			List<Xgt.XmlStateMachine_QRCodeBox> MyQRCodeBoxes=null;
			Xgt.XmlStateMachine_QRCodeBox MyQRCodeBox=null;

			MyQRCodeBoxes=GetQRCodeBoxes (qrcCollection, targetQRCodeBox.Id);
			if (MyQRCodeBoxes!=null && MyQRCodeBoxes.Count>0)
			{
				// Uses the same selection rule as picture boxes: one match or no target switch
				// case takes the first match; otherwise it takes the box whose ReadSwitch and
				// ReadCase match, or null.
				if (MyQRCodeBoxes.Count==1 || targetQRCodeBox.SwitchCase==null)
				{
					MyQRCodeBox=MyQRCodeBoxes[0];
				}
				else
				{
					MyQRCodeBox=MyQRCodeBoxes.Find (delegate (Xgt.XmlStateMachine_QRCodeBox tmp)
						{
							return (
								tmp.ReadSwitch==targetQRCodeBox.SwitchCase.Name
								&& tmp.ReadCase==targetQRCodeBox.SwitchCase.ActualValue);
						});
				}
			}

			return MyQRCodeBox;
		}

		/// <summary>
		/// Descends into every switch named like the target's switch, and the last such switch's
		/// result is returned.
		/// </summary>
		public Xgt.XmlStateMachine_QRCodeBox GetQRCodeBox (List<Xgt.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetQRCodeBox)
		{
			Xgt.XmlStateMachine_QRCodeBox MyQRCodeBox=null;

			if (switchCollection!=null)
			{
				for (int i=0; i<switchCollection.Count; i++)
				{
					if (switchCollection[i].ScreenSwitch==targetQRCodeBox.SwitchCase.Name)
					{
						MyQRCodeBox=GetQRCodeBox (switchCollection[i].Cases, targetQRCodeBox);
					}
				}
			}

			return MyQRCodeBox;
		}

		/// <summary>
		/// Searches the QR code boxes of each case whose ScreenCase equals the target's actual
		/// value; the last matching case decides the result.
		/// </summary>
		public Xgt.XmlStateMachine_QRCodeBox GetQRCodeBox (List<Xgt.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetQRCodeBox)
		{
			Xgt.XmlStateMachine_QRCodeBox MyQRCodeBox=null;

			if (caseCollection!=null)
			{
				for (int j=0; j<caseCollection.Count; j++)
				{
					if (caseCollection[j].ScreenCase==targetQRCodeBox.SwitchCase.ActualValue)
					{
						MyQRCodeBox=GetQRCodeBox (caseCollection[j].QRCodeBoxes, targetQRCodeBox);
					}
				}
			}

			return MyQRCodeBox;
		}

		public List<Xgt.XmlStateMachine_QRCodeBox> GetQRCodeBoxes (List<Xgt.XmlStateMachine_QRCodeBox> qrCodeBoxCollection, int targetQRCodeBoxId)
		{
			List<Xgt.XmlStateMachine_QRCodeBox> MyQRCodeBoxes=null;

			// Returns null for a null collection or an id of -1; otherwise it returns all boxes
			// with that id.
			if (qrCodeBoxCollection!=null && targetQRCodeBoxId!=-1)
			{
				MyQRCodeBoxes=qrCodeBoxCollection.FindAll (delegate (Xgt.XmlStateMachine_QRCodeBox tmp) { return (tmp.Id==targetQRCodeBoxId); });
			}

			return MyQRCodeBoxes;
		}

		// ANIMATION BOXES
		public Xgt.XmlStateMachine_AnimationBox GetAnimationBox (StateMachineObjectDefinition targetAnimationBox)
		{
			// Animation boxes have no container or keyboard handling, so the lookup always goes to
			// the screen and its sub-screen switches.
			return GetAnimationBox (targetAnimationBox.ScreenId, targetAnimationBox.Item);
		}

		public List<Xgt.XmlStateMachine_AnimationBox> GetAnimationBoxes (int targetScreenId, int targetAnimationBoxId)
		{
			List<Xgt.XmlStateMachine_AnimationBox> MyAnimationBoxes=null;
			Xgt.XmlStateMachine_Screen MyScreen=null;

			MyScreen=GetScreen (targetScreenId);
			if (MyScreen!=null)
				MyAnimationBoxes=GetAnimationBoxes (MyScreen.AnimationBoxes, targetAnimationBoxId);

			return MyAnimationBoxes;
		}

		public Xgt.XmlStateMachine_AnimationBox GetAnimationBox (int targetScreenId, StateMachineItemDefinition targetAnimationBox)
		{
			Xgt.XmlStateMachine_AnimationBox MyAnimationBox=null;
			Xgt.XmlStateMachine_Screen MyScreen=null;

			MyScreen=GetScreen (targetScreenId);
			if (MyScreen!=null)
			{
				MyAnimationBox=GetAnimationBox (MyScreen.AnimationBoxes, targetAnimationBox);
				// As with QR codes, sub-screen switches are searched only when the screen's own
				// list has no match and the target carries a switch case.
				if (targetAnimationBox.SwitchCase!=null && MyAnimationBox==null)
				{
					MyAnimationBox=GetAnimationBox (MyScreen.SubScreenSwitches, targetAnimationBox);
				}
			}

			return MyAnimationBox;
		}

		public Xgt.XmlStateMachine_AnimationBox GetAnimationBox (List<Xgt.XmlStateMachine_AnimationBox> aniCollection, StateMachineItemDefinition targetAnimationBox)
		{
			List<Xgt.XmlStateMachine_AnimationBox> MyAnimationBoxes=null;
			Xgt.XmlStateMachine_AnimationBox MyAnimationBox=null;

			MyAnimationBoxes=GetAnimationBoxes (aniCollection, targetAnimationBox.Id);
			if (MyAnimationBoxes!=null && MyAnimationBoxes.Count>0)
			{
				// One match or no switch case picks the first match. Otherwise ReadSwitch and
				// ReadCase must equal the target's switch name and actual value, or the result is
				// null.
				if (MyAnimationBoxes.Count==1 || targetAnimationBox.SwitchCase==null)
				{
					MyAnimationBox=MyAnimationBoxes[0];
				}
				else
				{
					MyAnimationBox=MyAnimationBoxes.Find (delegate (Xgt.XmlStateMachine_AnimationBox tmp)
						{
							return (
								tmp.ReadSwitch==targetAnimationBox.SwitchCase.Name
								&& tmp.ReadCase==targetAnimationBox.SwitchCase.ActualValue);
						});
				}
			}

			return MyAnimationBox;
		}

		/// <summary>
		/// Reads the target's SwitchCase for each entry, so it relies on the caller's non-null
		/// check. The last switch whose name matches decides the result.
		/// </summary>
		public Xgt.XmlStateMachine_AnimationBox GetAnimationBox (List<Xgt.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetAnimationBox)
		{
			Xgt.XmlStateMachine_AnimationBox MyAnimationBox=null;

			if (switchCollection!=null)
			{
				for (int i=0; i<switchCollection.Count; i++)
				{
					if (switchCollection[i].ScreenSwitch==targetAnimationBox.SwitchCase.Name)
					{
						MyAnimationBox=GetAnimationBox (switchCollection[i].Cases, targetAnimationBox);
					}
				}
			}

			return MyAnimationBox;
		}

		public Xgt.XmlStateMachine_AnimationBox GetAnimationBox (List<Xgt.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetAnimationBox)
		{
			Xgt.XmlStateMachine_AnimationBox MyAnimationBox=null;

			if (caseCollection!=null)
			{
				for (int j=0; j<caseCollection.Count; j++)
				{
					// Only cases whose ScreenCase equals the target's actual value are searched,
					// and a later matching case overwrites an earlier result.
					if (caseCollection[j].ScreenCase==targetAnimationBox.SwitchCase.ActualValue)
					{
						MyAnimationBox=GetAnimationBox (caseCollection[j].AnimationBoxes, targetAnimationBox);
					}
				}
			}

			return MyAnimationBox;
		}

		public List<Xgt.XmlStateMachine_AnimationBox> GetAnimationBoxes (List<Xgt.XmlStateMachine_AnimationBox> animationBoxCollection, int targetAnimationBoxId)
		{
			List<Xgt.XmlStateMachine_AnimationBox> MyAnimationBoxes=null;

			// Returns null for a null collection or an id of -1; otherwise it returns a possibly
			// empty list of all boxes with that id.
			if (animationBoxCollection!=null && targetAnimationBoxId!=-1)
			{
				MyAnimationBoxes=animationBoxCollection.FindAll (delegate (Xgt.XmlStateMachine_AnimationBox tmp) { return (tmp.Id==targetAnimationBoxId); });
			}

			return MyAnimationBoxes;
		}

		// ANIMATIONS
		public Xgt.XmlCommon_Animation GetAnimationDefinition (int pId)
		{
			return Animations.GetItem (pId);
		}

		public Xgt.XmlCommon_Animation GetAnimationDefinition (string pFullName)
		{
			return Animations.GetItem (pFullName);
		}

		public List<Xgt.XmlCommon_Animation> GetAnimationDefinitions (string pFullName)
		{
			return Animations.GetItems (pFullName);
		}

		/// <summary>
		/// Animations have no language variants, so each accessor here reads the base definition
		/// only.
		/// </summary>
		public Image GetAnimationThumb (int pId)
		{
			Image MyImage=null;
			Xgt.XmlCommon_Animation MyDefinition=GetAnimationDefinition (pId);
			if (MyDefinition!=null)
			{
				MyImage=MyDefinition.Thumb;
			}

			return MyImage;
		}

		public Image GetAnimationThumb (string pFullName)
		{
			Image MyImage=null;
			Xgt.XmlCommon_Animation MyDefinition=GetAnimationDefinition (pFullName);
			if (MyDefinition!=null)
			{
				MyImage=MyDefinition.Thumb;
			}

			return MyImage;
		}

		public string GetAnimationName (int pId)
		{
			// Name and path default to null, while the full name below defaults to an empty
			// string, so a missing animation gives different empty values depending on the
			// accessor.
			string Filename=null;
			Xgt.XmlCommon_Animation MyDefinition=GetAnimationDefinition (pId);
			if (MyDefinition!=null)
			{
				Filename=MyDefinition.Name_ext;
			}

			return Filename;
		}

		public string GetAnimationPath (int pId)
		{
			string Path=null;
			Xgt.XmlCommon_Animation MyDefinition=GetAnimationDefinition (pId);
			if (MyDefinition!=null)
			{
				Path=MyDefinition.Path_Win;
			}

			return Path;
		}

		public string GetAnimationFullName (int pId)
		{
			string FullName="";
			Xgt.XmlCommon_Animation MyDefinition=GetAnimationDefinition (pId);
			if (MyDefinition!=null)
			{
				FullName=MyDefinition.FullFileName;
			}

			return FullName;
		}

		public Gt.MediaLocation GetAnimationLocation (int pId)
		{
			Gt.MediaLocation MyLocation=Gt.MediaLocation.Repository;
			Xgt.XmlCommon_Animation MyDefinition=GetAnimationDefinition (pId);
			if (MyDefinition!=null)
			{
				MyLocation=MyDefinition.FileLocation;
			}

			return MyLocation;
		}

		public Gt.MediaLocation GetAnimationLocation (StateMachineObjectDefinition targetAnimationBox)
		{
			Gt.MediaLocation MyLocation=Gt.MediaLocation.Repository;
			// Resolves the animation box first; Repository is returned when either the box or its
			// animation definition is missing.
			Xgt.XmlStateMachine_AnimationBox MyAnimationBox=GetAnimationBox (targetAnimationBox);
			if (MyAnimationBox!=null)
				MyLocation=GetAnimationLocation (MyAnimationBox.AnimationId);
			return MyLocation;
		}

		/// <summary>
		/// Only animation boxes yield an id. pAttribute is not read, and any other object type or a
		/// missing box gives -1.
		/// </summary>
		public int GetAnimationId (StateMachineObjectDefinition pObject, string pAttribute)
		{
			int MyId=-1;
			if (pObject!=null)
			{
				switch (pObject.Type)
				{
					case Gt.PreviewableScreenObject.AnimationBox:
					{
						Xgt.XmlStateMachine_AnimationBox MyAnimationBox=GetAnimationBox (pObject);
						if (MyAnimationBox!=null)
							MyId=MyAnimationBox.AnimationId;
					}
					break;
				}
			}

			return MyId;
		}

		public Gt.MediaLocation GetAnimationLocation (StateMachineObjectDefinition pObject, string pAttribute)
		{
			Gt.MediaLocation MyLocation=Gt.MediaLocation.Repository;
			int MyId=GetAnimationId (pObject, pAttribute);

			// An id of -1 from GetAnimationId short-circuits to Repository without a definition
			// lookup.
			if (MyId!=-1)
				MyLocation=this.GetAnimationLocation (MyId);

			return MyLocation;
		}

		public string GetAnimationFullName (StateMachineObjectDefinition pObject, string pAttribute)
		{
			string MyFileName="";
			int MyId=GetAnimationId (pObject, pAttribute);

			// An id of -1 leaves the empty string; otherwise the result is the animation
			// definition's FullFileName, or an empty string if the definition is missing.
			if (MyId!=-1)
				MyFileName=this.GetAnimationFullName (MyId);

			return MyFileName;
		}
	}
}
