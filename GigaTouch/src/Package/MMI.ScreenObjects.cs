using System;
using System.Collections.Generic;
using System.Globalization;
using GigaTouch;
using Infragistics.Win;
using System.Linq;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region ========================================
        /// <summary>
        /// Swap the contents of two selection buttons and save the selection list
        /// /두 선택 버튼의 내용을 교환하고 선택 리스트를 저장
        /// </summary>
        /// <param name="selectionButtonInfo_A">
        /// First selection button information /첫 번째 선택 버튼 정보
        /// </param>
        /// <param name="selectionButtonInfo_B">
        /// Second selection button information /두 번째 선택 버튼 정보
        /// </param>
        /// <returns>
        /// Success or Error Code /성공 or 에러코드 반환
        /// </returns>
        public GigaTouchGlobal.RetCodes SwapSelectionButtons(ref KeySelectionInfoStep selectionButtonInfo_A, 
                                                             ref KeySelectionInfoStep selectionButtonInfo_B)
        {
            // Both arguments must be non-null, because their KeyId is read before any check.
            // Nothing is done unless KeySelectionListXml is loaded.
            GigaTouchGlobal.RetCodes Res = GigaTouchGlobal.RetCodes.Ok;
            int keyIdA = -1;
            int keyIdB = -1;
            KeySelectionInfoStep tmpKeySelection = null;

            try
            {
                if (KeySelectionListXml != null)
                {
                    // Order the pair so A always holds the lower KeyId. Both parameters are ref,
                    // so the caller sees this reordering even when no matching entries are found
                    // later.
                    if (selectionButtonInfo_A.KeyId > selectionButtonInfo_B.KeyId)
                    {
                        tmpKeySelection = selectionButtonInfo_B;
                        selectionButtonInfo_B = selectionButtonInfo_A;
                        selectionButtonInfo_A = tmpKeySelection;

                        tmpKeySelection = null;
                    }

                    // Both indexes are found in a single pass, and the loop stops as soon as both
                    // are known. If A and B share a KeyId, the else-if never sets keyIdB, so no
                    // merge happens.
                    for (int i = 0; i < this.keySelections.Count; i++)
                    {
                        if (this.keySelections.Selections[i].KeyId == selectionButtonInfo_A.KeyId)
                        {
                            keyIdA = i;

                            int tmp = this.keySelections.Selections[i].BaseSelectionId;
                        }
                        else if (this.keySelections.Selections[i].KeyId == selectionButtonInfo_B.KeyId)
                        {
                            keyIdB = i;

                            int tmp = this.keySelections.Selections[i].BaseSelectionId;
                        }

                        if (keyIdA != -1 && keyIdB != -1)
                        {
                            // The copy of entry A must be taken before the first merge, because
                            // that merge may change entry A in place. The second merge then gives
                            // entry B the values A held before the swap.
                            tmpKeySelection = new KeySelectionInfoStep(this.keySelections.Selections[keyIdA]);

                            this.keySelections.Selections[keyIdA].MergeSelectionInfo(this.keySelections.Selections[keyIdB]);
                            this.keySelections.Selections[keyIdB].MergeSelectionInfo(tmpKeySelection);

                            // From here the caller's references point at the live entries in
                            // keySelections, not at the objects passed in. Later edits through
                            // them change the list directly.
                            selectionButtonInfo_A = this.keySelections.Selections[keyIdA];
                            selectionButtonInfo_B = this.keySelections.Selections[keyIdB];

                            break;
                        }
                    }

                    // The save runs whenever both references are non-null. This includes the case
                    // where one key was not in the list and nothing was merged.
                    if (selectionButtonInfo_A != null && selectionButtonInfo_B != null)
                    {
                        this.keySelections.Edited = true;
                        SaveSelections(null, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while saving, becomes the code from
                // WriteException. By then the ref arguments may already have been reordered.
                Res = GigaTouchGlobal.WriteException(ex);
            }

            return Res;
        }
        #endregion

        /// <summary>
        /// Clears the triad Id and pictures from every selection key that uses the given triad.
        /// Passing -1 does nothing and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveTriadId(int triadIdToRemove)
        {
            GigaTouchGlobal.RetCodes Result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if(triadIdToRemove != -1)
                {
                    // The offset must be positive. An int modulo by zero throws
                    // DivideByZeroException, which would land in the catch and skip the
                    // exact-match pass below.
                    if (this.keySelections != null && this.DrinkButtonIdKeyboardOffset > 0)
                    {
                        for (int i = 0; i < this.keySelections.Count; i++)
                        {
                            // Ids are compared by their remainder modulo
                            // DrinkButtonIdKeyboardOffset, so the same key is cleared on every
                            // keyboard. With an offset of 100, removing 105 also clears entries
                            // whose TriadId is 5 or 205. For a non-negative id, entries already at
                            // -1 are not hit, because in C# -1 % 100 is -1.
                            if (this.keySelections.Selections[i].TriadId % this.DrinkButtonIdKeyboardOffset == triadIdToRemove % this.DrinkButtonIdKeyboardOffset)
                            {
                                this.keySelections.Selections[i].TriadId        = -1;
                                this.keySelections.Selections[i].TriadPictures  = null;
                            }
                                
                        }
                    }

                    // This is the exact-match pass. When the offset is zero or negative, it is the
                    // only clearing that happens. When the offset is positive, the loop above has
                    // already cleared these entries.
                    for(int i = 0; i < this.keySelections.Count; i++)
                    {
                        if(this.keySelections.Selections[i].TriadId == triadIdToRemove)
                        {
                            this.keySelections.Selections[i].TriadId        = -1;
                            this.keySelections.Selections[i].TriadPictures  = null;
                        }
                    }

                    if (this.SelectionsXml != null)
                    {
                        // This only marks the selections as edited. Nothing is written out here,
                        // unlike SwapSelectionButtons, so the caller decides when to save.
                        this.SelectionsXml.SetEdited(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves the entries cleared so far as they are, and returns the
                // code from WriteException.
                Result = GigaTouchGlobal.WriteException(ex);
            }

            return Result;
        }

        #region ========================================
        /// <summary>
        /// Call when the font id / language id is changed and update the state machine object
        /// /폰트id, 언어 id 가 변경되었을때 호출해주고, 상태머신 오브젝트 업데이트
        /// </summary>
        /// <param name="pNewValue">
        /// Changed font id or language id /변경된 font id 또는 language id
        /// </param>
        /// <param name="pOldValue">
        /// Previous font id or language id /변경전 font id 또는 language id
        /// </param>
        /// <param name="pObject">
        /// The changed information item /변경된 정보 item
        /// </param>
        /// <param name="pAttribute">
        /// The attribute to update. Button - FontId, LanguageId Label - FontId, SelectionNameTextId etc
        /// /변경 할 속성. Button - FontId, LanguageId Label - FontId, SelectionNameTextId 등 변경 할 속성
        /// </param>
        /// <returns>
        /// Success or Error Code /성공 or 에러코드 반환
        /// </returns>
        public GigaTouchGlobal.RetCodes UpdateStateMachineObjectAttribute(object pNewValue, object pOldValue,
                                                                          StateMachineObjectDefinition pObject, string pAttribute)
        {
            GigaTouchGlobal.RetCodes Result = GigaTouchGlobal.RetCodes.Ok;
            bool isDefined = true;

            try
            {
                // A null pObject returns Ok with no change and no save.
                if (pObject != null)
                {
                    switch (pObject.Type)
                    {
                        // Attribute update from button /버튼에서 속성 업데이트
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                            XmlStateMachine_Button button = null;

                            switch (pObject.KeyboardType)
                            {
                                // Non-keyboard /키보드가 아닌 경우
                                case GigaTouchGlobal.KeyboardType.None:
                                    for (int i = 0; i < this.Screens.Screens.Count; i++)
                                    {
                                        // The loop writes each screen's Id into the caller's
                                        // pObject before every lookup. The attribute is therefore
                                        // changed on every screen that holds an object with this
                                        // item definition. On return pObject holds the Id of the
                                        // last screen in the list, not the one it came in with.
                                        pObject.ScreenId = this.Screens.Screens[i].Id;
                                        button = this.GetButton(pObject);

                                        if (button != null)
                                        {
                                            // Buttons accept only "FontId" and "LanguageId", and
                                            // the match is case-sensitive. Any other name leaves
                                            // the button unchanged, but it is still written back
                                            // and the state machine is still saved.
                                            switch (pAttribute)
                                            {
                                                case "FontId":
                                                    // The (int) unboxing only works when pNewValue is a
                                                    // boxed int. A boxed long or short, or a string,
                                                    // throws InvalidCastException. The catch turns that
                                                    // into an error code, and the save is skipped.
                                                    button.FontId = (int)pNewValue;
                                                    break;
                                                case "LanguageId":
                                                    button.LanguageId = (int)pNewValue;
                                                    break;
                                            }

                                            SetButton(button, pObject);
                                        }
                                    }
                                    break;
                                // Parameter keyboard /파라미터 키보드
                                case GigaTouchGlobal.KeyboardType.Parameter:
                                    for (int i = 0; i < this.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
                                    {
                                        // KeyboardLayout on the caller's pObject is overwritten
                                        // with each parameter keyboard layout in turn. The change
                                        // reaches every layout that holds this item, and pObject
                                        // is left at the last layout on return.
                                        pObject.KeyboardLayout = this.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout;
                                        button = this.GetButton(pObject);

                                        if (button != null)
                                        {
                                            switch (pAttribute)
                                            {
                                                case "FontId":
                                                    button.FontId = (int)pNewValue;
                                                    break;
                                                case "LanguageId":
                                                    button.LanguageId = (int)pNewValue;
                                                    break;
                                            }

                                            SetButton(button, pObject);
                                        }
                                    }
                                    break;
                                // Container keyboard /컨테이너 키보드
                                case GigaTouchGlobal.KeyboardType.Container:
                                    for (int i = 0; i < this.ContainerTypes.ContainerTypes.Count; i++)
                                    {
                                        // As above, pObject.KeyboardLayout is left at the last
                                        // container layout when the loop ends.
                                        pObject.KeyboardLayout = this.ContainerTypes.ContainerTypes[i].Layout;
                                        button = this.GetButton(pObject);

                                        if (button != null)
                                        {
                                            switch (pAttribute)
                                            {
                                                case "FontId":
                                                    button.FontId = (int)pNewValue;
                                                    break;
                                                case "LanguageId":
                                                    button.LanguageId = (int)pNewValue;
                                                    break;
                                            }

                                            SetButton(button, pObject);
                                        }
                                    }
                                    break;
                                // Selection Keyboard /선택 키보드
                                case GigaTouchGlobal.KeyboardType.Selection:
                                    for (int i = 0; i < this.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                                    {
                                        // As above, pObject.KeyboardLayout is left at the last
                                        // selection keyboard layout when the loop ends.
                                        pObject.KeyboardLayout = this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout;
                                        button = this.GetButton(pObject);

                                        if (button != null)
                                        {
                                            switch (pAttribute)
                                            {
                                                case "FontId":
                                                    button.FontId = (int)pNewValue;
                                                    break;
                                                case "LanguageId":
                                                    button.LanguageId = (int)pNewValue;
                                                    break;
                                            }
                                            SetButton(button, pObject);
                                        }
                                    }
                                    break;
                            }
                            break;
                        // Update font attribute from Label /레이블에서 폰트 속성 업데이트
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            XmlStateMachine_Label label = null;

                            switch (pObject.KeyboardType)
                            {
                                // Non-keyboard /키보드가 아닌 경우
                                case GigaTouchGlobal.KeyboardType.None:
                                    for (int i = 0; i < this.Screens.Screens.Count; i++)
                                    {
                                        // Labels follow the same pattern: pObject.ScreenId is
                                        // rewritten per screen and keeps the last screen's Id
                                        // afterwards.
                                        pObject.ScreenId = this.Screens.Screens[i].Id;
                                        label = this.GetLabel(pObject);

                                        if (label != null)
                                        {
                                            // Labels accept "FontId" and "SelectionNameTextId";
                                            // "LanguageId" has no effect on labels.
                                            switch (pAttribute)
                                            {
                                                case "FontId":
                                                    label.FontId = (int)pNewValue;
                                                    break;

                                                case "SelectionNameTextId":
                                                    label.SelectionNameTextId = (int)pNewValue;
                                                    break;
                                            }

                                            SetLabel(label, pObject);
                                        }
                                    }
                                    break;
                                // Parameter keyboard /파라미터 키보드
                                case GigaTouchGlobal.KeyboardType.Parameter:
                                    for (int i = 0; i < this.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; i++)
                                    {
                                        pObject.KeyboardLayout = this.ParameterKeyboardTypes.ParameterKeyboardTypes[i].Layout;
                                        label = this.GetLabel(pObject);

                                        if(label != null)
                                        {
                                            switch(pAttribute)
                                            {
                                                case "FontId":
                                                    label.FontId = (int)pNewValue;
                                                    break;

                                                case "SelectionNameTextId":
                                                    label.SelectionNameTextId = (int)pNewValue;
                                                    break;
                                            }

                                            SetLabel(label, pObject);
                                        }
                                    }
                                    break;
                                // Container keyboard /컨테이너 키보드
                                case GigaTouchGlobal.KeyboardType.Container:
                                    for (int i = 0; i < this.ContainerTypes.ContainerTypes.Count; i++)
                                    {
                                        pObject.KeyboardLayout = this.ContainerTypes.ContainerTypes[i].Layout;
                                        label = this.GetLabel(pObject);

                                        if (label != null)
                                        {
                                            switch(pAttribute)
                                            {
                                                case "FontId":
                                                    label.FontId = (int)pNewValue;
                                                    break;

                                                case "SelectionNameTextId":
                                                    label.SelectionNameTextId = (int)pNewValue;
                                                    break;
                                            }

                                            SetLabel(label, pObject);
                                        }
                                    }
                                    break;
                                // Selection Keyboard /선택 키보드
                                case GigaTouchGlobal.KeyboardType.Selection:
                                    for (int i = 0; i < this.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                                    {
                                        pObject.KeyboardLayout = this.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Layout;
                                        label = this.GetLabel(pObject);

                                        if (label != null)
                                        {
                                            switch(pAttribute)
                                            {
                                                case "FontId":
                                                    label.FontId = (int)pNewValue;
                                                    break;

                                                case "SelectionNameTextId":
                                                    label.SelectionNameTextId = (int)pNewValue;
                                                    break;
                                            }

                                            SetLabel(label, pObject);
                                        }
                                    }
                                    break;
                            }
                            break;
                        // Update font attribute from LabelChar /레이블캐릭터에서 폰트 속성 업데이트
                        case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                            XmlStateMachine_LabelChar labelChar = null;
                            labelChar = GetLabelChar(pObject);

                            // LabelChar, DateTime, SelectionButton and Slider objects are looked
                            // up once, with no screen or layout loop, and accept only "FontId".
                            if (labelChar != null && pAttribute == "FontId")
                            {
                                labelChar.FontId = (int)pNewValue;
                                SetLabelChar(labelChar, pObject);
                            }
                            break;
                        // Update font attribute from Calendar /달력에서 폰트 속성 업데이트
                        case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                            XmlStateMachine_DateTime datetime = null;
                            datetime = GetDateTime(pObject);

                            if(datetime != null && pAttribute == "FontId")
                            {
                                datetime.FontId = (int)pNewValue;
                                SetDateTime(datetime, pObject);
                            }
                            break;
                        // Update font attribute from Selection button /선택 버튼에서 폰트 속성 업데이트
                        case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                            XmlStateMachine_Button selectionButton = null;
                            // Selection buttons are found by item and keyboard layout alone; the
                            // screen Id plays no part.
                            selectionButton = this.GetSelectionButton(pObject.Item, pObject.KeyboardLayout);

                            if (selectionButton != null && pAttribute == "FontId")
                            {
                                selectionButton.FontId = (int)pNewValue;
                                SetSelectionButton(selectionButton, pObject);
                            }
                            break;
                        // Update font attribute from Slider /슬라이더에서 폰트 속성 업데이트
                        case GigaTouchGlobal.PreviewableScreenObject.Slider:
                            XmlStateMachine_Slider slider = null;
                            slider = GetSlider(pObject);

                            if(slider != null && pAttribute == "FontId")
                            {
                                slider.FontId = (int)pNewValue;
                                SetSlider(slider, pObject);
                            }
                            break;
                    }

                    // Saving happens whenever pObject is non-null, even for object types not
                    // handled above. The save result replaces Result, so an Ok from the updates
                    // can still end as an error code.
                    if (this.StateMachineXml != null && isDefined == true)
                    {
                        this.StateMachineXml.SetEdited(true);
                        Result = SaveStateMachineOnFile(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Result = GigaTouchGlobal.WriteException(ex);
            }

            return Result;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Check if the target object has font ID /대상 객체에 폰트 ID가 있는지 체크
        /// </summary>
        /// <param name="pObject">
        /// The objects (has item) /대상 객체 (item을 가지고 있는 객체)
        /// </param>
        /// <returns>
        /// Font ID is whether or not /폰트 ID가 있는지 여부
        /// </returns>
        public bool HasObjectFontId(StateMachineObjectDefinition pObject)
        {
            bool HasFontId = false;

            // A null pObject, or any type not listed below, gives false.
            if(pObject != null)
            {
                switch(pObject.Type)
                {
                    case GigaTouchGlobal.PreviewableScreenObject.Button:
                        HasFontId = HasButtonFontId(pObject);
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                        HasFontId = HasDateTimeFontId(pObject);
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                        HasFontId = HasInputBoxFontId(pObject);
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.Label:
                        HasFontId = HasLabelFontId(pObject);
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                        HasFontId = HasLabelCharFontId(pObject);
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                        HasFontId = HasSelectionButtonFontId(pObject);
                        break;
                    case GigaTouchGlobal.PreviewableScreenObject.Slider:
                        HasFontId = HasSliderFontId(pObject);
                        break;
                    default:
                        HasFontId = false;
                        break;
                }
            }

            return HasFontId;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Get index of Item from switch case or collection
        /// 스위치 케이스 또는 컬렉션의 아이템 index 가져오기
        /// </summary>
        /// <param name="pTarget">
        /// The target object /와 비교할 대상 객체
        /// </param>
        /// <returns>
        /// Search Index /검색 Index
        /// </returns>
        public int GetObjectIndex(StateMachineObjectDefinition pTarget)
        {
            int tmpIndex = -1;
            
            // A null Keyboard is treated as a plain screen, as in the GetObject overload below.
            // Keyboard types not listed return -1.
            switch (pTarget.Keyboard == null ? GigaTouchGlobal.KeyboardType.None : pTarget.Keyboard.Type)
            {
                // Get index of items from screen /Screen에서 아이템의 index 가져오기
                case GigaTouchGlobal.KeyboardType.None:
                    XmlStateMachine_Screen screen = null;
                    screen = GetScreen(pTarget.ScreenId);

                    if (screen != null)
                    {
                        tmpIndex = this.GetObjectIndex(screen.Content, pTarget.Item);
                    }
                    break;
                // Get index of items from parameter keyboard type /파라미터 키보드 타입에서 아이템의 index 가져오기
                case GigaTouchGlobal.KeyboardType.Parameter:
                    XmlStateMachine_ParameterKeyboardType parameterKeyboardType = null;
                    parameterKeyboardType = GetParameterKeyboardType(pTarget.Keyboard.Layout);

                    if (parameterKeyboardType != null)
                    {
                        tmpIndex = this.GetObjectIndex(parameterKeyboardType.Content, pTarget.Item);
                    }
                    break;
                // Get index of items from Container keyboard Type /컨테이너 키보드 타입에서 아이템의 index 가져오기
                case GigaTouchGlobal.KeyboardType.Container:
                    XmlStateMachine_ContainerType containerType = null;
                    containerType = GetContainerType(pTarget.Keyboard.Layout);

                    if (containerType != null)
                    {
                        tmpIndex = this.GetObjectIndex(containerType.Content, pTarget.Item);
                    }
                    break;
                // Get index of items from selection keyboard typeo /셀랙션 키보드 타입에서 아이템의 index 가져오기
                case GigaTouchGlobal.KeyboardType.Selection:
                    XmlStateMachine_SelectionKeyboardType selectionKeyboardType = null;
                    selectionKeyboardType = GetSelectionKeyboardType(pTarget.Keyboard.Layout);

                    if(selectionKeyboardType != null)
                    {
                        tmpIndex = this.GetObjectIndex(selectionKeyboardType.Content, pTarget.Item);
                    }
                    break;
            }

            return tmpIndex;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve search item object /검색 객체 개체 가져오기
        /// </summary>
        /// <param name="pTarget">
        /// The object to search /검색 객체 대상 정보 개체
        /// </param>
        /// <returns>
        /// Search object /검색 object
        /// </returns>
        public XmlStateMachine_ScreenObject GetObject(StateMachineObjectDefinition pTarget)
        {
            XmlStateMachine_ScreenObject tmpObject = null;

            // No keyboard means the item sits directly on a screen. This is the same lookup as the
            // KeyboardType.None case below.
            if (pTarget.Keyboard == null)
            {
                XmlStateMachine_Screen screen = null;
                screen = GetScreen(pTarget.ScreenId);

                if (screen != null)
                {
                    tmpObject = this.GetObject(screen.Content, pTarget.Item);
                }
            }
            else
            {
                switch (pTarget.Keyboard.Type)
                {
                    // Search an item from the screen /Screen에서 아이템을 찾아옴
                    case GigaTouchGlobal.KeyboardType.None:
                        XmlStateMachine_Screen screen = null;
                        screen = this.GetScreen(pTarget.ScreenId);

                        if (screen != null)
                        {
                            tmpObject = this.GetObject(screen.Content, pTarget.Item);
                        }
                        break;
                    // Search an item from the parameter keyboard /파라미터 키보드에서 아이템을 찾아옴
                    case GigaTouchGlobal.KeyboardType.Parameter:
                        XmlStateMachine_ParameterKeyboardType parameterKeyboardType = null;
                        parameterKeyboardType = this.GetParameterKeyboardType(pTarget.Keyboard.Layout);

                        if (parameterKeyboardType != null)
                        {
                            tmpObject = this.GetObject(parameterKeyboardType.Content, pTarget.Item);
                        }
                        break;
                    // Search an item from the Container keyboard /컨테이너 키보드에서 아이템을 찾아옴
                    case GigaTouchGlobal.KeyboardType.Container:
                        XmlStateMachine_ContainerType containerType = null;
                        containerType = this.GetContainerType(pTarget.Keyboard.Layout);

                        if (containerType != null)
                        {
                            tmpObject = this.GetObject(containerType.Content, pTarget.Item);
                        }
                        break;
                    // Search an item from the select keyboard /셀렉션 키보드에서 아이템을 찾아옴
                    case GigaTouchGlobal.KeyboardType.Selection:
                        XmlStateMachine_SelectionKeyboardType selectionKeyboardType = null;
                        selectionKeyboardType = this.GetSelectionKeyboardType(pTarget.Keyboard.Layout);

                        if (selectionKeyboardType != null)
                        {
                            tmpObject = this.GetObject(selectionKeyboardType.Content, pTarget.Item);
                        }
                        break;
                }
            }

            return tmpObject;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve the objects of a screen
        /// (If not found, null is returned)
        /// </summary>
        /// <param name="targetScreenId">
        /// Search target screen Id /검색하려는 대상 스크린 Id
        /// </param>
        /// <param name="pTargetId">
        /// The target item Id /검색하려는 target 아이템 Id
        /// </param>
        /// <param name="pTargetType">
        /// The target item type /검색하려는 target 아이템 타입
        /// </param>
        /// <returns>
        /// List of items with the same type (when passing the switch string empty item) /같은 타입의 아이템 리스트(switch string 이 비어있는 item 들을 넘겼을 경우)
        /// </returns>
        public List<object> GetObjects(int targetScreenId, int pTargetId, GigaTouchGlobal.PreviewableScreenObject pTargetType)
        {
            List<object> tmpList = null;
            XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);

            if(screen != null)
            {
                // The result is null when the screen does not exist. Otherwise the collection
                // overload's rules apply: null for Id -1, and possibly an empty list.
                tmpList = this.GetObjects(screen.Content, pTargetId, pTargetType);
            }

            return tmpList;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Get the index of the object to find in the collection /컬렉션에서 찾으려는 객체의 index를 가져옴
        /// </summary>
        /// <param name="pCollection">
        /// Collection to search /검색할 컬렉션
        /// </param>
        /// <param name="pTarget">
        /// The search target string information /검색하려는 대상 문자열 정보
        /// </param>
        /// <returns>
        /// Index of the object to find /찾으려는 객체의 Index
        /// </returns>
        public int GetObjectIndex(List<object> pCollection, StateMachineItemDefinition pTarget)
        {
            List<object> objectList = null;
            int tmpIndex = -1;

            objectList = this.GetObjects(pCollection, pTarget.Id, pTarget.Type);

            if (objectList != null && objectList.Count > 0)
            {
                // A single match is taken without checking its switch and case. With no SwitchCase
                // on the target, the first match wins. With several matches and none equal to the
                // target's switch name and case value, the result is -1.
                if(objectList.Count == 1 || pTarget.SwitchCase == null)
                {
                    tmpIndex = 0;
                } else
                {
                    // The returned index is a position among the filtered matches, not within
                    // pCollection. For example, suppose positions 1 and 3 of pCollection share the
                    // Id and type. A hit on position 3 returns 1.
                    tmpIndex = objectList.FindIndex(tmp => tmp.GetType() == typeof(XmlStateMachine_ScreenObject) &&
                                                          ((XmlStateMachine_ScreenObject)tmp).ReadSwitch == pTarget.SwitchCase.Name &&
                                                          ((XmlStateMachine_ScreenObject)tmp).ReadCase == pTarget.SwitchCase.ActualValue);
                }
            }

            return tmpIndex;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Get the index of the object to find in the collection /컬렉션에서 찾으려는 객체의 index를 가져옴
        /// </summary>
        /// <param name="pCollection">
        /// Collection to search /검색할 컬렉션
        /// </param>
        /// <param name="pTarget">
        /// The search target string information /검색하려는 대상 문자열 정보
        /// </param>
        /// <returns>
        /// Index of the object to find /찾으려는 객체의 Index
        /// </returns>
        public int GetObjectIndex(List<XmlStateMachine_ScreenObject> pCollection, StateMachineItemDefinition pTarget)
        {
            List<XmlStateMachine_ScreenObject> objectList = null;
            int tmpIndex = -1;

            objectList = this.GetObjects(pCollection, pTarget.Id, pTarget.Type);

            if (objectList != null && objectList.Count > 0)
            {
                if(objectList.Count == 1 || pTarget.SwitchCase == null)
                {
                    tmpIndex = 0;
                } else
                {
                    // As in the overload above, the index counts only the objects that share the
                    // Id and type, not every element of pCollection.
                    tmpIndex = objectList.FindIndex(tmp => tmp.ReadSwitch == pTarget.SwitchCase.Name &&
                                                          tmp.ReadCase == pTarget.SwitchCase.ActualValue);
                }
            }

            return tmpIndex;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Get the object in the collection
        /// /컬렉션에서 객체를 찾아옴
        /// </summary>
        /// <param name="pCollection">
        /// Collection to search /검색할 컬렉션
        /// </param>
        /// <param name="pTarget">
        /// The target item to retrieve /검색하려는 target 아이템
        /// </param>
        /// <returns>
        /// Object found /찾은 객체
        /// </returns>
        public XmlStateMachine_ScreenObject GetObject(List<object> pCollection, StateMachineItemDefinition pTarget)
        {
            List<object> objectList = null;
            XmlStateMachine_ScreenObject tmpObject = null;

            objectList = this.GetObjects(pCollection, pTarget.Id, pTarget.Type);

            if (objectList != null && objectList.Count > 0)
            {
                if(objectList.Count == 1 || pTarget.SwitchCase == null)
                {
                    // With one match, or no switch case on the target, the first match is cast
                    // directly. Find returns null when no match carries the wanted switch name and
                    // case value.
                    tmpObject = (XmlStateMachine_ScreenObject)objectList[0];
                } else
                {
                    tmpObject = (XmlStateMachine_ScreenObject)(objectList.Find(tmp => tmp.GetType() == typeof(XmlStateMachine_ScreenObject) &&
                                                                                     (((XmlStateMachine_ScreenObject)tmp).ReadSwitch == pTarget.SwitchCase.Name &&
                                                                                      ((XmlStateMachine_ScreenObject)tmp).ReadCase == pTarget.SwitchCase.ActualValue)));
                }
            }

            return tmpObject;
        }
        #endregion

        /// <summary>
        /// Get the object in the collection
        /// /컬렉션에서 객체를 찾아옴
        /// </summary>
        /// <param name="pCollection">
        /// Collection to search /검색할 컬렉션
        /// </param>
        /// <param name="pTarget">
        /// The target item to retrieve /검색하려는 target 아이템
        /// </param>
        /// <returns>
        /// Object found /찾은 객체
        /// </returns>
        public XmlStateMachine_ScreenObject GetObject(List<XmlStateMachine_ScreenObject> pCollection, StateMachineItemDefinition pTarget)
        {
            List<XmlStateMachine_ScreenObject> objectList = null;
            XmlStateMachine_ScreenObject tmpObject = null;

            objectList = this.GetObjects(pCollection, pTarget.Id, pTarget.Type);

            // A selection button stored under the plain Button type is still found. When the
            // SelectionButton search returns an empty, non-null list, the same Id is searched
            // again as Button.
            if (objectList != null && objectList.Count == 0 && pTarget.Type == GigaTouchGlobal.PreviewableScreenObject.SelectionButton)
            {
                objectList = this.GetObjects(pCollection, pTarget.Id, GigaTouchGlobal.PreviewableScreenObject.Button);
            }

            if (objectList != null && objectList.Count > 0)
            {
                if (objectList.Count == 1 || pTarget.SwitchCase == null)
                {
                    tmpObject = objectList[0];
                }
                else
                {
                    tmpObject = objectList.Find(tmp => tmp.ReadSwitch == pTarget.SwitchCase.Name &&
                                                       tmp.ReadCase == pTarget.SwitchCase.ActualValue);
                }
            }

            return tmpObject;
        }

        #region ========================================
        /// <summary>
        /// Pass the switch case or collection Retrieve object list
        /// (If not found, null is returned)
        /// /스위치 케이스 또는 컬렉션을 넘겨 객체 리스트 가져옴(찾지 못 할 경우 null를 반환)
        /// </summary>
        /// <param name="pCollection">
        /// Search collection /검색할 컬렉션
        /// </param>
        /// <param name="pTargetId">
        /// The target item Id /검색하려는 target 아이템 Id
        /// </param>
        /// <param name="pTargetType">
        /// The target item type /검색하려는 target 아이템 타입
        /// </param>
        /// <returns>
        /// List of items with the same type (when passing the switch string empty item) /같은 타입의 아이템 리스트(switch string 이 비어있는 item 들을 넘겼을 경우)
        /// </returns>
        public List<object> GetObjects(List<object> pCollection, int pTargetId, GigaTouchGlobal.PreviewableScreenObject pTargetType)
        {
            List<object> screenObjectList = null;

            if (pCollection != null)
            {
                // An Id of -1 returns null rather than an empty list, and so does a null
                // collection. A valid Id with no match gives an empty list from FindAll, so
                // callers check for null before Count.
                if (pTargetId != -1)
                {
                    // GetType() == typeof(...) is an exact type test. An element whose runtime
                    // type derives from XmlStateMachine_ScreenObject is not matched here.
                    screenObjectList = pCollection.FindAll(tmp => tmp.GetType() == typeof(XmlStateMachine_ScreenObject) &&
                                                                  ((XmlStateMachine_ScreenObject)tmp).Id == pTargetId &&
                                                                  ((XmlStateMachine_ScreenObject)tmp).ObjectType == pTargetType);
                }
            }

            return screenObjectList;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Pass the switch case or collection Retrieve Item Object
        /// (If not found, null is returned)
        /// /스위치 케이스 또는 컬렉션을 넘겨 객체 리스트 가져옴(찾지 못 할 경우 null를 반환)
        /// </summary>
        /// <param name="pCollection">
        /// Search collection /검색할 컬렉션
        /// </param>
        /// <param name="pTargetId">
        /// The target item Id /검색하려는 target 아이템 Id
        /// </param>
        /// <param name="pTargetType">
        /// The target item type /검색하려는 target 아이템 타입
        /// </param>
        /// <returns>
        /// List of items with the same type (when passing the switch string empty item) /같은 타입의 아이템 리스트(switch string 이 비어있는 item 들을 넘겼을 경우)
        /// </returns>
        public List<XmlStateMachine_ScreenObject> GetObjects(List<XmlStateMachine_ScreenObject> pCollection, int pTargetId, GigaTouchGlobal.PreviewableScreenObject pTargetType)
        {
            List<XmlStateMachine_ScreenObject> screenObjectList = null;

            if (pCollection != null)
            {
                if (pTargetId != -1)
                {
                    screenObjectList = pCollection.FindAll(tmp => tmp.Id == pTargetId &&
                                                                  tmp.ObjectType == pTargetType);
                }
            }

            return screenObjectList;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve Object
        /// /객체 가져오기
        /// </summary>
        /// <param name="switchCollection">
        /// The switch to search collection /검색하려는 스위치 컬렉션
        /// </param>
        /// <param name="pTarget">
        /// Search target items /검색하려는 target 아이템
        /// </param>
        /// <returns>
        /// Object found /찾은 객체
        /// </returns>
        public XmlStateMachine_ScreenObject GetObject(List<XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition pTarget)
        {
            XmlStateMachine_ScreenObject tmpObject = null;

            if (switchCollection != null)
            {
                // There is no break, so when several switches share the name, the result comes
                // from the last one. The target's SwitchCase must be non-null, since its Name is
                // read for every switch.
                for (int i = 0; i < switchCollection.Count; i++)
                {
                    if (switchCollection[i].ScreenSwitch == pTarget.SwitchCase.Name)
                    {
                        tmpObject = GetObject(switchCollection[i].Cases, pTarget);
                    }
                }
            }

            return tmpObject;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve Object
        /// /객체 가져오기
        /// </summary>
        /// <param name="caseCollection">
        /// Collection of cases of the switch /검색하려는 스위치의 case 컬렉션
        /// </param>
        /// <param name="pTarget">
        /// Search target items /검색하려는 target 아이템
        /// </param>
        /// <returns>
        /// Object found /찾은 객체
        /// </returns>
        public XmlStateMachine_ScreenObject GetObject(List<XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition pTarget)
        {
            XmlStateMachine_ScreenObject tmpObject = null;

            if (caseCollection != null)
            {
                // The same rule applies to cases: the last case whose ScreenCase equals
                // ActualValue decides the result. Its Content is searched with the full target, so
                // switch and case filtering applies again inside it.
                for (int i = 0; i < caseCollection.Count; i++)
                {
                    if (caseCollection[i].ScreenCase == pTarget.SwitchCase.ActualValue)
                    {
                        tmpObject = GetObject(caseCollection[i].Content, pTarget);
                    }
                }
            }

            return tmpObject;
        }
        #endregion

        public XmlStateMachine_Screen GetScreen(int pId)
        {
            // This delegates to the screen list, so Screens must be loaded; a null Screens throws
            // NullReferenceException.
            return this.Screens.GetScreen(pId);
        }

        public int GetScreenIndex(int pId)
        {
            return this.Screens.GetScreenIndex(pId);
        }

        public int GetFirstPreviewableScreen()
        {
            int firstId = -1;

            // The result is -1 when no state machine body or screen list is loaded, or when no
            // screen is previewable.
            if(StateMachineXml != null && StateMachineXml.Body != null &&
               this.Screens != null && this.Screens.Screens != null)
            {
                for(int i = 0; i < this.Screens.Screens.Count; i++)
                {
                    // Previewable is a string compared with "TRUE" ignoring case, so "true" and
                    // "True" count. A null Previewable throws, as nothing here catches it. The
                    // first previewable screen in list order is returned, not the one with the
                    // lowest Id.
                    if(this.Screens.Screens[i].Previewable.ToUpperInvariant() == "TRUE")
                    {
                        firstId = this.Screens.Screens[i].Id;
                        break;
                    }
                }
            }

            return firstId;
        }

        public int GetBackgroundId(int targetScreenId)
        {
            // -1 stands for both a missing screen and a screen with no background, so the callers
            // below cannot tell the two apart.
            int BackgroundId = -1;
            XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);

            if (screen != null)
            {
                BackgroundId = screen.BackgroundId;
            }

            return BackgroundId;
        }

        public string GetBackgroundName(int targetScreenId)
        {
            string BackgroundName = "";
            int pPictureId = -1;
            pPictureId = GetBackgroundId(targetScreenId);

            // With no background, the name stays an empty string rather than null.
            if (pPictureId != -1)
            {
                BackgroundName = GetPictureName(pPictureId);
            }

            return BackgroundName;
        }

        public string GetBackgroundName(int targetScreenId, int pLanguageId)
        {
            string BackgroundName = "";
            int pPictureId = -1;
            pPictureId = GetBackgroundId(targetScreenId);

            if (pPictureId != -1)
            {
                BackgroundName = GetPictureName(pPictureId, pLanguageId);
            }

            return BackgroundName;
        }

        public string GetBackgroundFullName(int targetScreenId)
        {
            string BackgroundFullName = "";
            int pPictureId = -1;
            pPictureId = GetBackgroundId(targetScreenId);

            if (pPictureId != -1)
            {
                BackgroundFullName = GetPictureFullName(pPictureId);
            }

            return BackgroundFullName;
        }

        public string GetBackgroundFullName(int targetScreenId, int pLanguageId)
        {
            string BackgroundFullName = "";
            int pPictureId = -1;
            pPictureId = GetBackgroundId(targetScreenId);

            if (pPictureId != -1)
            {
                BackgroundFullName = GetPictureFullName(pPictureId, pLanguageId);
            }

            return BackgroundFullName;
        }

        public GigaTouchGlobal.MediaLocation GetBackgroundLocation(int targetScreenId)
        {
            // Repository is the fallback location when the screen has no background or does not
            // exist.
            GigaTouchGlobal.MediaLocation BackgroundLocation = GigaTouchGlobal.MediaLocation.Repository;
            int pPictureId = -1;
            pPictureId = GetBackgroundId(targetScreenId);

            if (pPictureId != -1)
            {
                BackgroundLocation = GetPictureLocation(pPictureId);
            }

            return BackgroundLocation;
        }

        public GigaTouchGlobal.MediaLocation GetBackgroundLocation(int targetScreenId, int pLanguageId)
        {
            GigaTouchGlobal.MediaLocation BackgroundLocation = GigaTouchGlobal.MediaLocation.Repository;
            int pPictureId = -1;
            pPictureId = GetBackgroundId(targetScreenId);

            if (pPictureId != -1)
            {
                BackgroundLocation = GetPictureLocation(pPictureId, pLanguageId);
            }

            return BackgroundLocation;
        }

        public string GetScreenDescription(int targetScreenId)
        {
            string ScreenDescription = "";
            XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);

            if (screen != null)
            {
                // An empty string comes back when the screen does not exist.
                ScreenDescription = GetText(screen.DescriptionId);
            }

            return ScreenDescription;
        }

        public string GetScreenDescription(int targetScreenId, int pLanguageId)
        {
            string screenDescription = "";
            XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);

            if (screen != null)
            {
                screenDescription = GetText(screen.DescriptionId, pLanguageId);
            }

            return screenDescription;
        }

        public bool IsBackgroundImageReadOnly(int targetScreenId)
        {
            bool ReadOnly = false;

            // If super permissions are not ignored, Program.SuperDalteno is set and this MMI
            // IsDalteno, the background is always editable. Otherwise the picture's own read-only
            // flag decides. A missing screen also gives false.
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                ReadOnly = false;
            }
            else
            {
                XmlStateMachine_Screen screen = null;
                screen = GetScreen(targetScreenId);

                if (screen != null)
                {
                    ReadOnly = GetPictureReadOnly(screen.BackgroundId);
                }
            }

            return ReadOnly;
        }

        public bool IsBackgroundImageReadOnly(int targetScreenId, int pLanguageId)
        {
            bool ReadOnly = false;

            // Same rule as the overload above, with the picture's read-only flag taken for the
            // given language.
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && this.IsDalteno)
            {
                ReadOnly = false;
            }
            else
            {
                XmlStateMachine_Screen screen = null;
                screen = GetScreen(targetScreenId);

                if (screen != null)
                {
                    ReadOnly = GetPictureReadOnly(screen.BackgroundId, pLanguageId);
                }
            }

            return ReadOnly;
        }

        #region ========================================
        /// <summary>
        /// Retrieve the PictureBox object from its container, keyboard or screen
        /// (If not found, null is returned)
        /// /컨테이너, 키보드 또는 스크린에서 픽처박스 객체 가져옴(찾지 못 할 경우 null를 반환)
        /// </summary>
        /// <param name="targetPictureBox">
        /// PictureBox such XML format (string) /XML형식의 (문자열등) 픽처박스
        /// </param>
        /// <returns>
        /// Searching XmlStateMachine_PictureBox object (Null if not found))
        /// /검색 XmlStateMachine_PictureBox 객체(찾지 못 했을 경우는 Null)
        /// </returns>
        public XmlStateMachine_PictureBox GetPictureBox(StateMachineObjectDefinition targetPictureBox)
        {
            XmlStateMachine_PictureBox tmpPictureBox = null;

            // The container path is taken when the picture box sits inside a container object, on
            // a screen or on a keyboard layout. Only Button and SelectionButton containers are
            // looked up. For any other ContainerType the result is null, with no screen fallback.
            if((targetPictureBox.ContainerId != -1 && targetPictureBox.ContainerType != GigaTouchGlobal.PreviewableScreenObject.Unknown) ||
               (targetPictureBox.KeyboardLayout != -1 && targetPictureBox.KeyboardType != GigaTouchGlobal.KeyboardType.None &&
                targetPictureBox.ContainerType != GigaTouchGlobal.PreviewableScreenObject.Unknown))
            {
                XmlStateMachine_Button container = null;

                switch (targetPictureBox.ContainerType)
                {
                    // Find a picture box from button /버튼에서 픽처박스 찾음
                    case GigaTouchGlobal.PreviewableScreenObject.Button:
                        // A new definition is built for the container button from the picture
                        // box's screen, container item, keyboard and external switch and case ids.
                        // The lookup therefore targets the button's position, and its PictureBoxes
                        // are then searched for the item.
                        container = this.GetButton(new StateMachineObjectDefinition(targetPictureBox.ScreenId, 
                                                                                    targetPictureBox.Container,
                                                                                    targetPictureBox.Keyboard,
                                                                                    targetPictureBox.ExternalSwitchId,
                                                                                    targetPictureBox.ExternalCaseId));
                        break;
                    // Find a picture box from selection button /선택된 버튼에서 픽처박스 찾음
                    case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                        // Selection buttons are found by container item and keyboard layout alone,
                        // whatever the screen.
                        container = this.GetSelectionButton(targetPictureBox.Container, targetPictureBox.KeyboardLayout);
                        break;
                }

                if (container != null)
                {
                    tmpPictureBox = GetPictureBox(container.PictureBoxes, targetPictureBox.Item);
                }
            }
            else
            {
                if (targetPictureBox.KeyboardType == GigaTouchGlobal.KeyboardType.Container)
                {
                    tmpPictureBox = GetPictureBox(targetPictureBox.KeyboardType, targetPictureBox.KeyboardLayout, targetPictureBox.Item);
                }

                // When the earlier lookup found nothing, fall back to the screen's picture boxes.
                if (tmpPictureBox == null)
                {
                    tmpPictureBox = GetPictureBox(targetPictureBox.ScreenId, targetPictureBox.Item);
                }
            }

            return tmpPictureBox;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve the picture box object
        /// /픽처박스 객체 찾아옴
        /// </summary>
        /// <param name="targetPictureBoxId">
        /// Search targets PictureBox ID /검색하려는 대상 픽쳐박스 ID
        /// </param>
        /// <param name="targetScreenId">
        /// Search targets Screen ID /검색하려는 대상 스크린 ID
        /// </param>
        /// <returns>
        /// Searching picture box object /검색 픽처박스 객체
        /// </returns>
        public List<XmlStateMachine_PictureBox> GetPictureBoxes(int targetScreenId, int targetPictureBoxId)
        {
            List<XmlStateMachine_PictureBox> pPBList = null;
            XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);

            if (screen != null)
            {
                // The result is null when the screen does not exist.
                pPBList = GetPictureBoxes(screen.PictureBoxes, targetPictureBoxId);
            }

            return pPBList;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve the picture box object
        /// /픽처박스 객체  찾아옴
        /// </summary>
        /// <param name="targetScreenId">
        /// Search targets Screen ID /검색하려는 대상 스크린 ID
        /// </param>
        /// <param name="targetPictureBox">
        /// Search targets PictureBox object /검색하려는 대상 픽처박스 객체
        /// </param>
        /// <returns>
        /// Searching picture box object /검색 픽처박스 객체
        /// </returns>
        public XmlStateMachine_PictureBox GetPictureBox(int targetScreenId, StateMachineItemDefinition targetPictureBox)
        {
            XmlStateMachine_PictureBox pictureBox = null;
            XmlStateMachine_Screen screen = null;
            screen = GetScreen(targetScreenId);

            if (screen != null)
            {
                pictureBox = GetPictureBox(screen.PictureBoxes, targetPictureBox);

                // The screen's top-level picture boxes take priority. Sub-screen switches are
                // searched only when the item has a SwitchCase and nothing was found at the top
                // level.
                if (targetPictureBox.SwitchCase != null)
                {
                    if(pictureBox == null)
                    {
                        pictureBox = GetPictureBox(screen.SubScreenSwitches, targetPictureBox);
                    }
                }
            }

            return pictureBox;
        }
        #endregion

        #region ========================================
        /// <summary>
        /// Retrieve the picture box object
        /// /픽처박스 객체 찾아옴
        /// </summary>
        /// <param name="pType">
        /// The keyboard type to find /찾으려는 키보드 타입
        /// </param>
        /// <param name="pContainerLayout">
        /// The container layout to find /찾으려는 컨테이너 레이아웃
        /// </param>
        /// <param name="targetPictureBox">
        /// PictureBox such XML format (string) /XML형식의 (문자열등) 픽처박스
        /// </param>
        /// <returns>
        /// Searching XmlStateMachine_PictureBox object (Null if not found))
        /// /검색 XmlStateMachine_PictureBox 객체(찾지 못 했을 경우는 Null)
        /// </returns>
        public XmlStateMachine_PictureBox GetPictureBox(GigaTouchGlobal.KeyboardType pType,
                                                        int pContainerLayout,
                                                        StateMachineItemDefinition targetPictureBox)
        {
            XmlStateMachine_PictureBox pictureBox = null;
            XmlStateMachine_ContainerType target = null;

            // Only container layouts are searched here.
            target = this.GetContainerType(pContainerLayout);

            if (target != null)
            {
                pictureBox = GetPictureBox(target.PictureBoxes, targetPictureBox);
            }

            return pictureBox;
        }
        #endregion
    }
}
