/*
 * Keeps the playlist grid grdDirect in step with the current package's key selections, refreshes
 * the preview when either split container is dragged or collapsed, and raises four editor events.
 * ReloadSelectionNames and SwapSelectionButtons both walk every grid row and turn its 1-based
 * StepId cell into a 0-based selection id, skipping rows whose id comes out as -1. Exceptions in
 * these methods and in the event raisers go to GigaTouchGlobal.WriteException and are not
 * rethrown.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using GigaTouch.Package;
using System.Drawing.Design;
using Infragistics.Win.Misc;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors
{
   public partial class editorPlaylists : editorGeneric
   {
      // MM/Gigatouch Specific
      public GigaTouchGlobal.RetCodes ReloadSelectionNames() 
      {            
         // Stays Ok unless an exception occurs, in which case it becomes whatever WriteException
         // returns.
         GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
         int selId = -1;

         try
         {
            for(int rowIndex=0; rowIndex < this.grdDirect.Rows.Count; rowIndex++)
            {
               // StepId is 1-based, so StepId 3 gives selection id 2 and StepId 0 gives -1. A null
               // or non-int cell makes the cast throw, which ends the loop for all remaining rows
               // and goes to the catch.
               selId = (int)this.grdDirect.Rows[rowIndex].Cells[editorPlaylists.columnName_StepId].Value - 1;
               
               if (selId != -1)
               {
                  // Linear search of the package's key selections; the break below means the first
                  // selection with a matching id supplies the name.
                  for (int selIndex = 0; selIndex < GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Count; selIndex++)
                  {
                     if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[selIndex].SelectionId == selId)
                     {
                        this.grdDirect.Rows[rowIndex].Cells[editorPlaylists.columnName_SelectionName].Value = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[selIndex].Name;
                        break;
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
      /// Writes the 1-based ButtonId for rows whose selection matches pA or pB. For example,
      /// pA.SelectionId 2 with KeyId 4 sets ButtonId 5 on the row with StepId 3. If both arguments
      /// share a SelectionId, pB is applied second and wins.
      /// </summary>
      public GigaTouchGlobal.RetCodes SwapSelectionButtons(KeySelectionInfoStep pA, KeySelectionInfoStep pB)
      {
         GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

         int selId = -1;

         try
         {
            for (int rowIndex = 0; rowIndex < this.grdDirect.Rows.Count; rowIndex++)
            {
               selId = (int)this.grdDirect.Rows[rowIndex].Cells[editorPlaylists.columnName_StepId].Value - 1;
               
               if (selId != -1)
               {
                  if (selId == pA.SelectionId)
                  {
                     // KeyId is 0-based while the ButtonId column is 1-based, hence the +1.
                     this.grdDirect.Rows[rowIndex].Cells[editorPlaylists.columnName_ButtonId].Value = pA.KeyId + 1;
                  }
                  if (selId == pB.SelectionId)
                  {
                     this.grdDirect.Rows[rowIndex].Cells[editorPlaylists.columnName_ButtonId].Value = pB.KeyId + 1;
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
      /// This handler and the three below it all rebuild the preview through LoadContentToPreview
      /// after a splitter drag or a collapse change.
      /// </summary>
      private void splitGrid_SplitterDragCompleted(object sender, SplitterDragCompletedEventArgs e)
      {
         LoadContentToPreview();
      }

      private void splitGrid_CollapsedChanged(object sender, EventArgs e)
      {
         LoadContentToPreview();
      }

      private void splitMemory_SplitterDragCompleted(object sender, SplitterDragCompletedEventArgs e)
      {
         LoadContentToPreview();
      }

      private void splitMemory_CollapsedChanged(object sender, EventArgs e)
      {
         LoadContentToPreview();
      }            

      #region "Eventi generici"

      public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;
      public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
      {
         // Exceptions thrown by subscribers are logged here, so they never reach the code that
         // called the On method.
         try
         {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            EventHandler<EditorRowRightClickedEventArgs> handler = EditorRowRightClick;
            if (handler != null)
            {
               handler(this, e);
            }
         }
         catch (Exception ex)
         {
            GigaTouchGlobal.WriteException(ex);
         }
      }

      public event EventHandler<EventArgs> RequestEditMode;
      /// <summary>
      /// Raises RequestEditMode with this editor as sender, using the same copy, null-check and log
      /// pattern as the other raisers.
      /// </summary>
      public virtual void OnRequestEditMode(EventArgs e)
      {
         try
         {
            EventHandler<EventArgs> handler = RequestEditMode;
            if (handler != null)
            {
               handler(this, e);
            }
         }
         catch (Exception ex)
         {
            GigaTouchGlobal.WriteException(ex);
         }
      }

      public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;
      public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
      {
         try
         {
            EventHandler<EditorObjectValueChangedEventArgs> handler = EditorObjectValueChanged;
            if (handler != null)
            {
               handler(this, e);
            }
         }
         catch (Exception ex)
         {
            GigaTouchGlobal.WriteException(ex);
         }
      }

      public event EventHandler<EditorRowSelectedEventArgs> RowSelected;
      public virtual void OnRowSelected(EditorRowSelectedEventArgs e)
      {
         try
         {
            EventHandler<EditorRowSelectedEventArgs> handler = RowSelected;
            if (handler != null)
            {
               handler(this, e);
            }
         }
         catch (Exception ex)
         {
            GigaTouchGlobal.WriteException(ex);
         }
      }
      #endregion

      /// <summary>
      /// Container components are disposed only on an explicit dispose, not from a finalizer, and
      /// base disposal runs afterwards in both cases.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
   }
}
