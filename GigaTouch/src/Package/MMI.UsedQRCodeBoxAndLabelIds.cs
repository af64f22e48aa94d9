/*
 * Collects every place a state machine uses a QR code box, label, DateTime or LabelChar id, then
 * narrows each gathered list to the ids that repeat on a screen. The index overloads choose a
 * state machine and pass it to an overload that walks every screen. The case overloads append to a
 * caller's list for one subscreen case and tag each entry with the switch and case ids. Buttons
 * inside selection keyboards, parameter keyboards and containers are found through the type with
 * the matching Layout in the checked state machine's body. Every method returns a RetCodes value
 * and sends any exception through GigaTouchGlobal.WriteException instead of throwing.
 */
using GigaTouch.XmlConversion;
using System;
using System.Collections.Generic;

namespace GigaTouch.Package
{
	public partial class MMI
	{
		/// <summary>
		/// Appends one entry for each QR code box reachable from the case, in this order: the
		/// case's own boxes, then boxes on the case's buttons, then boxes on buttons of the
		/// selection keyboard, parameter keyboard and container types the case uses. The list is
		/// never cleared, so calling this for several cases adds them all to the same list. Each
		/// entry carries screenId, switchId and the case's Id, plus the owning button and layout
		/// when the box is nested.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedQRCodeBoxId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> qrCodeBoxIdUsers)
		{
			// Starts as Ok, so a null caseDefinition, or a case with nothing to record, returns Ok
			// and leaves the list untouched.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (caseDefinition != null)
				{
					foreach (XmlStateMachine_QRCodeBox qrCodeBox in caseDefinition.QRCodeBoxes)
					{
						// Only boxes whose ReadSwitch equals the empty string are recorded; a box
						// with any other ReadSwitch value is skipped.
						if (qrCodeBox.ReadSwitch == "")
							qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(qrCodeBox.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), switchId, caseDefinition.Id));
					}
					foreach (XmlStateMachine_Button ubutton in caseDefinition.Buttons)
					{
						// A button whose ReadSwitch is not empty is skipped together with every QR
						// code box inside it, whatever the boxes' own ReadSwitch values are.
						if (ubutton.ReadSwitch == "")
						{
							foreach (XmlStateMachine_QRCodeBox qrCodeBox in ubutton.QRCodeBoxes)
							{
								if (qrCodeBox.ReadSwitch == "")
									qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(qrCodeBox.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), switchId, caseDefinition.Id));
							}
						}
					}
					foreach (XmlStateMachine_SelectionKeyboard keyboard in caseDefinition.SelectionKeyboards)
					{
						if (keyboard.ReadSwitch == "")
						{
							// The case only names a Layout, and the buttons belong to the matching
							// selection keyboard type in stateMachineToCheck. A keyboard that
							// passes the ReadSwitch test therefore needs a non-null state machine,
							// or the exception ends the walk.
							foreach (XmlStateMachine_SelectionKeyboardType keyboardType in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
							{
								if (keyboardType.Layout == keyboard.Layout)
								{
									foreach (XmlStateMachine_Button ubutton in keyboardType.Buttons)
									{
										if (ubutton.ReadSwitch == "")
										{
											foreach (XmlStateMachine_QRCodeBox qrCodeBox in ubutton.QRCodeBoxes)
											{
												if (qrCodeBox.ReadSwitch == "")
													qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(qrCodeBox.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardType.Layout, GigaTouchGlobal.KeyboardType.Selection), switchId, caseDefinition.Id));
											}
										}
									}
									// Stops at the first type with an equal Layout, so a later
									// type with the same layout is never read. If no type matches,
									// the keyboard adds nothing.
									break;
								}
							}
						}
					}
					foreach (XmlStateMachine_ParameterKeyboard keyboard in caseDefinition.ParameterKeyboards)
					{
						if (keyboard.ReadSwitch == "")
						{
							// Uses the same lookup as for selection keyboards, but searches
							// ParameterKeyboardTypes and tags entries with KeyboardType.Parameter.
							foreach (XmlStateMachine_ParameterKeyboardType keyboardType in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
							{
								if (keyboardType.Layout == keyboard.Layout)
								{
									foreach (XmlStateMachine_Button ubutton in keyboardType.Buttons)
									{
										if (ubutton.ReadSwitch == "")
										{
											foreach (XmlStateMachine_QRCodeBox qrCodeBox in ubutton.QRCodeBoxes)
											{
												if (qrCodeBox.ReadSwitch == "")
													qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(qrCodeBox.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardType.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
											}
										}
									}
									break;
								}
							}
						}
					}
					foreach (XmlStateMachine_Container container in caseDefinition.Containers)
					{
						if (container.ReadSwitch == "")
						{
							// Containers are resolved the same way, by Layout, through
							// ContainerTypes; the break below keeps only the first match.
							foreach (XmlStateMachine_ContainerType containerType in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
							{
								if (containerType.Layout == container.Layout)
								{
									foreach (XmlStateMachine_Button ubutton in containerType.Buttons)
									{
										if (ubutton.ReadSwitch == "")
										{
											foreach (XmlStateMachine_QRCodeBox qrCodeBox in ubutton.QRCodeBoxes)
											{
												if (qrCodeBox.ReadSwitch == "")
													qrCodeBoxIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(qrCodeBox.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerType.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
											}
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Entries appended before the exception stay in the caller's list. A null list,
				// for example, throws on the first Add, and nothing is recorded.
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// onkeletetjük a listából a nem sokszor használt qrcodeboxokat
		/// </summary>
		public static GigaTouchGlobal.RetCodes FilterUniqueQRCodeBoxId(MMI pMMI, ref List<StateMachineObjectDefinition> qrCodeBoxIdUsers)
		{
			// Starts as Fail and becomes Ok only after the filtered list has been assigned back,
			// so an exception leaves the caller's reference as it was.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			// Sentinel compared with each entry's ScreenId; whenever the value changes, a new
			// group starts with an empty browsed-id list.
			int lastScreenId = -1;
			List<StateMachineObjectDefinition> retQrCodeBoxIdUsers = null;
			List<int> browsedQrCodeBoxIds = null;

			try
			{
				if (qrCodeBoxIdUsers != null)
				{
					retQrCodeBoxIdUsers = new List<StateMachineObjectDefinition>();

					for (int i = 0; i < qrCodeBoxIdUsers.Count; i++)
					{
						// A group is a run of consecutive entries with the same ScreenId. If one
						// ScreenId appears in two separated runs, ids are compared only within
						// each run.
						if (lastScreenId != qrCodeBoxIdUsers[i].ScreenId)
						{
							lastScreenId = qrCodeBoxIdUsers[i].ScreenId;
							browsedQrCodeBoxIds = new List<int>();
						}

						// The first time an Id appears in a group it is only remembered; every
						// later appearance is kept. For Ids 5, 5, 7, 5 on screen 1, the result
						// holds the second and fourth entries, and the single 7 is dropped.
						if (browsedQrCodeBoxIds.Contains(qrCodeBoxIdUsers[i].Id))
							retQrCodeBoxIdUsers.Add(qrCodeBoxIdUsers[i]);
						else
							browsedQrCodeBoxIds.Add(qrCodeBoxIdUsers[i].Id);
					}
				}

				// An empty result becomes null, so callers get null both for a null input and for
				// a list with no repeats.
				if (retQrCodeBoxIdUsers != null && retQrCodeBoxIdUsers.Count == 0)
					retQrCodeBoxIdUsers = null;

				// Points the caller's reference at the new list; the input list object itself is
				// not modified.
				qrCodeBoxIdUsers = retQrCodeBoxIdUsers;

				ret = GigaTouchGlobal.RetCodes.Ok;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Chooses the state machine to scan. An index of -1 means pMMI.StateMachineXml, and any
		/// other index selects an entry of stateMachinesXml. The FileName of the chosen state
		/// machine is reported through checkedStateMachineName.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedLabelId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> labelIdUsers)
		{
			// Stays Fail when the requested state machine is missing, returning a null list and an
			// empty name; otherwise the delegate's return code is passed through.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			labelIdUsers = null;
			checkedStateMachineName = "";

			try
			{
				if (stateMachineToCheckIndex == -1)
				{
					if (pMMI.StateMachineXml != null)
					{
						checkedStateMachineName = pMMI.StateMachineXml.FileName;
						ret = MMI.GetAllUsedLabelId(pMMI, pMMI.StateMachineXml, out labelIdUsers);
					}
				}
				else
				{
					// The list and the upper bound of the index are both checked before the list
					// is indexed.
					if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
					{
						checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
						ret = MMI.GetAllUsedLabelId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out labelIdUsers);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Builds a new list from every screen of stateMachineToCheck. For each screen it collects
		/// the screen's labels, the labels on its buttons, and the labels on buttons of the
		/// selection keyboard, parameter keyboard and container types that screen uses. Entries
		/// carry only the screen id and the item path, with no switch or case ids. All of one
		/// screen's entries are appended together, so FilterUniqueLabelId treats each screen as one
		/// group.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedLabelId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> labelIdUsers)
		{
			// Returns Ok with a null list when stateMachineToCheck is null, whereas the index
			// overload reports Fail for a missing state machine.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			labelIdUsers = null;

			try
			{
				if (stateMachineToCheck != null)
				{
					// A new list is created on each call. If an exception interrupts the walk, the
					// partly filled list is still handed out through the out parameter.
					labelIdUsers = new List<StateMachineObjectDefinition>();
					foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
					{
						foreach (XmlStateMachine_Label label in screen.Labels)
						{
							// Labels with a non-empty ReadSwitch are left out, and so are all
							// labels of a button whose own ReadSwitch is not empty.
							if (label.ReadSwitch == "")
								labelIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label)));
						}

						foreach (XmlStateMachine_Button ubutton in screen.Buttons)
						{
							if (ubutton.ReadSwitch == "")
							{
								foreach (XmlStateMachine_Label label in ubutton.Labels)
								{
									if (label.ReadSwitch == "")
										labelIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button)));
								}
							}
						}
						foreach (XmlStateMachine_SelectionKeyboard keyboard in screen.SelectionKeyboards)
						{
							if (keyboard.ReadSwitch == "")
							{
								// Keyboard types are looked up in the same state machine's
								// SelectionKeyboardTypes, so one type's buttons are reported for
								// every screen that uses its Layout.
								foreach (XmlStateMachine_SelectionKeyboardType keyboardType in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
								{
									if (keyboardType.Layout == keyboard.Layout)
									{
										foreach (XmlStateMachine_Button ubutton in keyboardType.Buttons)
										{
											if (ubutton.ReadSwitch == "")
											{
												foreach (XmlStateMachine_Label label in ubutton.Labels)
												{
													if (label.ReadSwitch == "")
														labelIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardType.Layout, GigaTouchGlobal.KeyboardType.Selection)));
												}
											}
										}
										// Ends the type search at the first match; a later type
										// with the same Layout is never read.
										break;
									}
								}
							}
						}
						foreach (XmlStateMachine_ParameterKeyboard keyboard in screen.ParameterKeyboards)
						{
							if (keyboard.ReadSwitch == "")
							{
								// Same first-match Layout lookup, in ParameterKeyboardTypes, with
								// entries tagged KeyboardType.Parameter.
								foreach (XmlStateMachine_ParameterKeyboardType keyboardType in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
								{
									if (keyboardType.Layout == keyboard.Layout)
									{
										foreach (XmlStateMachine_Button ubutton in keyboardType.Buttons)
										{
											if (ubutton.ReadSwitch == "")
											{
												foreach (XmlStateMachine_Label label in ubutton.Labels)
												{
													if (label.ReadSwitch == "")
														labelIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardType.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
												}
											}
										}
										break;
									}
								}
							}
						}
						foreach (XmlStateMachine_Container container in screen.Containers)
						{
							if (container.ReadSwitch == "")
							{
								// Container buttons come from the first ContainerTypes entry whose
								// Layout equals the container's.
								foreach (XmlStateMachine_ContainerType containerType in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
								{
									if (containerType.Layout == container.Layout)
									{
										foreach (XmlStateMachine_Button ubutton in containerType.Buttons)
										{
											if (ubutton.ReadSwitch == "")
											{
												foreach (XmlStateMachine_Label label in ubutton.Labels)
												{
													if (label.ReadSwitch == "")
														labelIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerType.Layout, GigaTouchGlobal.KeyboardType.Parameter)));
												}
											}
										}
										break;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The returned code comes from WriteException, and labelIdUsers keeps whatever had
				// been gathered before the failure.
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Felsorolja a caseDefinition alapján használt feliratokat
		/// </summary>
		/// <param name="pMMI">Fizikális MMI paraméterek helye</param>
		/// <param name="stateMachineToCheck">Az ellenőrzött statemachine, ebben keressük a billentyűzet- és konténertípusokat</param>
		/// <param name="caseDefinition">A caseDefinition alapján történik a feliratok kigyűjtése</param>
		/// <param name="switchId">Annak a statesmachine switchnek az id-ja, amiből ezt a caseDefinition-t meghívtuk</param>
		/// <param name="screenId">Annak a képernyőnek az id-ja, amelyhez ez a caseDefinition tartozik</param>
		/// <param name="labelIdUsers">Ehhez a listához adja hozzá a talált feliratok használóit</param>
		/// <returns></returns>
		public static GigaTouchGlobal.RetCodes GetAllUsedLabelId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> labelIdUsers)
		{
			// Returns Ok when caseDefinition is null, and the list is then left unchanged.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (caseDefinition != null)
				{
					// Adds to the caller's list rather than creating one, so labelIdUsers must
					// already exist. With null, the first Add throws and the WriteException code
					// is returned.
					foreach (XmlStateMachine_Label label in caseDefinition.Labels)
					{
						if (label.ReadSwitch == "")
							labelIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), switchId, caseDefinition.Id));
					}
					foreach (XmlStateMachine_Button ubutton in caseDefinition.Buttons)
					{
						if (ubutton.ReadSwitch == "")
						{
							foreach (XmlStateMachine_Label label in ubutton.Labels)
							{
								if (label.ReadSwitch == "")
									labelIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), switchId, caseDefinition.Id));
							}
						}
					}
					foreach (XmlStateMachine_SelectionKeyboard keyboard in caseDefinition.SelectionKeyboards)
					{
						if (keyboard.ReadSwitch == "")
						{
							// Keyboard types come from stateMachineToCheck, not from the case, so
							// that argument has to be set whenever the case holds a keyboard whose
							// ReadSwitch is empty.
							foreach (XmlStateMachine_SelectionKeyboardType keyboardType in stateMachineToCheck.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
							{
								if (keyboardType.Layout == keyboard.Layout)
								{
									foreach (XmlStateMachine_Button ubutton in keyboardType.Buttons)
									{
										if (ubutton.ReadSwitch == "")
										{
											foreach (XmlStateMachine_Label label in ubutton.Labels)
											{
												if (label.ReadSwitch == "")
													labelIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardType.Layout, GigaTouchGlobal.KeyboardType.Selection), switchId, caseDefinition.Id));
											}
										}
									}
									// Only the first type with the matching Layout contributes
									// labels.
									break;
								}
							}
						}
					}
					foreach (XmlStateMachine_ParameterKeyboard keyboard in caseDefinition.ParameterKeyboards)
					{
						if (keyboard.ReadSwitch == "")
						{
							foreach (XmlStateMachine_ParameterKeyboardType keyboardType in stateMachineToCheck.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
							{
								if (keyboardType.Layout == keyboard.Layout)
								{
									foreach (XmlStateMachine_Button ubutton in keyboardType.Buttons)
									{
										if (ubutton.ReadSwitch == "")
										{
											foreach (XmlStateMachine_Label label in ubutton.Labels)
											{
												if (label.ReadSwitch == "")
													labelIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(keyboardType.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
											}
										}
									}
									break;
								}
							}
						}
					}
					foreach (XmlStateMachine_Container container in caseDefinition.Containers)
					{
						if (container.ReadSwitch == "")
						{
							// Containers in the case are resolved by Layout against the checked
							// state machine's ContainerTypes, in the same way as keyboards.
							foreach (XmlStateMachine_ContainerType containerType in stateMachineToCheck.Body.ContainerTypes.ContainerTypes)
							{
								if (containerType.Layout == container.Layout)
								{
									foreach (XmlStateMachine_Button ubutton in containerType.Buttons)
									{
										if (ubutton.ReadSwitch == "")
										{
											foreach (XmlStateMachine_Label label in ubutton.Labels)
											{
												if (label.ReadSwitch == "")
													labelIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(label.Id, GigaTouchGlobal.PreviewableScreenObject.Label), new StateMachineItemDefinition(ubutton.Id, GigaTouchGlobal.PreviewableScreenObject.Button), new StateMachineKeyboardDefinition(containerType.Layout, GigaTouchGlobal.KeyboardType.Parameter), switchId, caseDefinition.Id));
											}
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// onkeletetjük a listából a nem sokszor használt labeleket
		/// </summary>
		public static GigaTouchGlobal.RetCodes FilterUniqueLabelId(MMI pMMI, ref List<StateMachineObjectDefinition> labelIdUsers)
		{
			// Applies the same per-screen repeat filter as FilterUniqueQRCodeBoxId to labels. Ids
			// 3, 3, 3 on one screen keep the second and third entries.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			int lastScreenId = -1;
			List<StateMachineObjectDefinition> retLabelIdUsers = null;
			List<int> browsedLabelIds = null;

			try
			{
				if (labelIdUsers != null)
				{
					retLabelIdUsers = new List<StateMachineObjectDefinition>();

					for (int i = 0; i < labelIdUsers.Count; i++)
					{
						// Each ScreenId run starts a fresh browsed list, so equal label ids on
						// different screens are not repeats. Screens 1 and 2, each holding Id 4
						// once, yield nothing.
						if (lastScreenId != labelIdUsers[i].ScreenId)
						{
							lastScreenId = labelIdUsers[i].ScreenId;
							browsedLabelIds = new List<int>();
						}

						if (browsedLabelIds.Contains(labelIdUsers[i].Id))
							retLabelIdUsers.Add(labelIdUsers[i]);
						else
							browsedLabelIds.Add(labelIdUsers[i].Id);
					}
				}

				// Converts an empty result to null, just as a null input produces null.
				if (retLabelIdUsers != null && retLabelIdUsers.Count == 0)
					retLabelIdUsers = null;

				labelIdUsers = retLabelIdUsers;

				ret = GigaTouchGlobal.RetCodes.Ok;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

		//DateTime
		public static GigaTouchGlobal.RetCodes GetAllUsedDateTimeId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> datetimeIdUsers)
		{
			// Follows the same selection rules as the label variant: -1 targets StateMachineXml,
			// any other index targets stateMachinesXml, and Fail is returned if that state machine
			// is absent.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			datetimeIdUsers = null;
			checkedStateMachineName = "";

			try
			{
				if (stateMachineToCheckIndex == -1)
				{
					if (pMMI.StateMachineXml != null)
					{
						checkedStateMachineName = pMMI.StateMachineXml.FileName;
						ret = MMI.GetAllUsedDateTimeId(pMMI, pMMI.StateMachineXml, out datetimeIdUsers);
					}
				}
				else
				{
					if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
					{
						checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
						// Fills datetimeIdUsers and passes on the overload's return code; the name
						// is set before the call, so it is reported even if the walk fails.
						ret = MMI.GetAllUsedDateTimeId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out datetimeIdUsers);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Collects only DateTime items placed directly on a screen; unlike the label walk,
		/// buttons, keyboard types and containers are not searched.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedDateTimeId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> datetimeIdUsers)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			datetimeIdUsers = null;

			try
			{
				if (stateMachineToCheck != null)
				{
					datetimeIdUsers = new List<StateMachineObjectDefinition>();
					// Screens are visited in order, and each screen's entries are appended
					// together, so the filter groups them by screen.
					foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
					{
						foreach (XmlStateMachine_DateTime datetime in screen.DateTimes)
						{
							if (datetime.ReadSwitch == "")
								datetimeIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(datetime.Id, GigaTouchGlobal.PreviewableScreenObject.DateTime)));
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Adds the case's own DateTime items, tagged with screenId, switchId and the case Id.
		/// stateMachineToCheck is not read, and the list must already exist.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedDateTimeId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> datetimeIdUsers)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (caseDefinition != null)
				{
					foreach (XmlStateMachine_DateTime datetime in caseDefinition.DateTimes)
					{
						if (datetime.ReadSwitch == "")
							datetimeIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(datetime.Id, GigaTouchGlobal.PreviewableScreenObject.DateTime), switchId, caseDefinition.Id));
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// onkeletetjük a listából a nem sokszor használt datetime-okat
		/// </summary>
		public static GigaTouchGlobal.RetCodes FilterUniqueDateTimeId(MMI pMMI, ref List<StateMachineObjectDefinition> datetimeIdUsers)
		{
			// Starts as Fail and becomes Ok only after the new list is assigned, so a failure
			// leaves the caller's list as it was.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			int lastScreenId = -1;
			List<StateMachineObjectDefinition> retDateTimeIdUsers = null;
			List<int> browsedDateTimeIds = null;

			try
			{
				if (datetimeIdUsers != null)
				{
					retDateTimeIdUsers = new List<StateMachineObjectDefinition>();

					for (int i = 0; i < datetimeIdUsers.Count; i++)
					{
						// A change of ScreenId starts a new group, so repeats are only counted
						// among neighbouring entries from the same screen.
						if (lastScreenId != datetimeIdUsers[i].ScreenId)
						{
							lastScreenId = datetimeIdUsers[i].ScreenId;
							browsedDateTimeIds = new List<int>();
						}

						// Keeps every entry after the first with the same Id in the group. Ids 2,
						// 9, 2, 2 keep the third and fourth entries.
						if (browsedDateTimeIds.Contains(datetimeIdUsers[i].Id))
							retDateTimeIdUsers.Add(datetimeIdUsers[i]);
						else
							browsedDateTimeIds.Add(datetimeIdUsers[i].Id);
					}
				}

				// An empty result is turned into null.
				if (retDateTimeIdUsers != null && retDateTimeIdUsers.Count == 0)
					retDateTimeIdUsers = null;

				datetimeIdUsers = retDateTimeIdUsers;

				ret = GigaTouchGlobal.RetCodes.Ok;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

		//LabelChar
		public static GigaTouchGlobal.RetCodes GetAllUsedLabelCharId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> labelcharIdUsers)
		{
			// Selects the state machine in the same way as the other index overloads and returns
			// Fail with a null list and an empty name when it is missing.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			labelcharIdUsers = null;
			checkedStateMachineName = "";

			try
			{
				if (stateMachineToCheckIndex == -1)
				{
					if (pMMI.StateMachineXml != null)
					{
						checkedStateMachineName = pMMI.StateMachineXml.FileName;
						ret = MMI.GetAllUsedLabelCharId(pMMI, pMMI.StateMachineXml, out labelcharIdUsers);
					}
				}
				else
				{
					if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
					{
						checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
						ret = MMI.GetAllUsedLabelCharId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out labelcharIdUsers);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Walks every screen, but only the LabelChar items placed directly on it; entries carry no
		/// switch, case, button or layout data.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedLabelCharId(MMI pMMI, XmlStateMachine stateMachineToCheck, out List<StateMachineObjectDefinition> labelcharIdUsers)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			labelcharIdUsers = null;

			try
			{
				if (stateMachineToCheck != null)
				{
					labelcharIdUsers = new List<StateMachineObjectDefinition>();
					foreach (XmlStateMachine_Screen screen in stateMachineToCheck.Body.Screens.Screens)
					{
						foreach (XmlStateMachine_LabelChar labelchar in screen.LabelChars)
						{
							// LabelChars whose ReadSwitch is not the empty string are not
							// recorded.
							if (labelchar.ReadSwitch == "")
								labelcharIdUsers.Add(new StateMachineObjectDefinition(screen.Id, new StateMachineItemDefinition(labelchar.Id, GigaTouchGlobal.PreviewableScreenObject.LabelChar)));
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Appends the case's own LabelChar items, tagged with screenId, switchId and the case Id.
		/// Nested buttons and keyboards are not searched.
		/// </summary>
		public static GigaTouchGlobal.RetCodes GetAllUsedLabelCharId(MMI pMMI, XmlStateMachine stateMachineToCheck, XmlStateMachine_SubScreenCase caseDefinition, int switchId, int screenId, ref List<StateMachineObjectDefinition> labelcharIdUsers)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (caseDefinition != null)
				{
					foreach (XmlStateMachine_LabelChar labelchar in caseDefinition.LabelChars)
					{
						if (labelchar.ReadSwitch == "")
							labelcharIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(labelchar.Id, GigaTouchGlobal.PreviewableScreenObject.LabelChar), switchId, caseDefinition.Id));
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// onkeletetjük a listából a nem sokszor használt labelchar-okat
		/// </summary>
		public static GigaTouchGlobal.RetCodes FilterUniqueLabelCharId(MMI pMMI, ref List<StateMachineObjectDefinition> labelcharIdUsers)
		{
			// Same grouping as the other filters. Ids 1, 1 on screen 3 followed by Id 1 on screen
			// 4 keep only the second entry.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			int lastScreenId = -1;
			List<StateMachineObjectDefinition> retLabelCharIdUsers = null;
			List<int> browsedLabelCharIds = null;

			try
			{
				if (labelcharIdUsers != null)
				{
					retLabelCharIdUsers = new List<StateMachineObjectDefinition>();

					for (int i = 0; i < labelcharIdUsers.Count; i++)
					{
						// Resets the browsed ids whenever ScreenId changes, so the same Id on the
						// next screen counts as a first sighting.
						if (lastScreenId != labelcharIdUsers[i].ScreenId)
						{
							lastScreenId = labelcharIdUsers[i].ScreenId;
							browsedLabelCharIds = new List<int>();
						}

						if (browsedLabelCharIds.Contains(labelcharIdUsers[i].Id))
							retLabelCharIdUsers.Add(labelcharIdUsers[i]);
						else
							browsedLabelCharIds.Add(labelcharIdUsers[i].Id);
					}
				}

				// A list with no repeats is handed back as null.
				if (retLabelCharIdUsers != null && retLabelCharIdUsers.Count == 0)
					retLabelCharIdUsers = null;

				labelcharIdUsers = retLabelCharIdUsers;

				ret = GigaTouchGlobal.RetCodes.Ok;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

		//Buttonok

		public static GigaTouchGlobal.RetCodes GetAllUsedButtonId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<StateMachineObjectDefinition> buttonIdUsers)
		{
			// Starts as Fail and changes only when the requested state machine exists, so a bad
			// choice returns Fail with a null list and an empty name.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			buttonIdUsers = null;
			checkedStateMachineName = "";

			try
			{
				if (stateMachineToCheckIndex == -1)
				{
					if (pMMI.StateMachineXml != null)
					{
						checkedStateMachineName = pMMI.StateMachineXml.FileName;
						// Delegates to the state-machine overload for buttons with the same choice
						// of state machine as the other object kinds.
						ret = MMI.GetAllUsedButtonId(pMMI, pMMI.StateMachineXml, out buttonIdUsers);
					}
				}
				else
				{
					if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
					{
						checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
						ret = MMI.GetAllUsedButtonId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out buttonIdUsers);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
	}
}
