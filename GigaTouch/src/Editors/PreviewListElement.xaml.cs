/*
 * Shows the current package's screens as a vertical list, either as rendered preview thumbnails
 * (PreviewElement) or as text-only entries (PreviewLessElement), depending on the flag given to
 * Init. Init publishes the package through GigaTouchGlobal.CurrentPackage and calls LoadPreviews,
 * which rebuilds the stkPreviews panel with one child per screen marked previewable. Each child's
 * ScreenSelectedOrUpdated event comes back here, where SelectScreen moves the active flag before
 * the event is passed on to this control's own subscribers. After edits, callers use
 * ReloadPreviews, ReloadPreview and PreviewObjectValueEdited to regenerate or highlight bitmaps,
 * and read the current choice through the Active* properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using GigaTouch.Package;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;


namespace GigaTouch.Editors
{
      public partial class PreviewListElement : UserControl
      {
          /// <summary>
          /// Set from the package's unpacked folder in Init.
          /// </summary>
          private string basePath = "";

          /// <summary>
          /// Number of screens whose Previewable flag matched in the last LoadPreviews run, counted
          /// even when a later step breaks out of the loop.
          /// </summary>
          private int screenTotalCount = 0;
          /// <summary>
          /// Stored by the write-only SuspendRedraw property.
          /// </summary>
          private bool suspendRedraw = false;
          /// <summary>
          /// Defaults of 320 by 240 that Init replaces with the package's screen size.
          /// </summary>
          private int originalScreenWidth = 320;
          private int originalScreenHeight = 240;

          XmlStateMachine_Screens screenDefinitions = null;

          /// <summary>
          /// True only while Init runs, and reset even if Init throws.
          /// </summary>
          private bool initializing = false;
          /// <summary>
          /// Chosen once in Init; every reload and edit path checks it and does nothing in
          /// text-only mode.
          /// </summary>
          private bool drawPreviews = false;

          public PreviewListElement()
          {
              InitializeComponent();
          }

          /// <summary>
          /// Returns Ok without building anything when pCurrentMMI is null; otherwise the result is
          /// whatever LoadPreviews returns, or the code WriteException produces for a caught
          /// exception.
          /// </summary>
          public GigaTouchGlobal.RetCodes Init(bool pDrawPreviews, ref GigaTouch.Package.Package pCurrentMMI)
          {
              GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

              try
              {
                  initializing = true;

                  drawPreviews = pDrawPreviews;

                  // Forces a layout pass before the children are created and sized.
                  this.UpdateLayout();

                  if (pCurrentMMI != null)
                  {
                      // Stored globally because LoadPreviews, ReloadPreview and the other members
                      // read the package through GigaTouchGlobal.CurrentPackage rather than
                      // through a field.
                      GigaTouchGlobal.CurrentPackage = pCurrentMMI;

                      originalScreenWidth = GigaTouchGlobal.CurrentPackage.MMI.ScreenWidth;
                      originalScreenHeight = GigaTouchGlobal.CurrentPackage.MMI.ScreenHeight;

                      this.basePath = GigaTouchGlobal.CurrentPackage != null ? GigaTouchGlobal.CurrentPackage.FullUnpackedPath : "";

                      this.screenDefinitions = pCurrentMMI.MMI.Screens;

                      retCode = LoadPreviews();
                  }
              }
              catch (Exception ex)
              {
                  retCode = GigaTouchGlobal.WriteException(ex);
              }

              initializing = false;

              return retCode;
          }

          /// <summary>
          /// Builds the children in screen-definition order and stops at the first failing step,
          /// keeping whatever was added before it. Returns NoScreens when no screen definitions
          /// were loaded.
          /// </summary>
          private GigaTouchGlobal.RetCodes LoadPreviews()
          {
              GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
              bool bPendindWaiting = false;
              PreviewElement previewElement = null;
              PreviewLessElement previewLessElement = null;
              ScreenVariables screenVariables = null;

              try
              {
                  // The out flag decides below whether this call closes the wait indicator.
                  GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Screen"), LocalizationManager.GetString("GeneratingListPreviews") + "..", false, out bPendindWaiting);

                  if (this.screenDefinitions != null)
                  {
                      this.Visibility = System.Windows.Visibility.Hidden;

                      // Unloads and removes the previous children; Clear also sets Visibility back
                      // to Visible at its end.
                      Clear();

                      this.screenTotalCount = 0;

                      for (int i = 0; i < this.screenDefinitions.Screens.Count; i++)
                      {
                          // The comparison is case-insensitive, so "true", "True" and "TRUE" all
                          // count; any other text, such as "yes", skips the screen.
                          if (this.screenDefinitions.Screens[i].Previewable.ToUpper() == "True".ToUpperInvariant())
                          {
                              this.screenTotalCount++;

                              if (drawPreviews)
                              {
                                  previewElement = new PreviewElement();
                              }
                              else
                              {
                                  previewLessElement = new PreviewLessElement();
                              }

                              // Fetched for both kinds of child; a failure breaks the loop before
                              // the new element is initialised or added.
                              retCode = GigaTouchGlobal.CurrentPackage.MMI.GetScreenVariables(
                                  this.screenDefinitions.Screens[i].Id,
                                  out screenVariables);

                              if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                  break;

                              if (drawPreviews)
                              {
                                  // A bitmap is generated only when none is stored or it is
                                  // flagged unavailable, sized from the new element's own Height
                                  // and Width. The call passes height before width.
                                  if (this.screenDefinitions.Screens[i].Preview == null ||
                                      this.screenDefinitions.Screens[i].PreviewIsNotAvailable)
                                      GigaTouchGlobal.CurrentPackage.MMI.UpdatePreview(
                                          this.screenDefinitions.Screens[i].Id,
                                          screenVariables,
                                          previewElement.Height,
                                          previewElement.Width);
                              }

                              if (drawPreviews)
                              {
                                  retCode = previewElement.Init(
                                      this.screenDefinitions.Screens[i].Id,
                                      GigaTouchGlobal.CurrentPackage.MMI.GetText(this.screenDefinitions.Screens[i].DescriptionId),
                                      this.screenDefinitions.Screens[i].Preview,
                                      screenVariables);

                                  // Uses the index among all definitions, not among previewable
                                  // ones, so if definition 0 is not previewable no child starts
                                  // active and ActivePreviewerIndex returns -1.
                                  previewElement.IsActive = (i == 0);

                                  previewElement.Margin = new Thickness(3.0f, 5.0f, 3.0f, 0.0f);

                                  // The handler is attached before Init's result is checked, so a
                                  // failed element is already subscribed when the loop breaks
                                  // without adding it to the panel.
                                  previewElement.ScreenSelectedOrUpdated += new EventHandler<ScreenSelectedOrUpdatedEventArgs>(Previewer_ScreenSelectedOrUpdated);

                                  if (retCode != GigaTouch.GigaTouchGlobal.RetCodes.Ok)
                                      break;

                                  this.stkPreviews.Children.Add(previewElement);
                              }
                              else
                              {
                                  retCode = previewLessElement.Init(
                                      this.screenDefinitions.Screens[i].Id,
                                      GigaTouchGlobal.CurrentPackage.MMI.GetText(this.screenDefinitions.Screens[i].DescriptionId));

                                  // Same rule as for preview elements: only a child for definition
                                  // 0 starts active.
                                  previewLessElement.IsActive = (i == 0);

                                  previewLessElement.Margin = new Thickness(3.0f, 5.0f, 3.0f, 0.0f);

                                  previewLessElement.ScreenSelectedOrUpdated += new EventHandler<ScreenSelectedOrUpdatedEventArgs>(Previewer_ScreenSelectedOrUpdated);

                                  if (retCode != GigaTouch.GigaTouchGlobal.RetCodes.Ok)
                                      break;

                                  this.stkPreviews.Children.Add(previewLessElement);
                              }
                          }
                      }

                      // Runs after the loop whether it finished or broke early.
                      GigaTouchGlobal.PerformMemoryOptimization();
                  }
                  else
                      retCode = GigaTouchGlobal.RetCodes.NoScreens;
              }
              catch (Exception ex)
              {
                  retCode = GigaTouchGlobal.WriteException(ex);
              }

              // Outside the try, so the wait indicator is closed even after an exception, but
              // only when BeginWaiting reported bPendindWaiting as false.
              if (bPendindWaiting == false)
                  GigaTouchGlobal.EndWaiting();

              // Shown again on every path, including after an exception.
              this.Visibility = System.Windows.Visibility.Visible;

              return retCode;
          }

          /// <summary>
          /// Moves the active flag first when the event carries a selection, so subscribers reading
          /// ActiveScreenId see the new screen. The event is passed on with the child element as
          /// sender.
          /// </summary>
          private void Previewer_ScreenSelectedOrUpdated(object sender, ScreenSelectedOrUpdatedEventArgs e)
          {
              try
              {
                  if (e.CauseScreenSelection)
                      this.SelectScreen(e.ScreenId);

                  this.ScreenSelectedOrUpdated(sender, e);
              }
              catch (Exception ex)
              {
                  GigaTouchGlobal.WriteException(ex);
              }
          }

          /// <summary>
          /// Sets IsActive on every child by comparing ScreenId, so an unknown id leaves none
          /// active and a duplicate id makes both matching children active. The checks compare
          /// exact types, so children of any other type are left untouched.
          /// </summary>
          public void SelectScreen(int pTargetScreenId)
          {
              try
              {
                  if (this.stkPreviews.Children != null)
                      for (int i = 0; i < this.stkPreviews.Children.Count; i++)
                      {
                          if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement))
                              ((PreviewElement)this.stkPreviews.Children[i]).IsActive = (((PreviewElement)this.stkPreviews.Children[i]).ScreenId == pTargetScreenId);
                          else if (this.stkPreviews.Children[i].GetType() == typeof(PreviewLessElement))
                              ((PreviewLessElement)this.stkPreviews.Children[i]).IsActive = (((PreviewLessElement)this.stkPreviews.Children[i]).ScreenId == pTargetScreenId);
                      }
              }
              catch (Exception ex)
              {
                  GigaTouchGlobal.WriteException(ex);
              }
          }

          /// <summary>
          /// Reacts to an edit of a screen object in preview mode. A Selection set to true draws a
          /// highlight rectangle, a Selection set to false redraws the screen, and MouseOver or any
          /// other property does nothing.
          /// </summary>
          public GigaTouchGlobal.RetCodes PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e)
          {
              GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
              List<int> targetScreenIds = null;

              try
              {
                  if (drawPreviews)
                  {
                      // A selection button whose ScreenId is -1 is resolved through its keyboard
                      // layout to every screen that references it; any other object targets only
                      // its own screen.
                      if (e.EditedObject.Type == GigaTouchGlobal.PreviewableScreenObject.SelectionButton &&
                          e.EditedObject.ScreenId == -1)
                      {
                          targetScreenIds = GigaTouchGlobal.CurrentPackage.MMI.GetSelectionKayboardReferencesScreenId(e.EditedObject.KeyboardLayout);
                      }
                      else
                      {
                          targetScreenIds = new List<int> { e.EditedObject.ScreenId };
                      }

                      if (this.stkPreviews.Children != null && targetScreenIds != null)
                      {
                          for (int j = 0; j < targetScreenIds.Count; j++)
                          {
                              // Only the first PreviewElement with the target id is handled, since
                              // each branch ends with break. With several targets, retCode keeps
                              // only the result from the last one handled.
                              for (int i = 0; i < this.stkPreviews.Children.Count; i++)
                              {
                                  if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement) &&
                                      ((PreviewElement)this.stkPreviews.Children[i]).ScreenId == targetScreenIds[j])
                                  {
                                      if (e.GenericEditedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.MouseOver)
                                          break;
                                      else if (e.GenericEditedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection)
                                      {
                                          if ((bool)e.NewValue)
                                          {
                                              int left = 0;
                                              int top = 0;
                                              int width = 0;
                                              int height = 0;

                                              // The out order is width, height, left, top, while
                                              // Rect takes left, top, width, height. For example,
                                              // width 80, height 20, left 10, top 5 gives Rect(10,
                                              // 5, 80, 20).
                                              retCode = GigaTouchGlobal.CurrentPackage.MMI.GetObjectSize(e.EditedObject, out width, out height, out left, out top);

                                              if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                              {
                                                  ((PreviewElement)this.stkPreviews.Children[i]).SelectObject(new Rect(left, top, width, height));
                                                  break;
                                              }
                                              else
                                              {
                                                  ((PreviewElement)this.stkPreviews.Children[i]).SelectObject(new Rect(0, 0, 0, 0));
                                                  // When the size lookup fails, an empty rectangle is
                                                  // passed and the failing code is left in retCode.
                                                  break;
                                              }
                                          }
                                          else
                                          {
                                              // Deselection redraws the whole preview so the
                                              // highlight disappears.
                                              retCode = ReloadPreview(i);
                                              break;
                                          }
                                      }
                                      else
                                          break;
                                  }
                              }
                          }
                      }
                  }
              }
              catch (Exception ex)
              {
                  retCode = GigaTouchGlobal.WriteException(ex);
              }

              return retCode;
          }

          /// <summary>
          /// Unloads each child before removing it. Children of other types stay in the panel.
          /// </summary>
          public void Clear()
          {
              this.Visibility = System.Windows.Visibility.Hidden;

              if (this.stkPreviews.Children != null)
              {
                  for (int i = 0; i < this.stkPreviews.Children.Count; i++)
                  {
                      if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement))
                      {
                          ((PreviewElement)this.stkPreviews.Children[i]).Unload();
                          this.stkPreviews.Children.RemoveAt(i);
                          // RemoveAt shifts later children down one slot, so the index steps back
                          // to examine the child that moved into position i.
                          i--;
                      }
                      else if (this.stkPreviews.Children[i].GetType() == typeof(PreviewLessElement))
                      {
                          ((PreviewLessElement)this.stkPreviews.Children[i]).Unload();
                          this.stkPreviews.Children.RemoveAt(i);
                          i--;
                      }
                  }
              }

              this.Visibility = System.Windows.Visibility.Visible;
          }

          /// <summary>
          /// Unknown acts as "all screens" in the overload below.
          /// </summary>
          public GigaTouchGlobal.RetCodes ReloadPreviews()
          {
              return ReloadPreviews(GigaTouchGlobal.PreviewableScreenObject.Unknown);
          }

          /// <summary>
          /// Regenerates the bitmap of each preview child whose screen HasContent reports true for
          /// pType, or of every preview child when pType is Unknown, and stops at the first failed
          /// reload. EndWaiting runs on every path, even when drawPreviews is false and
          /// BeginWaiting was not called.
          /// </summary>
          public GigaTouchGlobal.RetCodes ReloadPreviews(GigaTouchGlobal.PreviewableScreenObject pType)
          {
              GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

              try
              {
                  if (drawPreviews)
                  {
                      GigaTouchGlobal.BeginWaiting(
                          LocalizationManager.GetString("Screen"),
                          LocalizationManager.GetString("GeneratingListPreviews") + "..",
                          false);

                      if (this.stkPreviews.Children != null)
                      {
                          for (int i = 0; i < this.stkPreviews.Children.Count; i++)
                          {
                              if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement))
                              {
                                  if (pType == GigaTouchGlobal.PreviewableScreenObject.Unknown ||
                                                                            GigaTouchGlobal.CurrentPackage.MMI.GetScreen(((PreviewElement)this.stkPreviews.Children[i]).ScreenId).HasContent(
                                                                                true,
                                                                                true,
                                                                                ((PreviewElement)this.stkPreviews.Children[i]).Variables,
                                                                                GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes,
                                                                                GigaTouchGlobal.CurrentPackage.MMI.ParameterKeyboardTypes,
                                                                                GigaTouchGlobal.CurrentPackage.MMI.ContainerTypes,
                                                                                pType))
                                  {
                                      retCode = ReloadPreview(i);

                                      if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                          break;
                                  }
                              }
                          }
                      }
                  }
              }
              catch (Exception ex)
              {
                  retCode = GigaTouchGlobal.WriteException(ex);
              }

              GigaTouchGlobal.EndWaiting();

              return retCode;
          }

          /// <summary>
          /// pIndex must point at a PreviewElement in stkPreviews. A wrong index or a text-only
          /// child throws inside the try and comes back as the WriteException code.
          /// </summary>
          public GigaTouchGlobal.RetCodes ReloadPreview(int pIndex)
          {
              GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

              try
              {
                  if (drawPreviews)
                  {
                      // The new bitmap is stored on the package's screen first; the next statement
                      // copies it into the element, so these two steps must stay in this order.
                      GigaTouchGlobal.CurrentPackage.MMI.UpdatePreview(
                          ((PreviewElement)this.stkPreviews.Children[pIndex]).ScreenId,
                          ((PreviewElement)this.stkPreviews.Children[pIndex]).Variables,
                          ((PreviewElement)this.stkPreviews.Children[pIndex]).Height,
                          ((PreviewElement)this.stkPreviews.Children[pIndex]).Width);

                      ((PreviewElement)this.stkPreviews.Children[pIndex]).Preview =
                          GigaTouchGlobal.CurrentPackage.MMI.GetScreen(((PreviewElement)this.stkPreviews.Children[pIndex]).ScreenId).Preview;
                  }
              }
              catch (Exception ex)
              {
                  retCode = GigaTouchGlobal.WriteException(ex);
              }

              return retCode;
          }

          /// <summary>
          /// Index in stkPreviews of the first active child of either kind, or -1 when none is
          /// active or the panel is empty.
          /// </summary>
          public int ActivePreviewerIndex
          {
              get
              {
                  int index = -1;

                  if (this.stkPreviews.Children != null)
                  {
                      for (int i = 0; i < this.stkPreviews.Children.Count; i++)
                      {
                          if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement))
                          {
                              if (((PreviewElement)this.stkPreviews.Children[i]).IsActive)
                              {
                                  index = i;
                                  break;
                              }
                          }
                          else if (this.stkPreviews.Children[i].GetType() == typeof(PreviewLessElement))
                          {
                              if (((PreviewLessElement)this.stkPreviews.Children[i]).IsActive)
                              {
                                  index = i;
                                  break;
                              }
                          }
                      }
                  }

                  return index;
              }
          }

          /// <summary>
          /// -1 when nothing is active.
          /// </summary>
          public int ActiveScreenId
          {
              get
              {
                  int screenId = -1;
                  int active = -1;

                  active = this.ActivePreviewerIndex;

                  if (active != -1)
                  {
                      if (this.stkPreviews.Children[active].GetType() == typeof(PreviewElement))
                          screenId = ((PreviewElement)this.stkPreviews.Children[active]).ScreenId;
                      else if (this.stkPreviews.Children[active].GetType() == typeof(PreviewLessElement))
                          screenId = ((PreviewLessElement)this.stkPreviews.Children[active]).ScreenId;
                  }

                  return screenId;
              }
          }

          /// <summary>
          /// Only preview children carry variables; a text-only child or no active child gives
          /// null.
          /// </summary>
          public ScreenVariables ActiveScreenVariables
          {
              get
              {
                  ScreenVariables screenVariables = null;
                  int active = -1;

                  active = this.ActivePreviewerIndex;

                  if (active != -1)
                  {
                      if (this.stkPreviews.Children[active].GetType() == typeof(PreviewElement))
                          screenVariables = ((PreviewElement)this.stkPreviews.Children[active]).Variables;
                      else if (this.stkPreviews.Children[active].GetType() == typeof(PreviewLessElement))
                          screenVariables = null;
                  }

                  return screenVariables;
              }
          }

          /// <summary>
          /// Write-only; it only records the value in suspendRedraw.
          /// </summary>
          public bool SuspendRedraw
          {
              set { this.suspendRedraw = value; }
          }

          /// <summary>
          /// Unsubscribes and unloads only PreviewElement children and leaves every child in the
          /// panel. Removing with a new delegate works because delegates compare equal by target
          /// and method.
          /// </summary>
          public GigaTouchGlobal.RetCodes Unload()
          {
              GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

              try
              {
                  for (int i = 0; i < this.stkPreviews.Children.Count; i++)
                  {
                      if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement))
                      {
                          ((PreviewElement)this.stkPreviews.Children[i]).ScreenSelectedOrUpdated -= new EventHandler<ScreenSelectedOrUpdatedEventArgs>(Previewer_ScreenSelectedOrUpdated);
                          ((PreviewElement)this.stkPreviews.Children[i]).Unload();
                      }
                  }
              }
              catch (Exception ex)
              {
                  retCode = GigaTouchGlobal.WriteException(ex);
              }

              return retCode;
          }

          #region Event Handler

          /// <summary>
          /// Re-raised by Previewer_ScreenSelectedOrUpdated with the child as sender.
          /// </summary>
          internal event EventHandler<ScreenSelectedOrUpdatedEventArgs> ScreenSelectedOrUpdated;

          /// <summary>
          /// Raises the event with this control as sender. Exceptions thrown by subscribers are
          /// logged and do not reach the caller.
          /// </summary>
          internal virtual void OnScreenSelectedOrUpdated(ScreenSelectedOrUpdatedEventArgs e)
          {
              try
              {
                  if (ScreenSelectedOrUpdated != null)
                      ScreenSelectedOrUpdated(this, e);
              }
              catch (Exception ex)
              {
                  GigaTouchGlobal.WriteException(ex);
              }
          }

          #endregion


          /// <summary>
          /// Resizes existing children. Preview children get a fixed 280 and text-only children a
          /// fixed 50 in height, both scaled by DpiYFactor. The width is the control's Width
          /// property less the scroll bar width and 4, scaled by DpiXFactor: Width 300, a 17-wide
          /// scroll bar and factor 1.25 give (300 - 17 - 4) * 1.25 = 348.75.
          /// </summary>
          private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
          {
              for (int i = 0; i < this.stkPreviews.Children.Count; i++)
              {
                  if (this.stkPreviews.Children[i].GetType() == typeof(PreviewElement))
                  {
                      ((PreviewElement)this.stkPreviews.Children[i]).Height = (280.0f * ImageManager.DpiYFactor);
                      ((PreviewElement)this.stkPreviews.Children[i]).Width = ((this.Width - SystemParameters.VerticalScrollBarWidth - 4.0f) * ImageManager.DpiXFactor);
                  }
                  else if (this.stkPreviews.Children[i].GetType() == typeof(PreviewLessElement))
                  {
                      ((PreviewLessElement)this.stkPreviews.Children[i]).Height = (50.0f * ImageManager.DpiYFactor);
                      ((PreviewLessElement)this.stkPreviews.Children[i]).Width = ((this.Width - SystemParameters.VerticalScrollBarWidth - 4.0f) * ImageManager.DpiXFactor);
                  }
              }
          } 
      }
  }
