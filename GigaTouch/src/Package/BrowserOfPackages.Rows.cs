/*
 * Finds, selects, collects and removes rows of the grdPackages hierarchical grid, where each row
 * holds a key string, an item type and a RepositoryNode in named cells. Lookups walk depth-first
 * from the top-level rows through each row's child bands and compare against keys made by
 * BuildKey: the type name, a colon, then a backslash-joined path. Selection clears the current
 * active row before setting the new one, then calls SetRowLayout. Removing a package works on a
 * copy of the bound DataSet. The row's descendants go first, then the relation and table named by
 * its key, and the copy is rebound and laid out again through RedrawLayout. Most methods report
 * their outcome as a RetCodes value, and exceptions caught in their try blocks become a code
 * through WriteException.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using GigaTouch;
using GigaTouch.GTGlobal;
using System.Resources;
using System.IO;


namespace GigaTouch.Package
{
	using RetCodes = GigaTouchGlobal.RetCodes;
	using ArchiveObject = GigaTouchGlobal.ArchiveObject;

	internal partial class BrowserOfPackages : UserControl
	{
		#region ######################################  SET DS   ###################################

		/// <summary>
		/// Adds the row's RepositoryNode to CurrentRepositoryMap.Nodes before recursing into its
		/// child bands, so each parent precedes its descendants in that list. The first non-Ok
		/// result from a child band stops this row's loop and is passed up. A null or cell-less row
		/// yields NoRowSelected.
		/// </summary>
		private RetCodes GetStructure(UltraGridRow row)
		{
			RetCodes retCode = RetCodes.Ok;
			RepositoryNode node = null;

			try
			{
				if (row != null && row.Cells.Count > 0)
				{
					node = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;
					GigaTouchGlobal.CurrentRepositoryMap.Nodes.Add(node);
					if (row.ChildBands != null)
					{
						foreach (UltraGridChildBand band in row.ChildBands)
						{
							retCode = GetStructure(band);
							if (retCode != RetCodes.Ok)
								break;
						}
					}
				}
				else
					retCode = RetCodes.NoRowSelected;
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			return retCode;
		}

		/// <summary>
		/// Feeds each row of the band to the row overload and stops at the first non-Ok code. A
		/// null band returns Ok and adds nothing.
		/// </summary>
		private RetCodes GetStructure(UltraGridChildBand band)
		{
			RetCodes retCode = RetCodes.Ok;
	
			try
			{
				if (band != null)
				{
					foreach (UltraGridRow row in band.Rows)
					{
						retCode = GetStructure(row);
						if (retCode != RetCodes.Ok)
							break;
					}
				}
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			return retCode;
		}

		#endregion ################################  SET DS   #################################
	

		#region ###################################### PUBLIC METHODS ########################################

		/// <summary>
		/// The key is built from AbsolutePath plus a backslash plus Name, with no trimming. For
		/// type Folder, path "C:\Repo" and name "A" the key is "Folder:C:\Repo\A". With a null
		/// node, row stays null and the row overload falls back to FirstRow. A failed lookup
		/// returns Fail and changes nothing.
		/// </summary>
		public RetCodes SelectNode(RepositoryNode pNode)
		{
			RetCodes retCode = RetCodes.Ok;
			UltraGridRow row = null;

			try
			{
				if (pNode != null)
					retCode = GetRow(this.BuildKey((pNode.AbsolutePath + "\\" + pNode.Name), pNode.Type), out row);

				if (retCode == RetCodes.Ok)
					retCode = SelectNode(row);
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			return retCode;
		}

		/// <summary>
		/// A null row falls back to FirstRow. If there is still no row, or it has no cells, the
		/// result is NoRowSelected and the selection is left unchanged.
		/// </summary>
		public RetCodes SelectNode(UltraGridRow pRow)
		{
			RetCodes retCode = RetCodes.Ok;

			try
			{

				if (pRow == null)
					pRow = this.FirstRow;

				if (pRow != null && pRow.Cells.Count > 0)
				{
					if (this.grdPackages.ActiveRow != null)
						this.grdPackages.ActiveRow.Selected = false;

					this.grdPackages.ActiveRow = null;
					this.grdPackages.ActiveRow = pRow;

					this.SetRowLayout(pRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
				}
				else
					retCode = RetCodes.NoRowSelected;
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			return retCode;
		}

		/// <summary>
		/// Activates the row whose key BuildParentKey makes from pPath. Unlike SelectNode there is
		/// no FirstRow fallback: a missing row gives Fail, whatever GetRow returned.
		/// </summary>
		public RetCodes SelectParentNode(string pPath)
		{
			RetCodes retCode = RetCodes.Ok;
			string key = "";
			UltraGridRow row = null;

			try
			{             
				key = this.BuildParentKey(pPath);
				retCode = GetRow(key, out row);
				if (row != null && row.Cells.Count > 0)
				{
					if (this.grdPackages.ActiveRow != null)
						this.grdPackages.ActiveRow.Selected = false;

					this.grdPackages.ActiveRow = null;
					this.grdPackages.ActiveRow = row;
					this.SetRowLayout(row, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
				}
				else
					retCode = RetCodes.Fail;
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			return retCode;
		}

		#endregion ##################################  PUBLIC METHODS   ###################################

		#region #####################################   PRIVATE METHODS   #############################
		#region SUBTREE


		/// <summary>
		/// Returns Fail with a null list when no row has the key. Otherwise it starts a new list
		/// and fills it through the row overload.
		/// </summary>
		private RetCodes GetNodeSubtree(string pTargetKey, out List<RepositoryNode> pSubTreeNodes)
		{
			RetCodes retCode = RetCodes.Fail;
			UltraGridRow baseRow = null;

			pSubTreeNodes = null;
			if (this.grdPackages.Rows != null)
				retCode = GetRow(pTargetKey, out baseRow);

			if (retCode == RetCodes.Ok && baseRow != null && baseRow.Cells.Count > 0)
			{
				pSubTreeNodes = new List<RepositoryNode>();
				retCode = GetNodeSubtree(baseRow, ref pSubTreeNodes);
			}

			return retCode;
		}

		/// <summary>
		/// Appends nodes in post-order, so every descendant is added before its ancestor. A non-Ok
		/// child breaks only the loop over that band's rows. The result is Ok whenever baseRow has
		/// cells, whatever its children returned.
		/// </summary>
		private RetCodes GetNodeSubtree(UltraGridRow baseRow, ref List<RepositoryNode> pSubTreeNodes)
		{
			RetCodes retCode = RetCodes.Fail;
			RepositoryNode currentNode = null;

			if (baseRow != null && baseRow.Cells.Count > 0)
			{
				currentNode = (RepositoryNode)baseRow.Cells[columnName_RepositoryNode].Value;
					
				if (baseRow.ChildBands != null)
				{
					foreach (UltraGridChildBand childBand in baseRow.ChildBands)
					{
						foreach (UltraGridRow row in childBand.Rows)
						{
							retCode = GetNodeSubtree(row, ref pSubTreeNodes);
							if (retCode != RetCodes.Ok)
								break;
						}
					}
				}
				// Added after the child loops: a row A with one child B yields [B, A].
				pSubTreeNodes.Add(currentNode);

				retCode = RetCodes.Ok;
			}
			return retCode;
		}


		#endregion SUBTREE

		#region #####################################   GET ROW   ###############################
		/// <summary>
		/// GetRow only returns Ok or Fail, and Fail here just means "not found". It is mapped to
		/// Ok, so the caller reads the answer from result, which is true only for an exact key
		/// match.
		/// </summary>
		public RetCodes NodeExist(string pPath, string pName, ArchiveObject pType, out bool result)
		{
			RetCodes retCode = RetCodes.Fail;
			string key = this.BuildKey(pPath, pName, pType);
			UltraGridRow baseRow = null;

			result = false;
			retCode = GetRow(key, out baseRow);
			if (retCode == RetCodes.Ok)
				result = (baseRow != null) ? true : false;

			if (retCode == RetCodes.Fail)
				retCode = RetCodes.Ok;

			return retCode;
		}

		/// <summary>
		/// Same mapping as NodeExist: an Ok return with a null pResultRow means no row has that
		/// key.
		/// </summary>
		public RetCodes GetNode(string pPath, string pName, ArchiveObject pType, out UltraGridRow pResultRow)
		{
			RetCodes retCode = RetCodes.Fail;
			string key = this.BuildKey(pPath, pName, pType);
			UltraGridRow baseRow = null;

			pResultRow = null;
			retCode = GetRow(key, out baseRow);
			if (retCode == RetCodes.Ok)
				pResultRow = baseRow;

			if (retCode == RetCodes.Fail)
				retCode = RetCodes.Ok;
				
			return retCode;
		}

		/// <summary>
		/// Tries each top-level row as a subtree root and stops at the first match. An empty grid
		/// leaves the result at Fail with a null row.
		/// </summary>
		private RetCodes GetRow(string pTargetKey, out UltraGridRow pResultRow)
		{
			RetCodes retCode = RetCodes.Fail;
			
			pResultRow = null;
			if (this.grdPackages.Rows != null)
			{
				foreach (UltraGridRow row in this.grdPackages.Rows)
				{
					retCode = GetRow(row, pTargetKey, out pResultRow);
					if (retCode == RetCodes.Ok)
						break;
				}
			}

			return retCode;
		}

		/// <summary>
		/// Checks the row's own key first, then searches its child bands depth-first. The first
		/// match in that order wins.
		/// </summary>
		private RetCodes GetRow(UltraGridRow baseRow, string pTargetKey, out UltraGridRow pResultRow)
		{
			RetCodes retCode = RetCodes.Fail;
			
			pResultRow = null;
			if (baseRow != null && baseRow.Cells.Count > 0)
			{
				// The cell value is cast to string and compared with ==, an ordinal,
				// case-sensitive match, so "folder:X" does not match "Folder:X".
				if ((string)baseRow.Cells[columnName_Key].Value == pTargetKey)
				{
					pResultRow = baseRow;
					retCode = RetCodes.Ok;
				}
				if (pResultRow == null && baseRow.ChildBands != null)
				{
					if ((string)baseRow.Cells[columnName_Key].Value == pTargetKey)
					{
						pResultRow = baseRow;
						retCode = RetCodes.Ok;
					}
					else
					{
						foreach (UltraGridChildBand child in baseRow.ChildBands)
						{
							foreach (UltraGridRow row in child.Rows)
							{
								// The inner break leaves only the current band. Testing retCode
								// before recursing makes every later band stop at its first row
								// once a match has been found.
								if (retCode == RetCodes.Ok)
									break;
								retCode = GetRow(row, pTargetKey, out pResultRow);
								if (retCode == RetCodes.Ok)
									break;
							}  
						}
					}
				}
			}
			return retCode;
		}
		#endregion #####################################   GET ROW   ###############################
		#region #####################################   GET PACKAGE ROW   ###############################

		/// <summary>
		/// Runs the package-aware walk from each top-level row with a ready-made key, stopping at
		/// the first match.
		/// </summary>
		private RetCodes GetPackageRowFromStructure(string pKey, out UltraGridRow pRow)
		{
			RetCodes retCode = RetCodes.Fail;

			pRow = null;
			if (this.grdPackages.Rows != null)
			{
				foreach (UltraGridRow row in this.grdPackages.Rows)
				{
					retCode = GetPackageRowFromStructure(row, pKey, out pRow);
					if (retCode == RetCodes.Ok)
						break;
				}
			}

			return retCode;
		}

		/// <summary>
		/// Builds a Package key from path and name, then performs the same top-level walk as the
		/// key overload.
		/// </summary>
		private RetCodes GetPackageRowFromStructure(string pPath, string pName, out UltraGridRow pRow)
		{
			RetCodes retCode = RetCodes.Fail;
			string key = this.BuildKey(pPath, pName, ArchiveObject.Package);

			pRow = null;
			if (this.grdPackages.Rows != null)
			{
				foreach (UltraGridRow row in this.grdPackages.Rows)
				{
					retCode = GetPackageRowFromStructure(row, key, out pRow);
					if (retCode == RetCodes.Ok)
						break;
				}
			}

			return retCode;
		}

		/// <summary>
		/// A Package row ends this search: its key is compared but its children are never visited,
		/// so a package nested under another package cannot be reached. Rows of any other type are
		/// searched through their child bands.
		/// </summary>
		private RetCodes GetPackageRowFromStructure(UltraGridRow pBaseRow, string pKey, out UltraGridRow pRow)
		{
			RetCodes retCode = RetCodes.Fail;

			pRow = null;
			if (pBaseRow != null && pBaseRow.Cells.Count > 0)
			{
				if ((ArchiveObject)pBaseRow.Cells[columnName_Type].Value == ArchiveObject.Package)
				{
					if ((string)pBaseRow.Cells[columnName_Key].Value == pKey)
					{
						pRow = pBaseRow;
						retCode = RetCodes.Ok;
					}
				}
				else if (pBaseRow.ChildBands != null)
				{
					foreach (UltraGridChildBand childbandRow in pBaseRow.ChildBands)
					{
						retCode = GetPackageRowFromStructure(childbandRow, pKey, out pRow);
						if (retCode == RetCodes.Ok)
							break;
					}
				}

			}

			return retCode;
		}

		/// <summary>
		/// Walks the band's rows through the row overload until one returns Ok. A null band gives
		/// Fail.
		/// </summary>
		private RetCodes GetPackageRowFromStructure(UltraGridChildBand pBaseBand, string pKey, out UltraGridRow pRow)
		{
			RetCodes retCode = RetCodes.Fail;

			pRow = null;
			if (pBaseBand != null)
			{
				foreach (UltraGridRow row in pBaseBand.Rows)
				{
					retCode = GetPackageRowFromStructure(row, pKey, out pRow);
					if (retCode == RetCodes.Ok)
						break;
				}
			}

			return retCode;
		}
		#endregion #####################################   GET PACKAGE ROW   ###############################
		#region ################################   BUILD KEY  ##############################
		/// <summary>
		/// Prefixes the enum name and a colon to the full name exactly as given.
		/// </summary>
		private string BuildKey(string pFullName, ArchiveObject itemType)
		{
			return itemType.ToString() + ":" + pFullName;
		}
		
		/// <summary>
		/// Trailing backslashes are trimmed from the path before one is added back. Path
		/// "C:\Repo\\" and name "x" of type Package give "Package:C:\Repo\x".
		/// </summary>
		private string BuildKey(string pAbsolutePath, string pName, ArchiveObject itemType)
		{
			return itemType.ToString() + ":" + pAbsolutePath.TrimEnd(new char[]{'\\'}) + "\\" + pName;
		}

		//uso l'absolutepath passato
		private string BuildParentKey(string pAbsolutePath)
		{
			// Builds a Folder key for the trimmed path itself, rejoining SystemUtil's
			// GetFolderPath and GetFolderName parts with a backslash. The prefix comes from
			// ConversionManager.ArchiveObjectToString, whereas BuildKey uses the enum's ToString.
			return GigaTouch.GTGlobal.ConversionManager.ArchiveObjectToString(ArchiveObject.Folder) + ":" + 
				SystemUtil.GetFolderPath(pAbsolutePath.TrimEnd(new char[]{'\\'})) + "\\" + SystemUtil.GetFolderName(pAbsolutePath.TrimEnd(new char[]{'\\'}));
		}
		#endregion  ################################   BUILD KEY  #############################
	    #region #####################################   REMOVE MMI   ###############################

		/// <summary>
		/// Removes descendants first, then appends this row's node to pRemovedNodes, creating the
		/// list if it is null, and drops the relation and table named by the row's key from ds. A
		/// top-level row, having no parent row, is left untouched and returns Ok. A child's Fail
		/// stops its remaining siblings and skips this row's table removal, though its node is
		/// still recorded and its relation still removed.
		/// </summary>
		public RetCodes RemoveRowFromStructure(UltraGridRow row, ref DataSet ds, ref List<RepositoryNode> pRemovedNodes)
		{
			RetCodes retCode = RetCodes.Ok;
			
			try
			{
				if (row != null && row.Cells.Count > 0)
				{
					if (row.ParentRow != null && row.ParentRow.Cells.Count > 0)
					{
						string key = (string)row.Cells[columnName_Key].Value;
						
						if (row.ChildBands != null)
						{
							foreach (UltraGridChildBand childBand in row.ChildBands)
							{
								if (childBand.Rows != null)
								{                    
									foreach (UltraGridRow row2 in childBand.Rows)
									{
										retCode = RemoveRowFromStructure(row2, ref ds, ref pRemovedNodes);
										if (retCode != RetCodes.Ok)
											break;
									}
								}
							}
						}

						if (pRemovedNodes == null)
							pRemovedNodes = new List<RepositoryNode>();
						
						pRemovedNodes.Add((RepositoryNode)row.Cells[columnName_RepositoryNode].Value);

						// A missing relation gives Fail and keeps the table in ds.
						if (ds.Relations.Contains(key))
							ds.Relations.Remove(key);
						else
							retCode = RetCodes.Fail;

						if (retCode == RetCodes.Ok)
						{
							// Constraints are cleared first because DataTableCollection refuses to
							// remove a table that constraints still tie to other tables.
							if (ds.Tables[key].Constraints != null)
								ds.Tables[key].Constraints.Clear();

							if (ds.Tables.Contains(key))
								ds.Tables.Remove(key);
							else
								retCode = RetCodes.Fail;

						}

					}
	
				}
				else
					retCode = RetCodes.NoRowSelected;
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			return retCode;
		}
		
		/// <summary>
		/// Works on a copy of the bound DataSet, so the grid keeps its current data if the lookup
		/// or removal fails. Only on Ok is the copy bound and the layout redrawn. The copy is made
		/// outside the try, so a failing cast reaches the caller as an exception.
		/// </summary>
		public RetCodes RemoveMMIFromStructure(string nodePath, string mmiName)
		{
			RetCodes retCode = RetCodes.Ok;
			DataSet ds = new DataSet();
			UltraGridRow baseRow = null;
			string mmiKey = "";
			
			mmiKey = BuildKey(nodePath ,mmiName ,GigaTouchGlobal.ArchiveObject.Package);
			

			ds = ((DataSet)this.grdPackages.DataSource).Copy();
				
			try
			{
				this.UnSelect();
			
				if (ds != null)
				{
					retCode = GetPackageRowFromStructure(nodePath, mmiName, out baseRow);
					if (retCode == RetCodes.Ok)
					{
						List<RepositoryNode> removedNodes = null;
						retCode = RemoveRowFromStructure(baseRow, ref ds, ref removedNodes);
					}

					if (retCode == RetCodes.Ok)
					{
						this.grdPackages.BeginUpdate();
						this.grdPackages.Selected.Rows.Clear();
			
						this.grdPackages.DataSource = ds;
						this.grdPackages.DataBind();
						this.RedrawLayout();
					}
				}
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}

			// Sits outside the try, so it also runs after an exception has been turned into a
			// code.
			this.grdPackages.EndUpdate();
			return retCode;
		}
		
		
		/// <summary>
		/// Deletes the folder mmiName inside nodePath through SystemUtil.DeleteFolder. If either
		/// folder does not exist the result stays Fail. An empty nodePath also gives Fail, because
		/// Directory.Exists returns false for an empty string.
		/// </summary>
		public RetCodes RemoveMMIFromFileSystem(string nodePath, string mmiName)
		{
			RetCodes retCode = RetCodes.Fail;
			
			try
			{
				if (System.IO.Directory.Exists(nodePath))
				{
					if (System.IO.Directory.Exists((nodePath != "" ? (nodePath + "\\") : "") + mmiName))
					{
						retCode = SystemUtil.DeleteFolder((nodePath != "" ? (nodePath + "\\") : "") + mmiName, true);
					}
				}
			}
			catch(Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}
			
			return retCode;
		}

		#endregion #####################################   REMOVE MMI   ###############################

		
		#region ###############################################  RELOAD DDL AND DS HANDLER   #########################################
		#region ################################################  PUBLIC   #########################
		
		/// <summary>
		/// Gives every band hidden column headers, 15-pixel indentation and solid row borders. It
		/// then sets up the columns and the initial collapse state and, if the grid has rows,
		/// activates FirstRow and applies SetRowLayout to it.
		/// </summary>
		public RetCodes RedrawLayout()
		{
			RetCodes retCode = RetCodes.Ok;
			
			try
			{
				foreach(UltraGridBand band in this.grdPackages.DisplayLayout.Bands)
				{
					band.ColHeadersVisible = false;
					band.Indentation = 15;
					band.Override.BorderStyleRow = UIElementBorderStyle.Solid;
				}
				
				this.InitColumnVisualization();
				
				if (retCode == RetCodes.Ok)
					this.LoadInitialCollapsement();
				
				if (retCode == RetCodes.Ok && this.grdPackages.Rows.Count > 0)
				{
					this.grdPackages.ActiveRow = this.FirstRow;
					this.SetRowLayout(this.FirstRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
				}
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}
				
			return retCode;
		}

		#endregion ################################################  PUBLIC   #########################
		#region /////////////////////////////////////  PRIVATE   /////////////////////////
		                
		/// <summary>
		/// Linear search for a table whose TableName equals nodeKey exactly. A null DataSet, an
		/// empty key or no match all return Ok with a null result, so callers must check result
		/// rather than the code.
		/// </summary>
		private RetCodes GetParentDataTableFromDataset(string nodeKey, DataSet ds, out DataTable result)
		{
			RetCodes retCode = RetCodes.Ok;
			
			result = null;
			try
			{
				if (ds != null && nodeKey != "" && ds.Tables != null)
				{
					foreach(DataTable t in ds.Tables)
					{
						if (t.TableName == nodeKey)
						{
							result = t;
							break;
						}
					}
				}
			}
			catch (Exception e)
			{
				retCode = GigaTouchGlobal.WriteException(e);
			}
			
			return retCode;
		}	
		#endregion /////////////////////////////////////  PRIVATE   /////////////////////////
		#endregion ######################################  RELOAD DDL AND DS HANDLER   #########################################
		#endregion #####################################   PRIVATE METHODS   ##############################
	}
}
