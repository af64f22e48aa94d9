/*
 * Collects the text (message) ids and selection ids that an MMI's state machine refers to, and
 * then prunes from such id lists every id that has a message definition. Each collector fills a
 * pair of lists kept in step by index: for every id added, a StateMachineObjectDefinition
 * describing the referencing object is added to the second list, so entry n in both lists belongs
 * together. The two FilterNonExistingMessageId overloads remove entries from both lists at the
 * same index, so they rely on that pairing. Every method returns RetCodes.Fail until its guards
 * pass and turns any exception into the code returned by WriteException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
  /// <summary>Clase que gestiona un MMI completo</summary>
  public partial class MMI
  {
    #region Métodos públicos

    /// <summary>Obtener todos los ids que son usados en el documento</summary>
    /// <param name="stateMachineCase">Case de los switches</param>
    /// <param name="allUsedTextIds">Todos los ids usados</param>
    /// <returns>Código de retorno</returns>
    public static RetCodes GetAllUsedMessageId(MMI pMMI, XmlStateMachine_SubScreenCase stateMachineCase, int switchId, int screenId,
                                               ref List<int> allUsedTextIds, ref List<StateMachineObjectDefinition> allTextIdUsers)
    {
      // Starts as Fail so that a null case or a null list returns Fail without touching either
      // list.
      RetCodes retValue = RetCodes.Fail;
      try
      {
        // The lists are only appended to and never cleared, so a caller can pass the same pair for
        // many cases and switches and accumulate the results; if any of the three inputs is null
        // nothing is added.
        if (stateMachineCase != null && allUsedTextIds != null && allTextIdUsers != null)
        {
          #region Labels
          // A null Labels collection just skips the label section; the buttons and sliders are
          // still scanned.
          if (stateMachineCase.Labels != null)
          {
            for (int i = 0; i < stateMachineCase.Labels.Count; i++)
            {
              // TextId
              if (stateMachineCase.Labels[i].TextId != -1)
              {
                // -1 marks "no text". Each id added is matched by a user entry that records the
                // label's Id, the Label object kind, its ReadSwitch and ReadCase, plus the
                // switchId, the case's ScreenCase and the screenId passed in.
                allUsedTextIds.Add(stateMachineCase.Labels[i].TextId);
                allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Labels[i].Id, PreviewableScreenObject.Label, stateMachineCase.Labels[i].ReadSwitch, stateMachineCase.Labels[i].ReadCase),
                  switchId, stateMachineCase.ScreenCase));
              }
              // FirstBanner     Ids
              if (stateMachineCase.Labels[i].GTFirstBannerId != -1 && stateMachineCase.Labels[i].GTLastBannerId != -1 &&
                  stateMachineCase.Labels[i].GTFirstBannerId < stateMachineCase.Labels[i].GTLastBannerId)
              {
                // The banner range is inclusive at both ends. For example, first 10 and last 12
                // add ids 10, 11 and 12, each with an identical user entry for the same label. The
                // guard needs first strictly below last, so equal bounds add nothing, and -1 at
                // either end skips the range.
                for (int ii = stateMachineCase.Labels[i].GTFirstBannerId; ii <= stateMachineCase.Labels[i].GTLastBannerId; ii++)
                {
                  allUsedTextIds.Add(ii);
                  allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Labels[i].Id, PreviewableScreenObject.Label, stateMachineCase.Labels[i].ReadSwitch, stateMachineCase.Labels[i].ReadCase),
                    switchId, stateMachineCase.ScreenCase));
                }
              }
            }
          }
          #endregion
          #region Buttons
          // A button can add up to two ids of its own (TextId and TextIdCaps) plus the ids of
          // every label nested inside it.
          if (stateMachineCase.Buttons != null)
          {
            for (int i = 0; i < stateMachineCase.Buttons.Count; i++)
            {
              // TextId
              if (stateMachineCase.Buttons[i].TextId != -1)
              {
                // If both TextId and TextIdCaps are set, the same button appears twice in the
                // users list, once for each id. Duplicates are kept, not merged.
                allUsedTextIds.Add(stateMachineCase.Buttons[i].TextId);
                allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[i].Id, PreviewableScreenObject.Button, stateMachineCase.Buttons[i].ReadSwitch, stateMachineCase.Buttons[i].ReadCase),
                  switchId, stateMachineCase.ScreenCase));
              }
              // TextIdCaps
              if (stateMachineCase.Buttons[i].TextIdCaps != -1)
              {
                // The caps text id is recorded with the same button description as the plain text
                // id, so the two entries can only be told apart by the id value.
                allUsedTextIds.Add(stateMachineCase.Buttons[i].TextIdCaps);
                allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[i].Id, PreviewableScreenObject.Button, stateMachineCase.Buttons[i].ReadSwitch, stateMachineCase.Buttons[i].ReadCase),
                  switchId, stateMachineCase.ScreenCase));
              }
              // Label
              if (stateMachineCase.Buttons[i].Labels != null)
              {
                // For labels nested in a button, the user entry carries two item definitions: the
                // label itself and the parent button. This lets a reference be traced to the
                // containing button.
                for (int ii = 0; ii < stateMachineCase.Buttons[i].Labels.Count; ii++)
                {
                  // TextId
                  if (stateMachineCase.Buttons[i].Labels[ii].TextId != -1)
                  {
                    // The nested label's own text id, recorded with both the label and its parent
                    // button.
                    allUsedTextIds.Add(stateMachineCase.Buttons[i].Labels[ii].TextId);
                    allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[i].Labels[ii].Id, PreviewableScreenObject.Label, stateMachineCase.Buttons[i].Labels[ii].ReadSwitch, stateMachineCase.Buttons[i].Labels[ii].ReadCase),
                      new StateMachineItemDefinition(stateMachineCase.Buttons[i].Id, PreviewableScreenObject.Button, stateMachineCase.Buttons[i].ReadSwitch, stateMachineCase.Buttons[i].ReadCase), switchId, stateMachineCase.ScreenCase));
                  }
                  // SelectionName
                  if (stateMachineCase.Buttons[i].Labels[ii].SelectionNameTextId != -1)
                  {
                    // The selection-name text of a nested label counts as a used text id as well,
                    // with the same label-plus-button description.
                    allUsedTextIds.Add(stateMachineCase.Buttons[i].Labels[ii].SelectionNameTextId);
                    allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[i].Labels[ii].Id, PreviewableScreenObject.Label, stateMachineCase.Buttons[i].Labels[ii].ReadSwitch, stateMachineCase.Buttons[i].Labels[ii].ReadCase),
                      new StateMachineItemDefinition(stateMachineCase.Buttons[i].Id, PreviewableScreenObject.Button, stateMachineCase.Buttons[i].ReadSwitch, stateMachineCase.Buttons[i].ReadCase), switchId, stateMachineCase.ScreenCase));
                  }
                  // FirstBanner     Ids
                  if (stateMachineCase.Buttons[i].Labels[ii].GTFirstBannerId != -1 && stateMachineCase.Buttons[i].Labels[ii].GTLastBannerId != -1 &&
                      stateMachineCase.Buttons[i].Labels[ii].GTFirstBannerId < stateMachineCase.Buttons[i].Labels[ii].GTLastBannerId)
                  {
                    // Same inclusive range rule as for top-level labels. Every id from first to
                    // last is added, each paired with the nested label and its button.
                    for (int iii = stateMachineCase.Buttons[i].Labels[ii].GTFirstBannerId; iii <= stateMachineCase.Buttons[i].Labels[ii].GTLastBannerId; iii++)
                    {
                      allUsedTextIds.Add(iii);
                      allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Buttons[i].Labels[ii].Id, PreviewableScreenObject.Label, stateMachineCase.Buttons[i].Labels[ii].ReadSwitch, stateMachineCase.Buttons[i].Labels[ii].ReadCase),
                        new StateMachineItemDefinition(stateMachineCase.Buttons[i].Id, PreviewableScreenObject.Button, stateMachineCase.Buttons[i].ReadSwitch, stateMachineCase.Buttons[i].ReadCase), switchId, stateMachineCase.ScreenCase));
                    }
                  }
                }
              }
            }
          }
          #endregion
          #region Sliders
          // Sliders add their minimum and maximum text ids, tagged with the Slider object kind. A
          // slider with both set yields two entries.
          if (stateMachineCase.Sliders != null)
          {
            for (int i = 0; i < stateMachineCase.Sliders.Count; i++)
            {
              // MinimumId
              if (stateMachineCase.Sliders[i].MinimumId != -1)
              {
                // A MinimumId of -1 means the slider has no minimum text and adds nothing.
                allUsedTextIds.Add(stateMachineCase.Sliders[i].MinimumId);
                allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Sliders[i].Id, PreviewableScreenObject.Slider, stateMachineCase.Sliders[i].ReadSwitch, stateMachineCase.Sliders[i].ReadCase),
                  switchId, stateMachineCase.ScreenCase));
              }
              // MaximumId
              if (stateMachineCase.Sliders[i].MaximumId != -1)
              {
                // A MaximumId of -1 likewise adds nothing. A slider whose MinimumId and MaximumId
                // are equal and not -1 still adds that id twice.
                allUsedTextIds.Add(stateMachineCase.Sliders[i].MaximumId);
                allTextIdUsers.Add(new StateMachineObjectDefinition(screenId, new StateMachineItemDefinition(stateMachineCase.Sliders[i].Id, PreviewableScreenObject.Slider, stateMachineCase.Sliders[i].ReadSwitch, stateMachineCase.Sliders[i].ReadCase),
                  switchId, stateMachineCase.ScreenCase));
              }
            }
          }
          #endregion
          // Reached only when the guards passed. An exception part way through leaves the entries
          // already added in the caller's lists.
          retValue = RetCodes.Ok;
        }
      }
      catch (Exception e)
      {
        // The return code is whatever WriteException reports, not a fixed failure value.
        retValue = WriteException(e);
      }
      return retValue;
    }

    /// <summary>Trova tutti gli id utilizzati dal MMI</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="allUsedSelectionIds">ids utilizzati</param>
    /// <param name="allSelectionIdUsers">riferimenti agli ids utilizzati</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes GetAllUsedSelectionId(MMI pMMI, out List<int> allUsedSelectionIds, out List<StateMachineObjectDefinition> allSelectionIdUsers)
    {
      // Both out lists must be assigned on every path, so they start null and get fresh lists only
      // when pMMI is non-null.
      RetCodes retValue = RetCodes.Fail;
      // Holds the value returned by GetSelectionId for the current button before it is stored.
      int      ind = -1;
      allUsedSelectionIds = null;
      allSelectionIdUsers = null;
      try
      {
        // The whole search and the Ok result depend on having an MMI to read from.
        if (pMMI != null)
        {
          allUsedSelectionIds = new List<int>();
          allSelectionIdUsers = new List<StateMachineObjectDefinition>();

          #region Selections
          // Ricerca nei SelectionKeyboardTypes
          if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
          {
            // Scans every selection keyboard type in the state machine, whatever screen uses it.
            // The screen overload below limits this to the layouts of one screen.
            for (int ikeyType = 0; ikeyType < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; ikeyType++)
            {
              if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons != null)
              {
                for (int iselButtId = 0; iselButtId < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons.Count; iselButtId++)
                {
                  // Buttons with Id -1 are skipped and produce no entry in either list.
                  if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id != -1)
                  {
                    // The id list stores GetSelectionId's result for the button id, not the button
                    // id itself, while the user entry keeps the raw button Id. Compare
                    // GetAllUsedSelectionButtonId, which stores the raw id in both.
                    ind = GetSelectionId(pMMI, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id);
                    allUsedSelectionIds.Add(ind);
                    // The user entry describes a SelectionButton with its ReadSwitch and ReadCase,
                    // plus the keyboard's Layout with KeyboardType.Selection. It carries no screen
                    // or switch, unlike the text-id entries.
                    allSelectionIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id, PreviewableScreenObject.SelectionButton,
                      pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadSwitch, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadCase),
                      new StateMachineKeyboardDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                  }
                }
              }
            }
          }
          #endregion
          // Ok is set before the empty check, so an MMI with no selection buttons still returns
          // Ok.
          retValue = RetCodes.Ok;
        }
        // An empty result is returned as a null id list, while the users list stays an empty list.
        // Callers should test the id list for null rather than check Count.
        if (allUsedSelectionIds.Count == 0)
        {
          allUsedSelectionIds = null;
        }
      }
      catch (Exception e)
      {
        // The exception is reported through WriteException and its code is returned.
        retValue = WriteException(e);
      }
      return retValue;
    }

    /// <summary>Trova tutti gli id utilizzati da una determinata screen</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="targetScreenId">id della screen</param>
    /// <param name="allUsedSelectionIds">ids utilizzati</param>
    /// <param name="allSelectionIdUsers">riferimenti agli ids utilizzati</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes GetAllUsedSelectionId(MMI pMMI, int targetScreenId, out List<int> allUsedSelectionIds, out List<StateMachineObjectDefinition> allSelectionIdUsers)
    {
      // Works like the MMI-wide overload but first collects the layouts of the selection keyboards
      // on the target screen, then keeps only keyboard types with one of those layouts.
      RetCodes retValue     = RetCodes.Fail;
      // Stays null unless the target screen has at least one selection keyboard. A null value
      // skips the keyboard search entirely.
      List<int> allLayoutId = null;
      allUsedSelectionIds = null;
      allSelectionIdUsers = null;
      try
      {
        if (pMMI != null)
        {
          allUsedSelectionIds = new List<int>();
          allSelectionIdUsers = new List<StateMachineObjectDefinition>();

          #region Individuazione layout utilizzati dalla screen
          if (pMMI.Screens != null)
          {
            // Linear search for the screen whose Id equals targetScreenId. The break below stops
            // at the first match, so any later screen with the same Id is ignored.
            for (int iscreen = 0; iscreen < pMMI.Screens.Screens.Count; iscreen++)
            {
              if (pMMI.Screens.Screens[iscreen].Id == targetScreenId)
              {
                // A matching screen with no selection keyboards ends the search with allLayoutId
                // still null, so the result is empty.
                if (pMMI.Screens.Screens[iscreen].SelectionKeyboards == null) { break; }
                for (int ikeybKey = 0; ikeybKey < pMMI.Screens.Screens[iscreen].SelectionKeyboards.Count; ikeybKey++)
                {
                  if (allLayoutId == null) { allLayoutId = new List<int>(); }
                  // Layouts may repeat here; this is harmless because the list is only used
                  // through Contains.
                  allLayoutId.Add(pMMI.Screens.Screens[iscreen].SelectionKeyboards[ikeybKey].Layout);
                }
                break;
              }
            }
            #endregion
            // Ricerca nei SelectionKeyboardTypes
            if (allLayoutId != null && pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
            {
              for (int ikeyType = 0; ikeyType < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; ikeyType++)
              {
                // Only keyboard types whose Layout belongs to the screen are scanned. For example,
                // if the screen has keyboards with layouts 2 and 5, a keyboard type with layout 3
                // adds nothing.
                if (allLayoutId.Contains(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Layout))
                {
                  if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons != null)
                  {
                    for (int iselButtId = 0; iselButtId < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons.Count; iselButtId++)
                    {
                      if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id != -1)
                      {
                        GetSelectionId(pMMI, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id);
                        // As in the MMI-wide overload, the stored id is GetSelectionId's result
                        // for the button id, and the user entry keeps the raw Id.
                        allUsedSelectionIds.Add(GetSelectionId(pMMI, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id));
                        allSelectionIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id, PreviewableScreenObject.SelectionButton,
                          pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadSwitch, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadCase),
                          new StateMachineKeyboardDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                      }
                    }
                  }
                }
              }
            }
          }
          // Ok is returned even when no screen matched targetScreenId. In that case the id list
          // comes back null and the users list empty.
          retValue = RetCodes.Ok;
        }
        // An empty id list becomes null, the same convention as the other collectors.
        if (allUsedSelectionIds.Count == 0)
        {
          allUsedSelectionIds = null;
        }
      }
      catch (Exception e)
      {
        retValue = WriteException(e);
      }
      return retValue;
    }


    /// <summary>Ottieni tutti gli id selezione associate alle terne precedentemente utilizzate dal MMI</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="allUsedSelectionIds">id selezioni nella screen e layout corrente</param>
    /// <param name="oldTriadId">id della terna precedente</param>
    /// <param name="allSelectionIdConnectedWithOldTriadId"> id selezioni connesse alle terne precedenti</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes GetAllSelectionIdConnectedWithOldTriadId(MMI pMMI, List<int> allUsedSelectionIds, int oldTriadId, out List<int> allSelectionIdConnectedWithOldTriadId)
    {
      // Fail is returned unless the guard below passes.
      RetCodes retValue     = RetCodes.Fail;
      // The out list is null until the guard passes, and it is set back to null when nothing
      // matches.
      allSelectionIdConnectedWithOldTriadId = null;
      try
      {
        // The match below uses only oldTriadId and each selection's PictureId. The contents of
        // allUsedSelectionIds are not consulted beyond the null test.
        if (allUsedSelectionIds != null &&  pMMI.SelectionsXml != null && pMMI.SelectionsXml.Body != null && allUsedSelectionIds != null)
        {
          allSelectionIdConnectedWithOldTriadId = new List<int>();

          // With a positive offset, two picture ids are related when they have the same remainder
          // modulo the offset. For example, with offset 1000 and oldTriadId 2017 the remainder is
          // 17, so selections with PictureId 17, 1017 or 3017 match. Keeping the modulo inside
          // this branch avoids a division by zero when the offset is 0.
          if (pMMI.DrinkTriadIdKeyboardOffset > 0)
          {
            for (int i = 0; i < pMMI.Selections.Selections.Count; i++)
            {
              if (pMMI.Selections.Selections[i].PictureId % pMMI.DrinkTriadIdKeyboardOffset == oldTriadId % pMMI.DrinkTriadIdKeyboardOffset)
              {
                // The result holds the selection's Id, not its PictureId, so callers get selection
                // ids ready to look up.
                allSelectionIdConnectedWithOldTriadId.Add(pMMI.Selections.Selections[i].Id);
              }
            }
          }
          else
          {
            // With an offset of zero or less, only an exact PictureId match counts.
            for (int i = 0; i < pMMI.Selections.Selections.Count; i++)
            {
              // Exact match: only selections whose PictureId equals oldTriadId are collected.
              if (pMMI.Selections.Selections[i].PictureId == oldTriadId)
              {
                allSelectionIdConnectedWithOldTriadId.Add(pMMI.Selections.Selections[i].Id);
              }
            }
          }
          // Ok is set once the list has been built, whether or not anything matched.
          retValue = RetCodes.Ok;
        }
        // No matches yields a null list rather than an empty one, consistent with the other
        // getters in this class.
        if (allSelectionIdConnectedWithOldTriadId.Count == 0)
        {
          allSelectionIdConnectedWithOldTriadId = null;
        }
      }
      catch (Exception e)
      {
        retValue = WriteException(e);
      }
      return retValue;
    }

    /// <summary>Ottieni tutti gli id delle selectionbuttons utilizzate dal MMI</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="allUsedSelectionButtonIds">ids utilizzati</param>
    /// <param name="allSelectionButtonIdUsers">riferimenti agli ids utilizzati</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes GetAllUsedSelectionButtonId(MMI pMMI, out List<int> allUsedSelectionButtonIds,
                                                       out List<StateMachineObjectDefinition> allSelectionButtonIdUsers)
    {
      // Same scan as the MMI-wide GetAllUsedSelectionId, but the stored ids are the raw button
      // ids, so each id equals the Id in its paired user entry.
      RetCodes retValue = RetCodes.Fail;
      allUsedSelectionButtonIds = null;
      allSelectionButtonIdUsers = null;
      try
      {
        // Without an MMI both outs stay null and no scan runs.
        if (pMMI != null)
        {
          allUsedSelectionButtonIds = new List<int>();
          allSelectionButtonIdUsers = new List<StateMachineObjectDefinition>();
          #region SelectionButtons
          // Ricerca nei SelectionKeyboardTypes
          if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
          {
            // Every selection keyboard type in the state machine is scanned, not just those of one
            // screen.
            for (int ikeyType = 0; ikeyType < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; ikeyType++)
            {
              if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons != null)
              {
                for (int iselButtId = 0; iselButtId < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons.Count; iselButtId++)
                {
                  if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id != -1)
                  {
                    // The raw button Id is stored with no GetSelectionId mapping, so the same
                    // button on two keyboard types appears twice.
                    allUsedSelectionButtonIds.Add(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id);
                    // The user entry pairs the SelectionButton item with the keyboard's Layout and
                    // Selection keyboard type, matching the entry added to the id list at the same
                    // index.
                    allSelectionButtonIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id, PreviewableScreenObject.SelectionButton,
                      pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadSwitch, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadCase),
                      new StateMachineKeyboardDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                  }
                }
              }
            }
          }
          #endregion
          // Ok does not depend on finding any button.
          retValue = RetCodes.Ok;
        }
        // An empty id list is turned into null while the users list stays empty.
        if (allUsedSelectionButtonIds.Count == 0)
        {
          allUsedSelectionButtonIds = null;
        }
      }
      catch (Exception e)
      {
        retValue = WriteException(e);
      }
      return retValue;
    }

    /// <summary>Ottieni tutti gli id delle selection buttons utilizzate da una determinata screen</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="targetScreenId">id della screen</param>
    /// <param name="allUsedSelectionButtonIds">ids utilizzati</param>
    /// <param name="allSelectionButtonIdUsers">riferimenti agli ids utilizzati</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes GetAllUsedSelectionButtonId(MMI pMMI, int targetScreenId, out List<int> allUsedSelectionButtonIds,
                                                       out List<StateMachineObjectDefinition> allSelectionButtonIdUsers)
    {
      // The screen-filtered counterpart of the overload above. It uses the same layout lookup as
      // the screen version of GetAllUsedSelectionId but stores raw button ids.
      RetCodes retValue     = RetCodes.Fail;
      // Null until the target screen yields at least one selection keyboard layout; null means
      // nothing is collected.
      List<int> allLayoutId = null;
      allUsedSelectionButtonIds = null;
      allSelectionButtonIdUsers = null;
      try
      {
        if (pMMI != null)
        {
          allUsedSelectionButtonIds = new List<int>();
          allSelectionButtonIdUsers = new List<StateMachineObjectDefinition>();

          #region Individuazione layout utilizzati dalla screen
          if (pMMI.Screens != null)
          {
            for (int iscreen = 0; iscreen < pMMI.Screens.Screens.Count; iscreen++)
            {
              // Stops at the first screen with the requested Id, as the break below shows.
              if (pMMI.Screens.Screens[iscreen].Id == targetScreenId)
              {
                // A matched screen without selection keyboards ends the search and leaves the
                // result empty.
                if (pMMI.Screens.Screens[iscreen].SelectionKeyboards == null) { break; }
                for (int ikeybKey = 0; ikeybKey < pMMI.Screens.Screens[iscreen].SelectionKeyboards.Count; ikeybKey++)
                {
                  if (allLayoutId == null) { allLayoutId = new List<int>(); }
                  // Collects each keyboard's Layout for the Contains filter below.
                  allLayoutId.Add(pMMI.Screens.Screens[iscreen].SelectionKeyboards[ikeybKey].Layout);
                }
                break;
              }
            }
            #endregion
            
            #region SelectionButtons
            // Ricerca nei SelectionKeyboardTypes
            if (allLayoutId != null && pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
            {
              for (int ikeyType = 0; ikeyType < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; ikeyType++)
              {
                // Keyboard types whose Layout is not used on the screen are skipped with all their
                // buttons.
                if (allLayoutId.Contains(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Layout))
                {
                  if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons != null)
                  {
                    for (int iselButtId = 0; iselButtId < pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons.Count; iselButtId++)
                    {
                      if (pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id != -1)
                      {
                        // Raw button id, same as in the MMI-wide overload; -1 ids were filtered
                        // just above.
                        allUsedSelectionButtonIds.Add(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id);
                        allSelectionButtonIdUsers.Add(new StateMachineObjectDefinition(new StateMachineItemDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].Id, PreviewableScreenObject.SelectionButton,
                          pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadSwitch, pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Buttons[iselButtId].ReadCase),
                          new StateMachineKeyboardDefinition(pMMI.StateMachineXml.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[ikeyType].Layout, GigaTouchGlobal.KeyboardType.Selection)));
                      }
                    }
                  }
                }
              }
            }
            #endregion
          }
          // Ok even if the screen was not found or has no matching buttons.
          retValue = RetCodes.Ok;
        }
        // Empty results return a null id list alongside an empty users list.
        if (allUsedSelectionButtonIds.Count == 0)
        {
          allUsedSelectionButtonIds = null;
        }
      }
      catch (Exception e)
      {
        retValue = WriteException(e);
      }
      return retValue;
    }

    /// <summary>Filtra gli id che non esistono nei file xml dei messaggi</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="allUsedTextIds">ids totali utilizzati</param>
    /// <param name="allTextIdUsers">riferimenti agli ids totali utilizzati</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes FilterNonExistingMessageId(MMI pMMI, ref List<int> allUsedTextIds, ref List<StateMachineObjectDefinition> allTextIdUsers)
    {
      // The index into the id list is reset for each message.
      RetCodes retValue = RetCodes.Fail;
      int      i        = 0;
      try
      {
        // Removes from the id list every id that has a message in the TS set, and then in the VM
        // set, together with the paired entry at the same index, so only ids with no message
        // definition remain. The TS pass runs only when both lists and the TS XML body are
        // present.
        if (allUsedTextIds != null && allTextIdUsers != null && pMMI.MessagesTSXml != null && pMMI.MessagesTSXml.Body != null)
        {
          // Each message is checked against the whole remaining list, so the cost is messages
          // times ids. For example, ids [5, 7, 5, 9] and a TS message with Id 5 leave [7, 9], and
          // both entries for 5 are dropped from the users list too.
          for (int im = 0; im < pMMI.MessagesTS.Messages.Count; im++)
          {
            i = 0;
            // The index is advanced only when nothing was removed, because RemoveAt shifts the
            // next element into position i. Advancing after a removal would skip that element.
            while (i < allUsedTextIds.Count)
            {
              if (pMMI.MessagesTS.Messages[im].Id == allUsedTextIds[i])
              {
                allUsedTextIds.RemoveAt(i);
                // Removing from both lists at the same index keeps the id–user pairing intact.
                // This relies on both lists having the same length and order, as the collectors
                // produce them.
                allTextIdUsers.RemoveAt(i);
              }
              else
              {
                i++;
              }
            }
          }
        }
        // The VM pass has its own guard and runs whether or not the TS pass ran, so an id defined
        // in either message set is dropped.
        if (pMMI.MessagesVMXml != null && pMMI.MessagesVMXml.Body != null)
        {
          for (int im = 0; im < pMMI.MessagesVM.Messages.Count; im++)
          {
            i = 0;
            while (i < allUsedTextIds.Count)
            {
              // Same removal as in the TS pass, now against the VM message ids.
              if (pMMI.MessagesVM.Messages[im].Id == allUsedTextIds[i])
              {
                allUsedTextIds.RemoveAt(i);
                allTextIdUsers.RemoveAt(i);
              }
              else
              {
                i++;
              }
            }
          }
        }
        // Ok is returned whether none, one or both passes ran.
        retValue = RetCodes.Ok;
      }
      catch (Exception e)
      {
        // Exceptions, for example from an absent message collection, are reported through
        // WriteException.
        retValue = WriteException(e);
      }
      return retValue;
    }

    /// <summary>Filtra gli id che non esistono nei file xml dei messaggi</summary>
    /// <param name="pMMI">MMI di riferimento</param>
    /// <param name="allUsedTextIds">ids totali utilizzati</param>
    /// <param name="allTextIdUsers">riferimenti agli ids totali utilizzati</param>
    /// <returns>Codice di ritorno</returns>
    public static RetCodes FilterNonExistingMessageId(MMI pMMI, ref List<int> allUsedTextIds, ref List<int> allTextIdUsers)
    {
      // Same algorithm as the overload above, but the second list holds ints. It must still run in
      // step with the id list, since entries are removed from both at the same index.
      RetCodes retValue = RetCodes.Fail;
      int i             = 0;
      try
      {
        // The TS pass needs both lists and the TS XML body.
        if (allUsedTextIds != null && allTextIdUsers != null && pMMI.MessagesTSXml != null && pMMI.MessagesTSXml.Body != null)
        {
          for (int im = 0; im < pMMI.MessagesTS.Messages.Count; im++)
          {
            // Restart at the front of the list for each message id.
            i = 0;
            while (i < allUsedTextIds.Count)
            {
              // Removing every occurrence of the message id leaves only ids with no TS message.
              if (pMMI.MessagesTS.Messages[im].Id == allUsedTextIds[i])
              {
                allUsedTextIds.RemoveAt(i);
                allTextIdUsers.RemoveAt(i);
              }
              else
              {
                // Advance only when the current entry stays, so shifted elements are not skipped.
                i++;
              }
            }
          }
        }
        // The VM pass is guarded separately from the TS pass.
        if (pMMI.MessagesVMXml != null && pMMI.MessagesVMXml.Body != null)
        {
          for (int im = 0; im < pMMI.MessagesVM.Messages.Count; im++)
          {
            i = 0;
            while (i < allUsedTextIds.Count)
            {
              // Matching VM ids are removed, again at the same index in both lists.
              if (pMMI.MessagesVM.Messages[im].Id == allUsedTextIds[i])
              {
                allUsedTextIds.RemoveAt(i);
                allTextIdUsers.RemoveAt(i);
              }
              else
              {
                // Same index rule as in the TS loop.
                i++;
              }
            }
          }
        }
        // Ok regardless of how many entries were removed.
        retValue = RetCodes.Ok;
      }
      catch (Exception e)
      {
        // Any exception becomes the return code given by WriteException.
        retValue = WriteException(e);
      }
      return retValue;
    }
    #endregion
  }
}
