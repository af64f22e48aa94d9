/*
 * Collects the picture ids and picture names that a state machine's screens and keyboard,
 * container and selection definitions refer to, and finds repeated ids within a screen. Each
 * collector returns two lists filled side by side: the values found and a
 * StateMachineObjectDefinition describing the item that uses each value. The index-based
 * GetAllUsedPictureId picks one loaded state machine and hands it to the whole-machine overload,
 * which gathers per-screen results through another overload and then walks the keyboard and
 * container type tables. Every method starts from RetCodes.Fail and routes exceptions to
 * WriteException, whose return becomes the result. Each collector turns an empty value list into
 * null.
 */
using VallaNex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
	public partial class MMI
	{
		/// <summary>
		/// Returns, through the same ref parameter, the entries whose Id has already been seen in
		/// the current run of consecutive entries that share one ScreenId. Example: (ScreenId 1, Id
		/// 5), (1, 7), (1, 5), (2, 5) returns only the third entry, because screen 2 starts a fresh
		/// set of seen ids. Only adjacent entries are grouped, so a screen that appears again later
		/// starts over with an empty set.
		/// </summary>
		public static RetCodes FilterUniqueContainerId(MMI pMMI, ref List<StateMachineObjectDefinition> containerIdUsers)
		{
			RetCodes retCode = RetCodes.Fail;
			
			// Holds the ScreenId of the run being scanned; a change in ScreenId opens a new run.
			int _id = -1;
			// Receives the second and later occurrences of an Id within a run; the first
			// occurrence is never copied here.
			List<StateMachineObjectDefinition> _containerIdUsers = null;
			List<int> usedIdsBuffer = null;

			try
			{
				if (containerIdUsers != null)
				{
					_containerIdUsers = new List<StateMachineObjectDefinition>();
					for (int i = 0; i < containerIdUsers.Count; i++)
					{
						// A new ScreenId discards the seen-id buffer, so the same Id on two
						// different screens is not counted as a repeat.
						if (_id != containerIdUsers[i].ScreenId)
						{
							_id = containerIdUsers[i].ScreenId;
							usedIdsBuffer = new List<int>();
						}

						// An Id already in the buffer marks a repeat and the entry is kept;
						// otherwise the Id is remembered and the entry dropped.
						if (usedIdsBuffer.Contains(containerIdUsers[i].Id))
						{
							_containerIdUsers.Add(containerIdUsers[i]);
						}
						else
						{
							usedIdsBuffer.Add(containerIdUsers[i].Id);
						}
					}
				}

				// With no repeats the caller gets null rather than an empty list.
				if (_containerIdUsers.Count == 0)
				{
					_containerIdUsers = null;
				}
				// Replaces the caller's list reference with the filtered result, so the input list
				// is no longer reachable through the argument afterwards.
				containerIdUsers = _containerIdUsers;

				retCode = RetCodes.Ok;

			}
			catch (Exception e)
			{
				retCode = WriteException(e);
			}
			return retCode;
		}
		/// <summary>
		/// Chooses which loaded state machine to scan: -1 selects the single StateMachineXml, and
		/// any other value indexes stateMachinesXml. It reports that machine's FileName and
		/// forwards to the whole-machine overload. When the chosen machine is absent or the index
		/// is not below the count, nothing is scanned, the result stays Fail, the lists stay null
		/// and the name stays empty.
		/// </summary>
		public static RetCodes GetAllUsedPictureId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName , out List<int> allUsedPictureIds, out List<StateMachineObjectDefinition> allPictureIdUsers)
		{
			RetCodes retCode = RetCodes.Fail;

			allUsedPictureIds = null;
			allPictureIdUsers = null;
			checkedStateMachineName = "";

			try
			{
				// The -1 value is the marker for the single state machine, not an index.
				if(stateMachineToCheckIndex == -1)	//state machine
				{
					if(pMMI.StateMachineXml != null)
					{
						checkedStateMachineName = pMMI.StateMachineXml.FileName;
						retCode = GetAllUsedPictureId(pMMI, pMMI.StateMachineXml, out allUsedPictureIds, out allPictureIdUsers);
					}
				}
				else																//multiple state machines
				{
					// The index must be below Count before it is used to read the list.
					if(pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
					{
						checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
						retCode = GetAllUsedPictureId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedPictureIds, out allPictureIdUsers);
					}
				}

			}
			catch (Exception e)
			{
				retCode = WriteException(e);
			}
			return retCode;
		}
		/// <summary>
		/// Builds the complete list of picture ids used by one state machine, together with the
		/// item that uses each id. Screens are handled first by the per-screen overload; then
		/// selection keyboard types, parameter keyboard types and container types are walked button
		/// by button. Ids are appended in walk order and are not deduplicated, so an id used by
		/// several items appears once per use.
		/// </summary>
		public static RetCodes GetAllUsedPictureId(MMI pMMI, XmlConversion.XmlStateMachine stateMachine, out List<int> allUsedPictureIds, out List<StateMachineObjectDefinition> allPictureIdUsers)
		{
			RetCodes retCode = RetCodes.Fail;
			List<int> allUsedPictureIdsBuffer = null;
			List<StateMachineObjectDefinition> allPictureIdUsersBuffer = null;
			

			allUsedPictureIds  = null;
			allPictureIdUsers = null;

			try
			{
				if(stateMachine != null)
				{
					allUsedPictureIds = new List<int>();
					allPictureIdUsers = new List<StateMachineObjectDefinition>();

					// Adds each screen's results only when that call returned Ok and gave back
					// both lists; a screen that fails is skipped, and the final Ok set below
					// replaces its code.
					if (stateMachine.Body.Screens != null)
					{
						for (int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
						{
							retCode = GetAllUsedPictureId(pMMI, stateMachine, stateMachine.Body.Screens.Screens[i].Id, out allUsedPictureIdsBuffer, out allPictureIdUsersBuffer);

							if (retCode == RetCodes.Ok && allUsedPictureIdsBuffer != null && allPictureIdUsersBuffer != null)
							{
								allUsedPictureIds.AddRange(allUsedPictureIdsBuffer);
								allPictureIdUsers.AddRange(allPictureIdUsersBuffer);
							}
						}
					}

					// For each selection keyboard button, the normal picture, the pressed picture
					// and every picture box picture are recorded; -1 marks an unset picture and is
					// skipped.
					if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
					{
						for (int i = 0; i < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
						{
							if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
							{
								for (int j = 0; j < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
								{
									// Each recorded id is paired with a definition carrying -1 as
									// its first argument, the button's Id as a SelectionButton
									// with its ReadCase and ReadSwitch, and the keyboard's Layout
									// with KeyboardType.Selection.
									if(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureId != -1)
									{
										allUsedPictureIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureId);
										allPictureIdUsers.Add
											(new StateMachineObjectDefinition
												(-1
												, new StateMachineItemDefinition
														(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.SelectionButton
														, new ScreenVariable
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
																, null
																, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
																)
														)
												, new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)
												)
											);
									}
									// The pressed picture gets the same user definition as the
									// normal picture, so one button may appear twice in a row in
									// the user list.
									if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PressedPictureId != -1)
									{
										allUsedPictureIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PressedPictureId);
										allPictureIdUsers.Add
											(new StateMachineObjectDefinition
												(-1
												, new StateMachineItemDefinition
														(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.SelectionButton
														, new ScreenVariable
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
																, null
																, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
																)
														)
												, new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)
												)
											);
									}
									// Picture boxes inside a button are recorded with two item
									// definitions: the picture box itself and then its parent
									// button, so a user can be traced back to the owning button.
									if(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes != null)
                                    {
										for(int k = 0; k < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                        {
											// Picture box entries are skipped when their PictureId
											// is -1, just like button pictures.
											if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].PictureId != -1)
											{
												allUsedPictureIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].PictureId);
												allPictureIdUsers.Add
													(new StateMachineObjectDefinition
														(-1
														, new StateMachineItemDefinition
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].Id
																, PreviewableScreenObject.PictureBox
																, new ScreenVariable
																		(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].ReadCase
																		, null
																		, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].ReadSwitch
																		)
																)
														, new StateMachineItemDefinition
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
																, PreviewableScreenObject.SelectionButton
																, new ScreenVariable
																		(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
																		, null
																		, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
																		)
																)
														, new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)
														)
														
													);
											}
										}
									}
								}
							}
						}

					}

					// Parameter keyboard buttons follow the same three checks as selection
					// buttons, but are tagged as PreviewableScreenObject.Button with
					// KeyboardType.Parameter.
					if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null)
					{
						for (int i = 0; i < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
						{
							if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons != null)
							{
								for (int j = 0; j < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons.Count; j++)
								{
									if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureId != -1)
									{
										allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureId);
										allPictureIdUsers.Add
											(new StateMachineObjectDefinition
												(-1
												, new StateMachineItemDefinition
														(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.Button
														, new ScreenVariable
																(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase
																, null
																, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch
																)
														)
												, new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout, KeyboardType.Parameter)
												)
											);
									}

									if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PressedPictureId != -1)
									{
										allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PressedPictureId);
										allPictureIdUsers.Add
											(new StateMachineObjectDefinition
												(-1
												, new StateMachineItemDefinition
														(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.Button
														, new ScreenVariable
																(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase
																, null
																, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch
																)
														)
												, new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout, KeyboardType.Parameter)
												)
											);
									}
									// Picture boxes on parameter keyboard buttons pair the picture
									// box item with its parent Button item and the parameter
									// keyboard's Layout.
									if(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes != null)
                                    {
										for (int k = 0; k < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes.Count; k++)
										{
											if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].PictureId != -1)
											{
												allUsedPictureIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].PictureId);
												allPictureIdUsers.Add
													(new StateMachineObjectDefinition
														(-1
														, new StateMachineItemDefinition
																(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].Id
																, PreviewableScreenObject.PictureBox
																, new ScreenVariable
																		(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].ReadCase
																		, null
																		, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].ReadSwitch
																		)
																)
														, new StateMachineItemDefinition
																(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Id
																, PreviewableScreenObject.Button
																, new ScreenVariable
																		(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadCase
																		, null
																		, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].ReadSwitch
																		)
																)
														, new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout, KeyboardType.Parameter)
														)
													);
											}
										}
									}
								}
							}
						}
					}

					// Container type buttons are recorded in the same way as parameter keyboard
					// buttons and are also tagged with KeyboardType.Parameter.
					if (stateMachine.Body.ContainerTypes.ContainerTypes != null)
					{
						for (int i = 0; i < stateMachine.Body.ContainerTypes.ContainerTypes.Count; i++)
						{
							if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons != null)
							{
								for (int j = 0; j < stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons.Count; j++)
								{
									// A container button's normal picture is recorded with that
									// container type's Layout as the keyboard definition.
									if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureId != -1)
									{
										allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureId);
										allPictureIdUsers.Add
											(new StateMachineObjectDefinition
												(-1
												, new StateMachineItemDefinition
														(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id
														, PreviewableScreenObject.Button
														, new ScreenVariable
																(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase
																, null
																, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch
																)
														)
												, new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout, KeyboardType.Parameter)
												)
											);
									}

									if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PressedPictureId != -1)
									{
										allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PressedPictureId);
										allPictureIdUsers.Add
											(new StateMachineObjectDefinition
												(-1
												, new StateMachineItemDefinition
														(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id
														, PreviewableScreenObject.Button
														, new ScreenVariable
																(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase
																, null
																, stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch
																)
														)
												, new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout, KeyboardType.Parameter)
												)
											);
									}
                                    // Container picture boxes follow the same picture box and
                                    // parent button pairing used for both keyboard kinds.
                                    if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes != null)
                                    {
                                        for (int k = 0; k < stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                        {
                                            if (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].PictureId != -1)
                                            {
                                                allUsedPictureIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].PictureId);
                                                allPictureIdUsers.Add
                                                    (new StateMachineObjectDefinition
                                                        (-1
                                                        , new StateMachineItemDefinition
                                                                (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].Id
                                                                , PreviewableScreenObject.PictureBox
                                                                , new ScreenVariable
                                                                        (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].ReadCase
                                                                        , null
                                                                        , stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].ReadSwitch
                                                                        )
                                                                )
                                                        , new StateMachineItemDefinition
                                                                (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].Id
                                                                , PreviewableScreenObject.Button
                                                                , new ScreenVariable
                                                                        (stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadCase
                                                                        , null
                                                                        , stateMachine.Body.ContainerTypes.ContainerTypes[i].Buttons[j].ReadSwitch
                                                                        )
                                                                )
                                                        , new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[i].Layout, KeyboardType.Parameter)
                                                        )
                                                    );
                                            }
                                        }
                                    }
                                }
							}
						}
					}


					// Ok is set only after all three type tables have been walked without an
					// exception.
					retCode = RetCodes.Ok;
				}

				// Only the id list becomes null when empty; the user list stays an empty list.
				if (allUsedPictureIds.Count == 0)
				{
					allUsedPictureIds = null;
				}

			}
			catch (Exception e)
			{
				retCode = WriteException(e);
			}
			return retCode;
		}
		/// <summary>
		/// Lists the pictures used by the selection buttons available on one screen, looked up by
		/// the screen's Id. It first lets the switch-and-case overload add entries for each case of
		/// the screen's sub-screen switches, then collects the Layout of each selection keyboard
		/// placed on the screen. After that, for every selection keyboard type with one of those
		/// Layouts, it asks GetTriadId for each button's picture id. One id and one user definition
		/// are added per button whose Id is not -1.
		/// </summary>
		public static RetCodes GetAllUsedSelectionPictureId(MMI pMMI, XmlConversion.XmlStateMachine stateMachine, int targetScreenId, out List<int> allUsedPictureIds, out List<StateMachineObjectDefinition> allPictureIdUsers)
		{
			RetCodes retCode = RetCodes.Fail;
			List<int> availableSelectionKeyboardIndexes = null;
			int _buttonPictureId = -1;

			allUsedPictureIds = null;
			allPictureIdUsers  = null;


			try
			{
				if( stateMachine != null)
				{
					allUsedPictureIds = new List<int>();
					allPictureIdUsers = new List<StateMachineObjectDefinition>();

					// Only the first screen whose Id matches targetScreenId is used; if none
					// matches, no Layouts are collected and only an empty result is possible.
					if(stateMachine.Body.Screens != null)
					{
						for(int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
						{
							if(targetScreenId == stateMachine.Body.Screens.Screens[i].Id)
							{
								if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
								{
									for (int j = 0; j < stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; j++)
									{
										// Cases are passed with their switch Id and the screen Id,
										// and the called overload appends directly into the same
										// lists through ref.
										for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases.Count; k++)
										{
											retCode = GetAllUsedSelectionPictureId
												( pMMI
												, stateMachine
												, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases[k]
												, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Id
												, stateMachine.Body.Screens.Screens[i].Id
												, ref allUsedPictureIds
												, ref allPictureIdUsers
												);
											// A failing case stops the remaining cases of that
											// switch only; the outer loop still moves on to the
											// next switch.
											if (retCode != RetCodes.Ok)
											{
												break;
											}
										}
									}
								}


								// Gathers the Layout numbers of the keyboards on this screen; they
								// act as the filter for the keyboard type table below.
								if (stateMachine.Body.Screens.Screens[i].SelectionKeyboards != null)
								{
									for (int j = 0; j < stateMachine.Body.Screens.Screens[i].SelectionKeyboards.Count; j++)
									{
										if (availableSelectionKeyboardIndexes == null)
										{
											availableSelectionKeyboardIndexes = new List<int>();
										}
										availableSelectionKeyboardIndexes.Add(stateMachine.Body.Screens.Screens[i].SelectionKeyboards[j].Layout);
									}
								}
								// Stops scanning screens once the target screen has been handled.
								break;
							}
						}
					}

					// Without any selection keyboard on the screen, the keyboard type table is not
					// examined.
					if(availableSelectionKeyboardIndexes != null)
                    {
						if(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                        {
							for(int i = 0; i < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                            {
								// A keyboard type is included only if its Layout appears on the
								// screen; a Layout listed twice on the screen still includes its
								// type once.
								if(availableSelectionKeyboardIndexes.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout))
                                {
									if(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
                                    {
										for (int j = 0; j < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
										{
											// Buttons with Id -1 are skipped; all other buttons
											// contribute exactly one id.
											if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id != -1 )
											{
												// The picture id comes from GetTriadId using the
												// button's Id, ReadSwitch, ReadCase and the keyboard
												// Layout, not from the button's PictureId field, and
												// the returned value is added without any check.
												_buttonPictureId = pMMI.GetTriadId
													(new StateMachineItemDefinition
														(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.SelectionButton
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
														)
													, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
													);

												allUsedPictureIds.Add(_buttonPictureId);

													// The user entry uses the two-argument definition
													// that holds only the button item and the Selection
													// keyboard Layout.
													allPictureIdUsers.Add
														(new StateMachineObjectDefinition
															(new StateMachineItemDefinition
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
																, PreviewableScreenObject.SelectionButton
																, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
																, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
																)
															, new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout, KeyboardType.Selection)
															)
														);	
												
											}
										}
									}
								}
							}
                        }
                    }
					// Ok replaces any code left by the per-case calls, so a failing case does not
					// make the whole call fail.
					retCode = RetCodes.Ok;
				}
				// Only the id list becomes null when empty; the user list stays empty but not
				// null.
				if (allUsedPictureIds.Count == 0)
				{
					allUsedPictureIds = null;
				}
			}
			catch (Exception e)
			{
				retCode = WriteException(e);
			}
			return retCode;
		}

		/// <summary>
		/// Does the same screen and Layout selection as GetAllUsedSelectionPictureId, but records
		/// picture names from GetSelectionPictureName instead of ids. Each qualifying button yields
		/// three names in a fixed order, Enabled, Dispensing and Disabled, each with an identical
		/// user definition. For example, two buttons with Ids other than -1 give six names and six
		/// users.
		/// </summary>
		public static RetCodes GetAllUsedSelectionPictureName(MMI pMMI, XmlConversion.XmlStateMachine stateMachine, int targetScreenId, out List<string> allUsedPictureNames, out List<StateMachineObjectDefinition> allPictureNameUsers)
		{
			RetCodes retCode = RetCodes.Fail;
			List<int> availableSelectionKeyboardIndexes = null;
			string _buttonPictureName = "";

			allUsedPictureNames = null;
			allPictureNameUsers = null;


			try
			{
				if (stateMachine != null)
				{
					allUsedPictureNames = new List<string>();
					allPictureNameUsers = new List<StateMachineObjectDefinition>();

					if (stateMachine.Body.Screens != null)
					{
						for (int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
						{
							if (targetScreenId == stateMachine.Body.Screens.Screens[i].Id)
							{
								// Each sub-screen switch case is handed to the name overload,
								// which adds its entries through the ref lists.
								if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
								{
									for (int j = 0; j < stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; j++)
									{
										for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases.Count; k++)
										{
											// The call passes the case, its switch Id and the
											// screen Id; a non-Ok result stops the rest of that
											// switch's cases.
											retCode = GetAllUsedSelectionPictureName(pMMI, stateMachine, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Cases[k], stateMachine.Body.Screens.Screens[i].SubScreenSwitches[j].Id, stateMachine.Body.Screens.Screens[i].Id, ref allUsedPictureNames, ref allPictureNameUsers);
											if (retCode != RetCodes.Ok)
											{
												break;
											}
										}
									}
								}

								if (stateMachine.Body.Screens.Screens[i].SelectionKeyboards != null)
								{
									for (int j = 0; j < stateMachine.Body.Screens.Screens[i].SelectionKeyboards.Count; j++)
									{
										if (availableSelectionKeyboardIndexes == null)
										{
											availableSelectionKeyboardIndexes = new List<int>();
										}
										availableSelectionKeyboardIndexes.Add(stateMachine.Body.Screens.Screens[i].SelectionKeyboards[j].Layout);
									}
								}
								// The search ends after the first screen with a matching Id.
								break;
							}
						}
					}
					if (availableSelectionKeyboardIndexes != null)
					{
						if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
						{
							for (int i = 0; i < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
							{
								// Only keyboard types whose Layout is among the screen's selection
								// keyboards are scanned.
								if (availableSelectionKeyboardIndexes.Contains(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout))
								{
									if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
									{
										for (int j = 0; j < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
										{
											if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id != -1)
											{
												// The first of the three names is for
												// SelectionState.Enabled; names and users are added
												// in step, so index n in one list matches index n in
												// the other.
												_buttonPictureName = pMMI.GetSelectionPictureName
													(new StateMachineItemDefinition
														(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.SelectionButton
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
														)
													, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
													, SelectionState.Enabled
													);

												
												allUsedPictureNames.Add(_buttonPictureName);

												allPictureNameUsers.Add
													(new StateMachineObjectDefinition
														(new StateMachineItemDefinition
															(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
															, PreviewableScreenObject.SelectionButton
															, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
															, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
															)
															, new StateMachineKeyboardDefinition
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
																, KeyboardType.Selection
																)
														)
													);
												
												// The second name, for SelectionState.Dispensing,
												// reuses the same button and Layout and overwrites
												// the working name variable.
												_buttonPictureName = pMMI.GetSelectionPictureName
													(new StateMachineItemDefinition
													(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.SelectionButton
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
														)
													, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
													, SelectionState.Dispensing
													);


												allUsedPictureNames.Add(_buttonPictureName);

												allPictureNameUsers.Add
													(new StateMachineObjectDefinition
														(new StateMachineItemDefinition
															(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
															, PreviewableScreenObject.SelectionButton
															, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
															, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
															)
															, new StateMachineKeyboardDefinition
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
																, KeyboardType.Selection
																)
														)
													);

												// The third name is for SelectionState.Disabled, so
												// every button takes three consecutive positions in
												// both lists.
												_buttonPictureName = pMMI.GetSelectionPictureName
													(new StateMachineItemDefinition
													(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
														, PreviewableScreenObject.SelectionButton
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
														, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
														)
													, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
													, SelectionState.Disabled
													);


												allUsedPictureNames.Add(_buttonPictureName);

												allPictureNameUsers.Add
													(new StateMachineObjectDefinition
														(new StateMachineItemDefinition
															(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Id
															, PreviewableScreenObject.SelectionButton
															, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadSwitch
															, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].ReadCase
															)
															, new StateMachineKeyboardDefinition
																(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout
																, KeyboardType.Selection
																)
														)
													);

											}
										}
									}
								}
							}
						}
					}
					// Ok here replaces any failure code returned by the per-case calls above.
					retCode = RetCodes.Ok;
				}
				// An empty name list becomes null, while the user list is left as an empty list.
				if (allUsedPictureNames.Count == 0)
				{
					allUsedPictureNames = null;
				}
			}
			catch (Exception e)
			{
				retCode = WriteException(e);
			}
			return retCode;
		}



	}
}
