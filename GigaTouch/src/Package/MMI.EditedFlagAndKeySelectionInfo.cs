/*
 * Holds two MMI helpers: one clears the Edited flag on every module of the loaded structure, the
 * other copies the current key selections into the drink name ids and rebuilds the selection XML
 * objects from them.
 */
using System;
using System.Windows.Forms;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region ========== Methods =========
        public GigaTouchGlobal.RetCodes ResetEditedFlagOnStructure()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // If any link of this chain is null, nothing is reset and Ok is returned.
                    if ((structure != null) &&
                      (structure.Body != null) &&
                      (structure.Body.Modules != null) && (structure.Body.Modules.Modules != null))
                    {
                        Int32 qn = structure.Body.Modules.Modules.Count;
                        for (Int32 m = 0; m < qn; m++)
                        {
                            structure.Body.Modules.Modules[m].Edited = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and the code it maps to becomes the result.
                ret = GigaTouchGlobal.WriteException(e);
            }
            return ret;
        }

        public GigaTouchGlobal.RetCodes KeySelectionInfoToMMI()
        {
            Int32 ret1 = (Int32)GigaTouchGlobal.RetCodes.Ok;
            //
            // Add to xml
            //
            DoubleIntList lst = null;
            // With no key selections, nothing changes.
            if (keySelections != null)
            {
                lst = keySelections.SelectionNameIds;
                if (lst != null)
                {
                    DrinkNameTextIds = lst.NameIdList;
                    GlobalXml.SetEdited(true);
                }
                // Both objects are rebuilt under their previous file names, so SelectionsXml and
                // KeySelectionListXml must already be set.
                SelectionsXml = new XmlSelections(SelectionsXml.FileName, keySelections);
                KeySelectionListXml = new XmlKeySelectionList(KeySelectionListXml.FileName, keySelections);
            }

            // ret1 is never changed, so this returns Ok.
            return (GigaTouchGlobal.RetCodes)ret1;

        }
        #endregion Methods
    }
}
