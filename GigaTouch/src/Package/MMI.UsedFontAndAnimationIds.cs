/*
 * Collects the font ids and animation ids referenced by the objects of a state machine definition,
 * and keeps a record of which object uses each one. Each collector fills two parallel lists: entry
 * n of the id list belongs to entry n of the users list, and each user record carries the screen
 * id, the item, any owning button, keyboard layout or sub-screen switch and case. The
 * state-machine-level methods walk the screens and the keyboard and container types, and pass each
 * sub-screen case to a case-level overload that appends to the same lists by ref.
 * FilterNonExistingFontId is meant to run on the font lists afterwards: it removes every id that
 * matches a defined font, and every zero id, so only ids with no matching font remain. The
 * animation collectors can scan a state machine chosen by index, a given state machine, or only
 * the screens with a given id.
 */
namespace GigaTouch.Package
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.Contracts;
  using System.Drawing;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Forms;
  using System.Xml.XPath;

  using Infragistics.Documents.Excel;
  using Infragistics.Win;
  using Infragistics.Win.UltraWinGrid;
  using Infragistics.Win.UltraWinGrid.ExcelExport;
  using Infragistics.Win.UltraWinToolbars;
  using VallaNex;

  using GigaTouch.XmlConversion;
  using AUpdaterCommon;
  using GigaTouchSuperUserActivator;
  using System.Windows.Media;
  using GigaTouch.Package;
  using Microsoft.WindowsAPICodePack.Dialogs;
  using System.IO.Compression;
  using Brushes = System.Windows.Media.Brushes;
  using Button = System.Windows.Controls.Button;
  using CheckBox = System.Windows.Controls.CheckBox;
  using DataGrid = System.Windows.Controls.DataGrid;
  using DataGridCell = System.Windows.Controls.DataGridCell;
  using Label = System.Windows.Controls.Label;
  using ListBox = System.Windows.Controls.ListBox;
  using Panel = System.Windows.Controls.Panel;
  using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
  using System.Security;
  using System.Net.NetworkInformation;
  using MessageBox = System.Windows.MessageBox;

  public partial class MMI
  {
    /// <summary>
    /// Walks screens, sub-screen cases, selection keyboards, parameter keyboards and container
    /// types, and appends one id and one matching user record for each object whose FontId is not
    /// -1. The same id appears once per user, so ids are not deduplicated. On success both outputs
    /// are new lists. The id list is replaced by null when nothing was found, while the users list
    /// stays an empty list.
    /// </summary>
    public static GigaTouchGlobal.RetCodes GetAllUsedFontId(MMI pMMI, XmlStateMachine stateMachine, out List<int> allUsedFontIds, out List<StateMachineObjectDefinition> allFontIdUsers)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
      // Out values are set before the try block, so both outputs are null if the state machine is
      // null or an exception occurs before the lists are created.
      allUsedFontIds = null;
      allFontIdUsers = null;

      try
      {
        if (stateMachine != null)
        {
          // These two lists are kept parallel: every Add to one is paired with an Add to the
          // other, so index positions line up for callers and for FilterNonExistingFontId.
          allUsedFontIds = new List<int>();
          allFontIdUsers = new List<StateMachineObjectDefinition>();

          if (stateMachine.Body.Screens != null)
          {
            for (int s = 0; s < stateMachine.Body.Screens.Screens.Count; s++)
            {
              if (stateMachine.Body.Screens.Screens[s].Labels != null)
              {
                for (int o = 0; o < stateMachine.Body.Screens.Screens[s].Labels.Count; o++)
                {
                  // A FontId of -1 is skipped, so only objects that carry a font id of their own
                  // produce an entry.
                  if (stateMachine.Body.Screens.Screens[s].Labels[o].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].Labels[o].FontId);
                    // A screen-level record holds the screen Id and a single item built from the
                    // object's Id, its object type and its ReadSwitch and ReadCase values.
                    allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].Labels[o].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachine.Body.Screens.Screens[s].Labels[o].ReadSwitch, stateMachine.Body.Screens.Screens[s].Labels[o].ReadCase)));
                  }
                }
              }
              if (stateMachine.Body.Screens.Screens[s].DateTimes != null)
              {
                for (int d = 0; d < stateMachine.Body.Screens.Screens[s].DateTimes.Count; d++)
                {
                  if (stateMachine.Body.Screens.Screens[s].DateTimes[d].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].DateTimes[d].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].DateTimes[d].Id, GigaTouchGlobal.PreviewableScreenObject.DateTime, stateMachine.Body.Screens.Screens[s].DateTimes[d].ReadSwitch, stateMachine.Body.Screens.Screens[s].DateTimes[d].ReadCase)));
                  }
                }
              }
              if (stateMachine.Body.Screens.Screens[s].InputBoxes != null)
              {
                for (int ib = 0; ib < stateMachine.Body.Screens.Screens[s].InputBoxes.Count; ib++)
                {
                  if (stateMachine.Body.Screens.Screens[s].InputBoxes[ib].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].InputBoxes[ib].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].InputBoxes[ib].Id, GigaTouchGlobal.PreviewableScreenObject.InputBox, stateMachine.Body.Screens.Screens[s].InputBoxes[ib].ReadSwitch, stateMachine.Body.Screens.Screens[s].InputBoxes[ib].ReadCase)));
                  }
                }
              }
              // LabelChars are scanned separately from Labels and are recorded with the LabelChar
              // object type, so the two can be told apart in the users list.
              if (stateMachine.Body.Screens.Screens[s].LabelChars != null)
              {
                for (int c = 0; c < stateMachine.Body.Screens.Screens[s].LabelChars.Count; c++)
                {
                  if (stateMachine.Body.Screens.Screens[s].LabelChars[c].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].LabelChars[c].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].LabelChars[c].Id, GigaTouchGlobal.PreviewableScreenObject.LabelChar, stateMachine.Body.Screens.Screens[s].LabelChars[c].ReadSwitch, stateMachine.Body.Screens.Screens[s].LabelChars[c].ReadCase)));
                  }
                }
              }
              // A button can contribute several entries: one for its own FontId and one for each
              // of its nested labels that has a font id. For example, a button with FontId 4 and
              // two labels with FontIds 4 and -1 adds two entries, both holding id 4.
              if (stateMachine.Body.Screens.Screens[s].Buttons != null)
              {
                for (int o = 0; o < stateMachine.Body.Screens.Screens[s].Buttons.Count; o++)
                {
                  if (stateMachine.Body.Screens.Screens[s].Buttons[o].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].Buttons[o].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.Screens.Screens[s].Buttons[o].ReadSwitch, stateMachine.Body.Screens.Screens[s].Buttons[o].ReadCase)));
                  }
                  if (stateMachine.Body.Screens.Screens[s].Buttons[o].Labels != null)
                  {
                    for (int k = 0; k < stateMachine.Body.Screens.Screens[s].Buttons[o].Labels.Count; k++)
                    {
                      if (stateMachine.Body.Screens.Screens[s].Buttons[o].Labels[k].FontId != -1)
                      {
                        allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].Buttons[o].Labels[k].FontId);
                        // A nested label's record carries two items, the label first and its
                        // owning button second, so the user can be traced back to the button that
                        // contains it.
                        allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].Buttons[o].Labels[k].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachine.Body.Screens.Screens[s].Buttons[o].Labels[k].ReadSwitch, stateMachine.Body.Screens.Screens[s].Buttons[o].Labels[k].ReadCase), new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.Screens.Screens[s].Buttons[o].ReadSwitch, stateMachine.Body.Screens.Screens[s].Buttons[o].ReadCase)));
                      }
                    }
                  }
                }
              }
              if (stateMachine.Body.Screens.Screens[s].Sliders != null)
              {
                for (int o = 0; o < stateMachine.Body.Screens.Screens[s].Sliders.Count; o++)
                {
                  if (stateMachine.Body.Screens.Screens[s].Sliders[o].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.Screens.Screens[s].Sliders[o].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[s].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[s].Sliders[o].Id, GigaTouchGlobal.PreviewableScreenObject.Slider, stateMachine.Body.Screens.Screens[s].Sliders[o].ReadSwitch, stateMachine.Body.Screens.Screens[s].Sliders[o].ReadCase)));
                  }
                }
              }
              // Each case of each sub-screen switch is passed to the case-level overload along
              // with the switch Id and the screen Id, and that overload appends to the same two
              // lists through ref.
              if (stateMachine.Body.Screens.Screens[s].SubScreenSwitches != null)
              {
                for (int o = 0; o < stateMachine.Body.Screens.Screens[s].SubScreenSwitches.Count; o++)
                {
                  for (int i = 0; i < stateMachine.Body.Screens.Screens[s].SubScreenSwitches[o].Cases.Count; i++)
                  {
                    retVal = MMI.GetAllUsedFontId(pMMI, stateMachine.Body.Screens.Screens[s].SubScreenSwitches[o].Cases[i], stateMachine.Body.Screens.Screens[s].SubScreenSwitches[o].Id, stateMachine.Body.Screens.Screens[s].Id, ref allUsedFontIds, ref allFontIdUsers);
                    // A non-Ok result stops only the loop over the remaining cases of this switch.
                    // Later switches, screens and keyboard sections are still scanned, and the
                    // return code is then set by the assignment after all sections.
                    if (retVal != GigaTouchGlobal.RetCodes.Ok)
                    {
                      break;
                    }
                  }
                }
              }
            }
          }

          // Keyboard records have no screen id. Instead they carry a keyboard definition built
          // from the keyboard type's Layout and KeyboardType.Selection, and selection keyboard
          // buttons use the SelectionButton object type rather than Button.
          if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
          {
            for (int k = 0; k < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; k++)
            {
              if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons != null)
              {
                for (int o = 0; o < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons.Count; o++)
                {
                  if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                  }

                  if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels != null)
                  {
                    for (int j = 0; j < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels.Count; j++)
                    {
                      if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels[j].FontId != -1)
                      {
                        allUsedFontIds.Add(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels[j].FontId);
                        // Here the record holds the label, its owning selection button and the
                        // keyboard definition, in that order.
                        allFontIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels[j].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels[j].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Labels[j].ReadCase), new StateMachineItemDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.SelectionButton, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].ReadSwitch, stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Buttons[o].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[k].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                      }
                    }
                  }
                }
              }
            }
          }

          // Parameter keyboards follow the same pattern as selection keyboards, but their buttons
          // are recorded as Button and the keyboard definition uses KeyboardType.Parameter.
          if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes != null)
          {
            for (int k = 0; k < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; k++)
            {
              if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons != null)
              {
                for (int o = 0; o < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons.Count; o++)
                {
                  if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                  }

                  if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels != null)
                  {
                    for (int j = 0; j < stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels.Count; j++)
                    {
                      if (stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels[j].FontId != -1)
                      {
                        allUsedFontIds.Add(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels[j].FontId);
                        allFontIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels[j].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels[j].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Labels[j].ReadCase), new StateMachineItemDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].ReadSwitch, stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Buttons[o].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes[k].Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                      }
                    }
                  }
                }
              }
            }
          }

          // Container types are recorded with their own Layout, but with the
          // KeyboardType.Parameter tag, the same one used for parameter keyboards.
          if (stateMachine.Body.ContainerTypes.ContainerTypes != null)
          {
            for (int k = 0; k < stateMachine.Body.ContainerTypes.ContainerTypes.Count; k++)
            {
              if (stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons != null)
              {
                for (int o = 0; o < stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons.Count; o++)
                {
                  if (stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].FontId != -1)
                  {
                    allUsedFontIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].FontId);
                    allFontIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[k].Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                  }

                  if (stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels != null)
                  {
                    for (int j = 0; j < stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels.Count; j++)
                    {
                      if (stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels[j].FontId != -1)
                      {
                        allUsedFontIds.Add(stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels[j].FontId);
                        allFontIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels[j].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels[j].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Labels[j].ReadCase), new StateMachineItemDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].ReadSwitch, stateMachine.Body.ContainerTypes.ContainerTypes[k].Buttons[o].ReadCase), new StateMachineKeyboardDefinition(stateMachine.Body.ContainerTypes.ContainerTypes[k].Layout, GigaTouchGlobal.KeyboardType.Parameter)));
                      }
                    }
                  }
                }
              }
            }
          }

          // The return code becomes Ok here once all sections have been walked, whatever the
          // case-level calls returned earlier.
          retVal = GigaTouchGlobal.RetCodes.Ok;
        }

        // Callers can test the id list for null to detect that no fonts are used, but the users
        // list is still an empty list and not null.
        if (allUsedFontIds.Count == 0)
        {
          allUsedFontIds = null;
        }
      }
      catch (Exception e1)
      {
        // Any exception yields the code returned by WriteException. The out lists keep whatever
        // was added before the failure.
        retVal = GigaTouchGlobal.WriteException(e1);
      }

      return retVal;
    }

    /// <summary>
    /// Appends the font users found inside one sub-screen case to lists that the caller has already
    /// created. Only labels, buttons with their nested labels, and sliders are scanned at this
    /// level. Each record is tagged with the screen id, the switch id and the case's ScreenCase
    /// value, so the user can be located within that specific case.
    /// </summary>
    public static GigaTouchGlobal.RetCodes GetAllUsedFontId(MMI pMMI, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId, ref List<int> allUsedFontIds, ref List<StateMachineObjectDefinition> allFontIdUsers)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

      try
      {
        if (stateMachineCase != null)
        {
          // Both lists must already exist. If either is null, nothing is added and the method
          // returns Fail.
          if (allUsedFontIds != null && allFontIdUsers != null)
          {
            if (stateMachineCase.Labels != null)
            {
              for (int o = 0; o < stateMachineCase.Labels.Count; o++)
              {
                if (stateMachineCase.Labels[o].FontId != -1)
                {
                  allUsedFontIds.Add(stateMachineCase.Labels[o].FontId);
                  // Unlike screen-level records, these records also carry switchId and ScreenCase.
                  // This is how a user inside a sub-screen case is told apart from an object
                  // placed directly on the screen.
                  allFontIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Labels[o].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachineCase.Labels[o].ReadSwitch, stateMachineCase.Labels[o].ReadCase), switchId, stateMachineCase.ScreenCase));
                }
              }
            }
            if (stateMachineCase.Buttons != null)
            {
              for (int o = 0; o < stateMachineCase.Buttons.Count; o++)
              {
                if (stateMachineCase.Buttons[o].FontId != -1)
                {
                  allUsedFontIds.Add(stateMachineCase.Buttons[o].FontId);
                  allFontIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachineCase.Buttons[o].ReadSwitch, stateMachineCase.Buttons[o].ReadCase), switchId, stateMachineCase.ScreenCase));
                }
                if (stateMachineCase.Buttons[o].Labels != null)
                {
                  for (int k = 0; k < stateMachineCase.Buttons[o].Labels.Count; k++)
                  {
                    if (stateMachineCase.Buttons[o].Labels[k].FontId != -1)
                    {
                      allUsedFontIds.Add(stateMachineCase.Buttons[o].Labels[k].FontId);
                      // A nested label's record holds the label item followed by its owning button
                      // item, then the switch id and case.
                      allFontIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[o].Labels[k].Id, GigaTouchGlobal.PreviewableScreenObject.Label, stateMachineCase.Buttons[o].Labels[k].ReadSwitch, stateMachineCase.Buttons[o].Labels[k].ReadCase), new StateMachineItemDefinition(stateMachineCase.Buttons[o].Id, GigaTouchGlobal.PreviewableScreenObject.Button, stateMachineCase.Buttons[o].ReadSwitch, stateMachineCase.Buttons[o].ReadCase), switchId, stateMachineCase.ScreenCase));
                    }
                  }
                }
              }
            }
            if (stateMachineCase.Sliders != null)
            {
              for (int s = 0; s < stateMachineCase.Sliders.Count; s++)
              {
                if (stateMachineCase.Sliders[s].FontId != -1)
                {
                  allUsedFontIds.Add(stateMachineCase.Sliders[s].FontId);
                  allFontIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Sliders[s].Id, GigaTouchGlobal.PreviewableScreenObject.Slider, stateMachineCase.Sliders[s].ReadSwitch, stateMachineCase.Sliders[s].ReadCase), switchId, stateMachineCase.ScreenCase));
                }
              }
            }
            // Ok is only reached when the case and both lists are non-null. A null case returns
            // Fail.
            retVal = GigaTouchGlobal.RetCodes.Ok;
          }
        }
      }
      catch (Exception e1)
      {
        retVal = GigaTouchGlobal.WriteException(e1);
      }

      return retVal;
    }

    /// <summary>
    /// Shrinks the parallel lists in place until they hold only the ids that match no defined font,
    /// together with their users. For each defined font, a pass over the lists removes every entry
    /// equal to that font's Id, and every zero entry as well. Example: ids [3,0,7,3] and fonts
    /// {3,5}. The pass for font 3 removes 3, then 0, keeps 7 and removes the last 3, leaving [7].
    /// The pass for font 5 removes nothing, so [7] is the result.
    /// </summary>
    public static GigaTouchGlobal.RetCodes FilterNonExistingFontId(MMI pMMI, ref List<int> allUsedFontIds, ref List<StateMachineObjectDefinition> allFontIdUsers)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
      // j is declared outside the loops because it must be reset to 0 at the start of each font's
      // pass.
      int j = 0;

      try
      {
        if (allUsedFontIds != null && allFontIdUsers != null)
        {
          // If GlobalXml or Fonts is null, or there are no fonts, no pass runs. The lists are then
          // left unchanged, including any zero ids, and the method still returns Ok.
          if (pMMI.GlobalXml != null && pMMI.Fonts != null)
          {
            for (int i = 0; i < pMMI.Fonts.Fonts.Count; i++)
            {
              j = 0;
              while (j < allUsedFontIds.Count)
              {
                // A zero id is dropped on any pass, whichever font is being compared, so zero
                // never survives when at least one font exists.
                if (allUsedFontIds[j] == 0)
                {
                  allUsedFontIds.RemoveAt(j);
                  // The same index is removed from both lists to keep them aligned. j is not
                  // advanced, because the next element shifts into position j.
                  allFontIdUsers.RemoveAt(j);
                }
                else if (pMMI.Fonts.Fonts[i].Id == allUsedFontIds[j])
                {
                  allUsedFontIds.RemoveAt(j);
                  allFontIdUsers.RemoveAt(j);
                }
                else
                {
                  // j only moves forward past an entry that is kept, which keeps the while loop
                  // correct as the list shrinks.
                  j++;
                }
              }
            }
          }
        }
        // Ok is also returned when either list is null and nothing was filtered.
        retVal = GigaTouchGlobal.RetCodes.Ok;
      }
      catch (Exception e1)
      {
        retVal = GigaTouchGlobal.WriteException(e1);
      }

      return retVal;
    }

    /// <summary>
    /// Picks the state machine to scan and returns its FileName in checkedStateMachineName together
    /// with the animation id lists from the state-machine overload.
    /// </summary>
    public static GigaTouchGlobal.RetCodes GetAllUsedAnimationId(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<int> allUsedAnimationIds, out List<StateMachineObjectDefinition> allAnimationIdUsers)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
      allUsedAnimationIds = null;
      allAnimationIdUsers = null;
      checkedStateMachineName = "";

      try
      {
        // An index of -1 selects the single StateMachineXml. Any other index selects an entry of
        // stateMachinesXml.
        if (stateMachineToCheckIndex == -1)
        {
          if (pMMI.StateMachineXml != null)
          {
            checkedStateMachineName = pMMI.StateMachineXml.FileName;
            retVal = GetAllUsedAnimationId(pMMI, pMMI.StateMachineXml, out allUsedAnimationIds, out allAnimationIdUsers);
          }
        }
        else
        {
          // If the selected source is missing or the index is not below Count, nothing is scanned:
          // the result stays Fail, the name stays empty and both lists stay null.
          if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
          {
            checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
            retVal = GetAllUsedAnimationId(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedAnimationIds, out allAnimationIdUsers);
          }
        }
      }
      catch (Exception e1)
      {
        retVal = GigaTouchGlobal.WriteException(e1);
      }

      return retVal;
    }

    /// <summary>
    /// Collects animation ids from the AnimationBoxes of every screen and from each sub-screen
    /// case, using the same parallel-list and -1 conventions as the font collector. Only animation
    /// boxes are examined: keyboards and container types are not scanned here.
    /// </summary>
    public static GigaTouchGlobal.RetCodes GetAllUsedAnimationId(MMI pMMI, XmlStateMachine stateMachine, out List<int> allUsedAnimationIds, out List<StateMachineObjectDefinition> allAnimationIdUsers)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
      allUsedAnimationIds = null;
      allAnimationIdUsers = null;

      try
      {
        if (stateMachine != null)
        {
          allUsedAnimationIds = new List<int>();
          allAnimationIdUsers = new List<StateMachineObjectDefinition>();

          if (stateMachine.Body.Screens != null)
          {
            for (int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
            {
              if (stateMachine.Body.Screens.Screens[i].AnimationBoxes != null)
              {
                for (int j = 0; j < stateMachine.Body.Screens.Screens[i].AnimationBoxes.Count; j++)
                {
                  // An AnimationId of -1 is skipped, so only boxes with an assigned animation are
                  // recorded.
                  if (stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].AnimationId != -1)
                  {
                    allUsedAnimationIds.Add(stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].AnimationId);
                    allAnimationIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].Id, GigaTouchGlobal.PreviewableScreenObject.AnimationBox, stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].ReadSwitch, stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].ReadCase)));
                  }
                }
              }

              if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
              {
                for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; k++)
                {
                  for (int j2 = 0; j2 < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[k].Cases.Count; j2++)
                  {
                    // Each case is handed to the case-level animation overload with the switch Id
                    // and screen Id, and that overload appends to the same lists through ref.
                    retVal = GetAllUsedAnimationId(pMMI, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[k].Cases[j2], stateMachine.Body.Screens.Screens[i].SubScreenSwitches[k].Id, stateMachine.Body.Screens.Screens[i].Id, ref allUsedAnimationIds, ref allAnimationIdUsers);
                    // A failing case stops only the remaining cases of this switch. The assignment
                    // after the scan still sets the return code to Ok.
                    if (retVal != GigaTouchGlobal.RetCodes.Ok)
                    {
                      break;
                    }
                  }
                }
              }
            }
          }

          retVal = GigaTouchGlobal.RetCodes.Ok;
        }

        // As with fonts, an empty id list becomes null while the users list stays empty.
        if (allUsedAnimationIds.Count == 0)
        {
          allUsedAnimationIds = null;
        }
      }
      catch (Exception e1)
      {
        retVal = GigaTouchGlobal.WriteException(e1);
      }

      return retVal;
    }

    /// <summary>
    /// Same as the previous overload, but restricted to screens whose Id equals targetScreenId. If
    /// several screens share that Id, all of them are scanned. If none match, the method returns Ok
    /// with a null id list and an empty users list.
    /// </summary>
    public static GigaTouchGlobal.RetCodes GetAllUsedAnimationId(MMI pMMI, XmlStateMachine stateMachine, int targetScreenId, out List<int> allUsedAnimationIds, out List<StateMachineObjectDefinition> allAnimationIdUsers)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;
      allUsedAnimationIds = null;
      allAnimationIdUsers = null;

      try
      {
        if (stateMachine != null)
        {
          allUsedAnimationIds = new List<int>();
          allAnimationIdUsers = new List<StateMachineObjectDefinition>();

          if (stateMachine.Body.Screens != null)
          {
            for (int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
            {
              // Screens with a different Id are skipped entirely, including their sub-screen
              // switches.
              if (targetScreenId == stateMachine.Body.Screens.Screens[i].Id)
              {
                if (stateMachine.Body.Screens.Screens[i].AnimationBoxes != null)
                {
                  for (int j = 0; j < stateMachine.Body.Screens.Screens[i].AnimationBoxes.Count; j++)
                  {
                    if (stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].AnimationId != -1)
                    {
                      allUsedAnimationIds.Add(stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].AnimationId);
                      allAnimationIdUsers.Add(new StateMachineObjectDefinition(stateMachine.Body.Screens.Screens[i].Id, new StateMachineItemDefinition(stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].Id, GigaTouchGlobal.PreviewableScreenObject.AnimationBox, stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].ReadSwitch, stateMachine.Body.Screens.Screens[i].AnimationBoxes[j].ReadCase)));
                    }
                  }
                }

                if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
                {
                  for (int k = 0; k < stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; k++)
                  {
                    for (int j2 = 0; j2 < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[k].Cases.Count; j2++)
                    {
                      // Sub-screen cases of the matching screen are gathered through the same
                      // case-level overload, so the results have the same shape as a full scan
                      // limited to this screen.
                      retVal = GetAllUsedAnimationId(pMMI, stateMachine.Body.Screens.Screens[i].SubScreenSwitches[k].Cases[j2], stateMachine.Body.Screens.Screens[i].SubScreenSwitches[k].Id, stateMachine.Body.Screens.Screens[i].Id, ref allUsedAnimationIds, ref allAnimationIdUsers);
                      if (retVal != GigaTouchGlobal.RetCodes.Ok)
                      {
                        break;
                      }
                    }
                  }
                }
              }
            }
          }

          retVal = GigaTouchGlobal.RetCodes.Ok;
        }

        if (allUsedAnimationIds.Count == 0)
        {
          allUsedAnimationIds = null;
        }
      }
      catch (Exception e1)
      {
        retVal = GigaTouchGlobal.WriteException(e1);
      }

      return retVal;
    }
  }
}
