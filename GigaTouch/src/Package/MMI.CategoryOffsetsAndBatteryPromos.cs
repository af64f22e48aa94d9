/*
 * Keeps the per-category button settings in step with the screens and keyboards that show them,
 * and reads the battery promo picture and text sets. UpdateCategoryOffsets writes up to four
 * per-category values at one index and refreshes the category globals. It then walks the screens,
 * selection keyboard types, parameter keyboard types and container types, re-evaluating each
 * stored Base expression that names a changed list and writing the result into the matching Value
 * field, and can finally persist the globals. GetBatteryPromos turns the battery promo picture and
 * label id ranges into indexed element lists. HasBatteryPromo asks
 * GetBatteryPromo_EntireBatteryPromoButton for an object's promo placement and reports whether
 * usable offsets came back. All three methods catch every exception, pass it to
 * GigaTouchGlobal.WriteException and report failure through their return value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Sets the enabled flag, main picture offset, brand offset and label offset for category
        /// pCategoryIndex, and propagates only the values that actually changed. Each of the four
        /// lists is checked on its own. An index at or past a list's Count skips that list
        /// silently, so lists of unequal length can be partly updated. A negative index passes
        /// every Count check and reaches the indexer. Returns Ok on success; when pSaveOnFile is
        /// set, the result of SaveGlobalsOnFile(true) is returned instead.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateCategoryOffsets(int pCategoryIndex, int pMain, int pBrand, int pMessage, bool pEnabled, bool pSaveOnFile)
        {
            // Nothing inside the try reassigns ret before the save check at the end, so that check
            // always passes there and only pSaveOnFile decides whether the file is written.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // The four flags below record which list really received a different value, and only
            // they decide which Base expressions are re-evaluated. Passing in the current values
            // leaves all four false, and then every tree walk is skipped. This flag covers the
            // main picture offset and drives refresh of ids whose Base names
            // CategoryButtonPictureOffset.
            bool mainChanged = false;
            // Set only when the brand offset differs; drives refresh of picture ids whose Base
            // names CategoryButtonBrandOffset.
            bool brandChanged = false;
            // Set only when the label offset differs; drives refresh of text ids whose Base names
            // CategoryButtonLabelOffset.
            bool messageChanged = false;
            // Set only when the enabled flag differs; drives refresh of visibility fields whose
            // Base names CategoryButtonEnabled.
            bool enabledChanged = false;
            try
            {   //Se ho l'indice e posso aggiornare il valore, setto il valore nuovo e abilito il salvataggio su file
                // Equals compares the stored entry with the argument, so writing the same value
                // leaves the flag false. Example: Count 5, index 2, stored true, pEnabled false
                // sets entry 2 to false and enabledChanged to true. Index 5 would skip this list
                // entirely.
                if (pCategoryIndex < CategoryButtonEnabled.Count && !CategoryButtonEnabled[pCategoryIndex].Equals(pEnabled))
                { CategoryButtonEnabled[pCategoryIndex] = pEnabled; enabledChanged = true; }
                // Example: a valid index with stored offset 10 and pMain 12 stores 12 and turns
                // mainChanged on; pMain 10 changes nothing.
                if (pCategoryIndex < CategoryButtonPictureOffset.Count && !CategoryButtonPictureOffset[pCategoryIndex].Equals(pMain))
                { CategoryButtonPictureOffset[pCategoryIndex] = pMain; mainChanged = true; }
                // The brand offset follows the same compare-then-write rule, independently of the
                // other three lists.
                if (pCategoryIndex < CategoryButtonBrandOffset.Count && !CategoryButtonBrandOffset[pCategoryIndex].Equals(pBrand))
                { CategoryButtonBrandOffset[pCategoryIndex] = pBrand; brandChanged = true; }
                // Label offset last. After this, SetCategoryGlobals runs unconditionally, even
                // when no flag was set or the index was out of range for every list.
                if (pCategoryIndex < CategoryButtonLabelOffset.Count && !CategoryButtonLabelOffset[pCategoryIndex].Equals(pMessage))
                { CategoryButtonLabelOffset[pCategoryIndex] = pMessage; messageChanged = true; }

                //Inizializzo le variabili globali relative alle offset per le categorie
                SetCategoryGlobals();

                //Se c'è stato qualche aggiornamento, aggiorno le schermate dell'MMI
                if (((mainChanged || brandChanged || messageChanged || enabledChanged)) && Screens != null && Screens.Screens != null)
                {
                    // This walk runs only when at least one flag is set and both Screens and its
                    // inner Screens list are non-null. It always comes after SetCategoryGlobals,
                    // so every Base expression is re-evaluated after the globals were refreshed.
                    for (int i = 0; i < Screens.Screens.Count; i++)
                    {   //Se la schermata mostra categorie e ha abilitata la preview, aggiorno i riferimenti ai campi che fanno riferimento alle categorie
                        // Both sides are upper-cased, so Previewable values such as "true", "True"
                        // or "TRUE" qualify and any other text skips the screen. Unlike the
                        // keyboard and container types, a qualifying screen also has its own
                        // labels and picture boxes refreshed, not only those inside its buttons.
                        if (Screens.Screens[i].HasCategory && Screens.Screens[i].Previewable.ToUpper() == "true".ToUpper())
                        {
                            //Se è cambiata la scritta, devo aggiornare sia quelle delle categorie sia quelle dei tasti dentro le categorie
                            if (messageChanged && Screens.Screens[i].Labels != null)
                            {
                                // Top-level screen labels are revisited only when the label offset
                                // changed, and only if the screen's Labels list is non-null.
                                for (int l = 0; l < Screens.Screens[i].Labels.Count; l++)
                                {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                    // HasCategory acts as a prefilter: a label without it is
                                    // skipped even if its Base text mentions the offset.
                                    if (Screens.Screens[i].Labels[l].HasCategory)
                                    {
                                        // Re-evaluation is chosen by a plain substring test on the
                                        // Base expression. A TextId_Base containing
                                        // CategoryButtonLabelOffset is passed to SolveXPath_Int,
                                        // and the integer result replaces TextId_Value. The Base
                                        // text itself is left untouched, so later calls can
                                        // evaluate it again.
                                        if (Screens.Screens[i].Labels[l].TextId_Base.Contains("CategoryButtonLabelOffset"))
                                        { Screens.Screens[i].Labels[l].TextId_Value = this.SolveXPath_Int(Screens.Screens[i].Labels[l].TextId_Base); }
                                        // The GT text id is tested and recomputed independently,
                                        // so a label can have one, both or neither of its ids
                                        // refreshed.
                                        if (Screens.Screens[i].Labels[l].GTTextId_Base.Contains("CategoryButtonLabelOffset"))
                                        { Screens.Screens[i].Labels[l].GTTextId_Value = this.SolveXPath_Int(Screens.Screens[i].Labels[l].GTTextId_Base); }
                                    }
                                }
                            }
                            //Se è cambiata la figura o quella di sfondo o quella del brand eseguo l'aggiornamento sia delle categorie sia dei tasti
                            if ((mainChanged || brandChanged) && Screens.Screens[i].PictureBoxes != null)
                            {
                                // Screen-level picture boxes are revisited when either the picture
                                // offset or the brand offset changed. Only GTPictureId is
                                // recomputed for them; they have no pressed id.
                                for (int j = 0; j < Screens.Screens[i].PictureBoxes.Count; j++)
                                {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                    // Same HasCategory prefilter as for labels.
                                    if (Screens.Screens[i].PictureBoxes[j].HasCategory)
                                    {
                                        // Each test also requires its own flag. With only
                                        // mainChanged set, a box whose Base names
                                        // CategoryButtonBrandOffset keeps its old value.
                                        if (mainChanged && Screens.Screens[i].PictureBoxes[j].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                        { Screens.Screens[i].PictureBoxes[j].GTPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].PictureBoxes[j].GTPictureId_Base); }
                                        // If a Base names both offsets and both flags are set,
                                        // GTPictureId_Value is computed twice from the same Base,
                                        // and the second assignment is the one kept.
                                        if (brandChanged && Screens.Screens[i].PictureBoxes[j].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                        { Screens.Screens[i].PictureBoxes[j].GTPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].PictureBoxes[j].GTPictureId_Base); }
                                    }
                                }
                            }

                            //Se sto cambiando qualunque campo, aggiorno i bottoni
                            if ((mainChanged || brandChanged || messageChanged || enabledChanged) && Screens.Screens[i].Buttons != null)
                            {
                                // Buttons are visited whenever any flag is set. Inside, each flag
                                // gates its own group of fields, so a change to the label offset
                                // alone touches only the button's labels.
                                for (int j = 0; j < Screens.Screens[i].Buttons.Count; j++)
                                {   //Se il bottone ha campi che fanno riferimenti alle categorie, li aggiorno
                                    // A button without HasCategory is skipped as a whole,
                                    // including its nested picture boxes and labels.
                                    if (Screens.Screens[i].Buttons[j].HasCategory)
                                    {
                                        // Visibility depends only on the enabled list.
                                        if (enabledChanged)
                                        {
                                            // The Boolean result of SolveXPath_Bool is stored as
                                            // the text "true" or "false", not as a bool.
                                            if (Screens.Screens[i].Buttons[j].Visible_Base.Contains("CategoryButtonEnabled"))
                                            { Screens.Screens[i].Buttons[j].Visible_Value = this.SolveXPath_Bool(Screens.Screens[i].Buttons[j].Visible_Base) ? "true" : "false"; }
                                            // GTVisible is handled the same way as Visible but
                                            // tested separately, so either one can be refreshed
                                            // alone.
                                            if (Screens.Screens[i].Buttons[j].GTVisible_Base.Contains("CategoryButtonEnabled"))
                                            { Screens.Screens[i].Buttons[j].GTVisible_Value = this.SolveXPath_Bool(Screens.Screens[i].Buttons[j].GTVisible_Base) ? "true" : "false"; }
                                        }
                                        // One gate covers all picture-related fields, both those
                                        // of the button itself and those of its nested picture
                                        // boxes.
                                        if (mainChanged || brandChanged)
                                        {   //Se il pulsante di per sè contiene campi che fanno riferimento alle categorie, aggiorno quelli del pulsante a prescindere dalle figure dentro
                                            // With mainChanged, the normal and the pressed picture
                                            // ids are each recomputed when their own Base mentions
                                            // CategoryButtonPictureOffset.
                                            if (mainChanged)
                                            {
                                                // Normal image id of the button.
                                                if (Screens.Screens[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                                { Screens.Screens[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].GTPictureId_Base); }
                                                // The pressed id is checked on its own, so a button
                                                // can refresh its normal image while keeping a
                                                // pressed image whose Base names no category list.
                                                if (Screens.Screens[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                                { Screens.Screens[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].GTPressedPictureId_Base); }
                                            }
                                            // The brand block repeats the same two tests for
                                            // CategoryButtonBrandOffset. It runs after the main
                                            // block, so when both apply to one Base the brand pass
                                            // writes last.
                                            if (brandChanged)
                                            {
                                                // Normal image id, brand variant.
                                                if (Screens.Screens[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                                { Screens.Screens[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].GTPictureId_Base); }
                                                // Pressed image id, brand variant.
                                                if (Screens.Screens[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                                { Screens.Screens[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].GTPressedPictureId_Base); }
                                            }
                                            //Se il pulsante contiene figure e queste hanno campi che fanno riferimento alle categorie, aggiorno anche quelli
                                            if (Screens.Screens[i].Buttons[j].PictureBoxes != null)
                                            {
                                                // Nested picture boxes inside the button follow the
                                                // same per-flag rules as screen-level picture boxes
                                                // and are reached only through the picture gate
                                                // above.
                                                for (int k = 0; k < Screens.Screens[i].Buttons[j].PictureBoxes.Count; k++)
                                                {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                                    // Nested boxes need their own HasCategory as well;
                                                    // the button's flag is not enough.
                                                    if (Screens.Screens[i].Buttons[j].PictureBoxes[k].HasCategory)
                                                    {
                                                        // Main offset test for a nested box.
                                                        if (mainChanged && Screens.Screens[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                                        { Screens.Screens[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                        // Brand offset test for a nested box; evaluated
                                                        // after the main test for the same box.
                                                        if (brandChanged && Screens.Screens[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                                        { Screens.Screens[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                    }
                                                }
                                            }
                                        }
                                        //Se il pulsante contiene delle scritte che hanno campi che fanno riferimento alle categorie, aggiorno quelli
                                        if (messageChanged && Screens.Screens[i].Buttons[j].Labels != null)
                                        {
                                            // Button labels sit outside the picture gate and are
                                            // refreshed under messageChanged alone, so a
                                            // label-only change still reaches them.
                                            for (int k = 0; k < Screens.Screens[i].Buttons[j].Labels.Count; k++)
                                            {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                                // Per-label HasCategory prefilter, as for
                                                // screen-level labels.
                                                if (Screens.Screens[i].Buttons[j].Labels[k].HasCategory)
                                                {
                                                    // Plain text id of the button label.
                                                    if (Screens.Screens[i].Buttons[j].Labels[k].TextId_Base.Contains("CategoryButtonLabelOffset"))
                                                    { Screens.Screens[i].Buttons[j].Labels[k].TextId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].Labels[k].TextId_Base); }
                                                    // GT text id of the button label, tested
                                                    // independently.
                                                    if (Screens.Screens[i].Buttons[j].Labels[k].GTTextId_Base.Contains("CategoryButtonLabelOffset"))
                                                    { Screens.Screens[i].Buttons[j].Labels[k].GTTextId_Value = this.SolveXPath_Int(Screens.Screens[i].Buttons[j].Labels[k].GTTextId_Base); }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Se c'è stato qualche aggiornamento, aggiorno l'MMI della SK
                if (((mainChanged || brandChanged || messageChanged || enabledChanged)) && SelectionKeyboardTypes != null && SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                {
                    // Selection keyboard types get the same button refresh as screens, with fewer
                    // requirements: each type needs only HasCategory and a non-null Buttons list.
                    // There is no Previewable check, and nothing outside the buttons is visited.
                    for (int i = 0; i < SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                    {   //Se l'MMI ha delle categorie, aggiorno i riferimenti ai campi che fanno riferimento alle stesse all'interno dei pulsanti contenuti
                        // A type with a null Buttons list is skipped instead of failing.
                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].HasCategory && SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons != null)
                        {
                            for (int j = 0; j < SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons.Count; j++)
                            {   //Se il bottone ha campi che fanno riferimenti alle categorie, li aggiorno
                                // Buttons of selection keyboard types use the same HasCategory
                                // gate as screen buttons.
                                if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].HasCategory)
                                {
                                    // The visibility refresh here follows the same rule as for
                                    // screens, storing "true" or "false" text.
                                    if (enabledChanged)
                                    {
                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Visible_Base.Contains("CategoryButtonEnabled"))
                                        { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Visible_Value = this.SolveXPath_Bool(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Visible_Base) ? "true" : "false"; }
                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTVisible_Base.Contains("CategoryButtonEnabled"))
                                        { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTVisible_Value = this.SolveXPath_Bool(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTVisible_Base) ? "true" : "false"; }
                                    }
                                    // The picture gate covers the button's own ids and its nested
                                    // picture boxes.
                                    if (mainChanged || brandChanged)
                                    {   //Se il pulsante di per sè contiene campi che fanno riferimento alle categorie, aggiorno quelli del pulsante a prescindere dalle figure dentro
                                        // Main offset pass for the button's normal and pressed
                                        // ids.
                                        if (mainChanged)
                                        {
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                            { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPictureId_Base); }
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                            { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base); }
                                        }
                                        // Brand offset pass, run after the main pass.
                                        if (brandChanged)
                                        {
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                            { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPictureId_Base); }
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                            { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base); }
                                        }
                                        //Se il pulsante contiene figure e queste hanno campi che fanno riferimento alle categorie, aggiorno anche quelli
                                        if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes != null)
                                        {
                                            // Nested picture boxes of selection keyboard buttons.
                                            for (int k = 0; k < SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                            {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                                if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].HasCategory)
                                                {
                                                    if (mainChanged && SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                                    { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                    if (brandChanged && SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                                    { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                }
                                            }
                                        }
                                    }
                                    //Se il pulsante contiene delle scritte che hanno campi che fanno riferimento alle categorie, aggiorno quelli
                                    if (messageChanged && SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels != null)
                                    {
                                        // Label refresh, again independent of the picture gate.
                                        for (int k = 0; k < SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels.Count; k++)
                                        {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                            if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].HasCategory)
                                            {
                                                if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].TextId_Base.Contains("CategoryButtonLabelOffset"))
                                                { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].TextId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].TextId_Base); }
                                                if (SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].GTTextId_Base.Contains("CategoryButtonLabelOffset"))
                                                { SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].GTTextId_Value = this.SolveXPath_Int(SelectionKeyboardTypes.SelectionKeyboardTypes[i].Buttons[j].Labels[k].GTTextId_Base); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Se c'è stato qualche aggiornamento, aggiorno l'MMI della PK
                if (((mainChanged || brandChanged || messageChanged || enabledChanged)) && ParameterKeyboardTypes != null && ParameterKeyboardTypes.ParameterKeyboardTypes != null)
                {
                    // Parameter keyboard types are handled exactly like selection keyboard types.
                    // A change to the per-button rules must be repeated in all four walks, or the
                    // walks will diverge.
                    for (int i = 0; i < ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
                    {   //Se l'MMI ha delle categorie, aggiorno i riferimenti ai campi che fanno riferimento alle stesse all'interno dei pulsanti contenuti
                        // Same type-level requirements as for selection keyboards: HasCategory and
                        // non-null Buttons.
                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].HasCategory && ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons != null)
                        {
                            for (int j = 0; j < ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons.Count; j++)
                            {   //Se il bottone ha campi che fanno riferimenti alle categorie, li aggiorno
                                // Per-button HasCategory gate.
                                if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].HasCategory)
                                {
                                    // Visibility refresh for parameter keyboard buttons.
                                    if (enabledChanged)
                                    {
                                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Visible_Base.Contains("CategoryButtonEnabled"))
                                        { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Visible_Value = this.SolveXPath_Bool(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Visible_Base) ? "true" : "false"; }
                                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTVisible_Base.Contains("CategoryButtonEnabled"))
                                        { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTVisible_Value = this.SolveXPath_Bool(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTVisible_Base) ? "true" : "false"; }
                                    }
                                    // Picture gate for parameter keyboard buttons and their nested
                                    // boxes.
                                    if (mainChanged || brandChanged)
                                    {   //Se il pulsante di per sè contiene campi che fanno riferimento alle categorie, aggiorno quelli del pulsante a prescindere dalle figure dentro
                                        if (mainChanged)
                                        {
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                            { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPictureId_Base); }
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                            { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base); }
                                        }
                                        if (brandChanged)
                                        {
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                            { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPictureId_Base); }
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                            { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].GTPressedPictureId_Base); }
                                        }
                                        //Se il pulsante contiene figure e queste hanno campi che fanno riferimento alle categorie, aggiorno anche quelli
                                        if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes != null)
                                        {
                                            // Nested picture boxes of parameter keyboard buttons.
                                            for (int k = 0; k < ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                            {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                                if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].HasCategory)
                                                {
                                                    if (mainChanged && ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                                    { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                    if (brandChanged && ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                                    { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                }
                                            }
                                        }
                                    }
                                    //Se il pulsante contiene delle scritte che hanno campi che fanno riferimento alle categorie, aggiorno quelli
                                    if (messageChanged && ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels != null)
                                    {
                                        // Label refresh for parameter keyboard buttons.
                                        for (int k = 0; k < ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels.Count; k++)
                                        {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                            if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].HasCategory)
                                            {
                                                if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].TextId_Base.Contains("CategoryButtonLabelOffset"))
                                                { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].TextId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].TextId_Base); }
                                                if (ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTTextId_Base.Contains("CategoryButtonLabelOffset"))
                                                { ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTTextId_Value = this.SolveXPath_Int(ParameterKeyboardTypes.ParameterKeyboardTypes[i].Buttons[j].Labels[k].GTTextId_Base); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Se c'è stato qualche aggiornamento, aggiorno l'MMI dei container
                if (((mainChanged || brandChanged || messageChanged || enabledChanged)) && ContainerTypes != null && ContainerTypes.ContainerTypes != null)
                {
                    // Container types are the last of the four walks and use the same button-only
                    // refresh. Each walk checks its own outer collections for null, so a missing
                    // collection skips only that walk.
                    for (int i = 0; i < ContainerTypes.ContainerTypes.Count; i++)
                    {   //Se l'MMI ha delle categorie, aggiorno i riferimenti ai campi che fanno riferimento alle stesse all'interno dei pulsanti contenuti
                        // Type-level requirements match the keyboard walks.
                        if (ContainerTypes.ContainerTypes[i].HasCategory && ContainerTypes.ContainerTypes[i].Buttons != null)
                        {
                            for (int j = 0; j < ContainerTypes.ContainerTypes[i].Buttons.Count; j++)
                            {   //Se il bottone ha campi che fanno riferimenti alle categorie, li aggiorno
                                // Per-button HasCategory gate.
                                if (ContainerTypes.ContainerTypes[i].Buttons[j].HasCategory)
                                {
                                    // Visibility refresh for container buttons.
                                    if (enabledChanged)
                                    {
                                        if (ContainerTypes.ContainerTypes[i].Buttons[j].Visible_Base.Contains("CategoryButtonEnabled"))
                                        { ContainerTypes.ContainerTypes[i].Buttons[j].Visible_Value = this.SolveXPath_Bool(ContainerTypes.ContainerTypes[i].Buttons[j].Visible_Base) ? "true" : "false"; }
                                        if (ContainerTypes.ContainerTypes[i].Buttons[j].GTVisible_Base.Contains("CategoryButtonEnabled"))
                                        { ContainerTypes.ContainerTypes[i].Buttons[j].GTVisible_Value = this.SolveXPath_Bool(ContainerTypes.ContainerTypes[i].Buttons[j].GTVisible_Base) ? "true" : "false"; }
                                    }
                                    // Picture gate for container buttons and their nested boxes.
                                    if (mainChanged || brandChanged)
                                    {   //Se il pulsante di per sè contiene campi che fanno riferimento alle categorie, aggiorno quelli del pulsante a prescindere dalle figure dentro
                                        if (mainChanged)
                                        {
                                            if (ContainerTypes.ContainerTypes[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                            { ContainerTypes.ContainerTypes[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].GTPictureId_Base); }
                                            if (ContainerTypes.ContainerTypes[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                            { ContainerTypes.ContainerTypes[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].GTPressedPictureId_Base); }
                                        }
                                        if (brandChanged)
                                        {
                                            if (ContainerTypes.ContainerTypes[i].Buttons[j].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                            { ContainerTypes.ContainerTypes[i].Buttons[j].GTPictureId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].GTPictureId_Base); }
                                            if (ContainerTypes.ContainerTypes[i].Buttons[j].GTPressedPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                            { ContainerTypes.ContainerTypes[i].Buttons[j].GTPressedPictureId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].GTPressedPictureId_Base); }
                                        }
                                        //Se il pulsante contiene figure e queste hanno campi che fanno riferimento alle categorie, aggiorno anche quelli
                                        if (ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes != null)
                                        {
                                            // Nested picture boxes of container buttons.
                                            for (int k = 0; k < ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes.Count; k++)
                                            {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                                if (ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].HasCategory)
                                                {
                                                    if (mainChanged && ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonPictureOffset"))
                                                    { ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                    if (brandChanged && ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base.Contains("CategoryButtonBrandOffset"))
                                                    { ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].PictureBoxes[k].GTPictureId_Base); }
                                                }
                                            }
                                        }
                                    }
                                    //Se il pulsante contiene delle scritte che hanno campi che fanno riferimento alle categorie, aggiorno quelli
                                    if (messageChanged && ContainerTypes.ContainerTypes[i].Buttons[j].Labels != null)
                                    {
                                        // Label refresh for container buttons.
                                        for (int k = 0; k < ContainerTypes.ContainerTypes[i].Buttons[j].Labels.Count; k++)
                                        {   //Se il campo ha valori che fanno riferimento alle categorie, lo aggiorno
                                            if (ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].HasCategory)
                                            {
                                                if (ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].TextId_Base.Contains("CategoryButtonLabelOffset"))
                                                { ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].TextId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].TextId_Base); }
                                                if (ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTTextId_Base.Contains("CategoryButtonLabelOffset"))
                                                { ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTTextId_Value = this.SolveXPath_Int(ContainerTypes.ContainerTypes[i].Buttons[j].Labels[k].GTTextId_Base); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //Salvo gli aggiornamenti su memoria permanente se richiesto
                if (ret == GigaTouchGlobal.RetCodes.Ok && pSaveOnFile)
                { ret = this.SaveGlobalsOnFile(true); }
            }
            catch (Exception ex)
            { ret = GigaTouchGlobal.WriteException(ex); }
            // Before this return, when ret is still Ok and pSaveOnFile is set,
            // SaveGlobalsOnFile(true) runs even if nothing changed, and its code becomes the
            // result. Any exception inside the try, including one raised by a called helper,
            // becomes the WriteException result. The list entries and Value fields already written
            // stay as they are.
            return ret;
        }

        /// <summary>
        /// Lists the battery promo picture and label choices as indexed elements. Each out list
        /// stays null when its offset field is null; otherwise it is created, and it stays empty
        /// when the set length is zero or less. Element i pairs index i with the resource at i plus
        /// the set's minimum id. Example: with picture set minimum 300 and length 3, the entries
        /// are (0, name of 300), (1, name of 301), (2, name of 302).
        /// </summary>
        public GigaTouchGlobal.RetCodes GetBatteryPromos(out List<BatteryPromoMainElement> pMains, out List<BatteryPromoMessageElement> pMessages)
        {
            // Stays Ok unless an exception is caught.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Out parameters must be assigned on every path, so both start null. After an
            // exception they may hold null or a partly filled list.
            pMains = null;
            pMessages = null;
            try
            {
                // The offset field only decides whether the list is built; the range itself comes
                // from the picture set minimum and length.
                if (this.BatteryPromoButtonPictureOffset != null)
                {
                    // A new list is created on each call, so callers receive their own list.
                    pMains = new List<BatteryPromoMainElement>();
                    // The loop index serves both as the element's index and as the distance from
                    // BatteryPromoButtonPictureSetMin.
                    for (int i = 0; i < this.BatteryPromoButtonPictureSetLength; i++)
                    { pMains.Add(new BatteryPromoMainElement(i, this.GetPictureFullName(i + this.BatteryPromoButtonPictureSetMin))); }

                }
                // Label choices are gated by their own offset field, independently of the
                // pictures, so one list can be null while the other is filled.
                if (this.BatteryPromoButtonLabelOffset != null)
                {
                    // New list per call, as for pictures.
                    pMessages = new List<BatteryPromoMessageElement>();
                    // Same index scheme as the pictures, using BatteryPromoButtonLabelSetMin and
                    // GetText.
                    for (int i = 0; i < this.BatteryPromoButtonLabelSetLength; i++)
                    { pMessages.Add(new BatteryPromoMessageElement(i, this.GetText(i + this.BatteryPromoButtonLabelSetMin))); }
                }
            }
            catch (Exception ex)
            { ret = GigaTouchGlobal.WriteException(ex); }
            // A code other than Ok means either list may be null or incomplete.
            return ret;
        }

        /// <summary>
        /// Reports whether targetObject has a usable battery promo placement. It seeds locals from
        /// the battery promo globals and lets GetBatteryPromo_EntireBatteryPromoButton update them
        /// by reference. It returns true only when that call returns Ok and the page offset, main
        /// picture set minimum and message set minimum are all zero or more. Every other value the
        /// call produces is ignored, and any exception is logged and yields false.
        /// </summary>
        public bool HasBatteryPromo(StateMachineObjectDefinition targetObject)
        {
            // Starts at -1, so unless the call sets it to zero or more the answer is false.
            int entirePageOffset = -1;
            // This and the other ref values that are not tested are passed only to fill the call's
            // ref parameters; their results are not read here.
            int gtButtonOffset = -1;
            // Seeded with the global picture set minimum. The call may replace it through ref, and
            // whatever it holds afterwards is what gets tested.
            int mainPictureSetMin = this.BatteryPromoButtonPictureSetMin;
            // Output only; not tested.
            int anonimousPictureSetMin = this.BatteryPromoButtonPictureSetMinDisabili;
            int pictureSetCurrAssigned = -1;
            int pictureSetLength = this.BatteryPromoButtonPictureSetLength;
            // Seeded from the label set minimum and tested like mainPictureSetMin.
            int messageSetMin = this.BatteryPromoButtonLabelSetMin;
            int messageSetCurrAssigned = -1;
            int messageSetLength = this.BatteryPromoButtonLabelSetLength;
            // Output only; not read after the call.
            bool showAnonimously = false;
            // Stays false on every path except full success.
            bool ret = false;
            try
            {
                // The && chain short-circuits, so a non-Ok code stops before any offset is looked
                // at. Example: Ok with entirePageOffset 0, mainPictureSetMin 300 and messageSetMin
                // 50 gives true; the same with entirePageOffset -1 gives false.
                if (this.GetBatteryPromo_EntireBatteryPromoButton(targetObject, ref entirePageOffset, ref gtButtonOffset, ref mainPictureSetMin, ref anonimousPictureSetMin, ref pictureSetCurrAssigned, ref pictureSetLength, ref messageSetMin, ref messageSetCurrAssigned, ref messageSetLength, ref showAnonimously) == GigaTouchGlobal.RetCodes.Ok && entirePageOffset >= 0 && mainPictureSetMin >= 0 && messageSetMin >= 0)
                { ret = true; }
            }
            catch (Exception ex)
            {
                // The code returned by WriteException is dropped. Callers see only false, the same
                // answer as for an object with no promo.
                GigaTouchGlobal.WriteException(ex);
                // Reset to false in the catch as well.
                ret = false;
            }
            // Returns true only when the call succeeded and all three tested offsets were zero or
            // more.
            return ret;
        }
    }
}
