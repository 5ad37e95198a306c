/*
 * Drives a two-panel unit formation screen in which a left and a right unit list are dragged
 * independently and kept from showing the same unit. Awake builds the info plates, unit objects,
 * drag checks and one shared font. Setup then fills both panels from the same unit data and resets
 * the cached indices. Each Update polls both drag-check scripts, refreshes the info plate of any
 * side whose index changed, and pushes the other side off when both land on one index. Tapping a
 * plate asks for confirmation and then sends an auto-set request for that side's current unit,
 * with m_Lock blocking overlapping requests.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitEditLayoutViewUUScript : UnitEditLayoutBase
{
    /// <summary>
    /// Index last read from the left drag check. -1 means nothing has been read yet, so the first
    /// Update after Awake or Setup sees a change and redraws the plate.
    /// </summary>
    private int m_UnitLIndex = -1;
    private int m_UnitRIndex = -1;
    /// <summary>
    /// Set while an auto-set confirmation or request is pending. Every outcome path (NG, done, info
    /// failure, error) clears it, and a tap while it is set does nothing.
    /// </summary>
    private bool m_Lock;

    public Transform m_RootTransform;
    public Transform m_InfoRootLTransform;
    public Transform m_InfoRootRTransform;
    public Transform m_UnitRootLTransform;
    public Transform m_UnitRootRTransform;
    public UnitEditUnitDragCheckScript m_UnitLDragCheckScript;
    public UnitEditUnitDragCheckScript m_UnitRDragCheckScript;
    public GameObject m_SharedSystemFont2Prefab;
    public TextWriterScript m_TextWriter;

    private SharedSystemFont2Script m_SharedSystemFont;

    private void Awake()
    {
        // キャラクタ情報をクリックしたら、編成変更を実行するイベントを与える
        System.Action leftOnTap = () => {
            // The lambda reads m_UnitLIndex when it is tapped, not when Awake runs, so it always
            // targets the unit the left plate currently shows.
            setUnitAuto( m_UnitRootLTransform, m_UnitLIndex );
        };
        System.Action rightOnTap = () => {
            setUnitAuto( m_UnitRootRTransform, m_UnitRIndex );
        };

        // オブジェクトの生成
        UnitEditUnits.InstantiateInfoPlate( m_InfoRootLTransform, leftOnTap );
        UnitEditUnits.InstantiateInfoPlate( m_InfoRootRTransform, rightOnTap );
        UnitEditUnits.InstantiateUnit( m_UnitRootLTransform, false );
        UnitEditUnits.InstantiateUnit( m_UnitRootRTransform, true );

        // ユニットレイアウトのリセット
        UnitEditUnits.ClearUnitLayout( m_UnitRootLTransform );
        UnitEditUnits.ClearUnitLayout( m_UnitRootRTransform );

        // ユニットドラッグチェック
        m_UnitLDragCheckScript.Setup();
        m_UnitRDragCheckScript.Setup();

        // フォント作成
        m_SharedSystemFont = createSharedSystemFont( 256, 64, new Vector2( 256, 32 ) );
    }

    private void Start()
    {
        // 座標をカメラサイズにリサイズ
        float orthographicSize = AppGlobal.GetStandardOrthographicSize();
        // Keeps x and z and sets y to the standard orthographic size, which is the camera's
        // half-height in world units.
        m_RootTransform.position = new Vector3(
            m_RootTransform.position.x,
            orthographicSize,
            m_RootTransform.position.z
        );
    }

    private void Update()
    {
        // Snapshot taken before syncing with the drag checks. The overlap logic below compares
        // against it to tell which side moved this frame.
        int lastUnitLIndex = m_UnitLIndex;
        int lastUnitRIndex = m_UnitRIndex;

        // Batches text output so that one WriteText call covers both plates, however many of them
        // changed this frame.
        bool write = false;
        if( m_UnitLIndex != m_UnitLDragCheckScript.UnitIndex ) {
            m_UnitLIndex = m_UnitLDragCheckScript.UnitIndex;
            UnitEditUnits.ChangeInfoPlate( m_InfoRootLTransform, m_UnitRootLTransform, m_UnitLIndex, m_SharedSystemFont, m_TextWriter );
            write = true;
        }
        if( m_UnitRIndex != m_UnitRDragCheckScript.UnitIndex ) {
            m_UnitRIndex = m_UnitRDragCheckScript.UnitIndex;
            UnitEditUnits.ChangeInfoPlate( m_InfoRootRTransform, m_UnitRootRTransform, m_UnitRIndex, m_SharedSystemFont, m_TextWriter );
            write = true;
        }
        if( write ) {
            m_TextWriter.WriteText( false );
        }

        // 重ねた場合のみ、他方のユニットを入れ替えする
        if( m_UnitLIndex == m_UnitRIndex ) {
            if( lastUnitLIndex != m_UnitLIndex ) {
                if( lastUnitLIndex > m_UnitLIndex ) {
                    if( !m_UnitRDragCheckScript.MoveUpRequest() ) {
                        m_UnitRDragCheckScript.MoveDownRequest();
                    }
                } else {
                    if( !m_UnitRDragCheckScript.MoveDownRequest() ) {
                        m_UnitRDragCheckScript.MoveUpRequest();
                    }
                }
            } else {
                // Reached when the left index did not change, so the left side is pushed instead,
                // in a direction set by the right side's change. If neither index changed,
                // lastUnitRIndex equals m_UnitRIndex, the test is false, and left tries
                // MoveDownRequest first.
                if( lastUnitRIndex > m_UnitRIndex ) {
                    if( !m_UnitLDragCheckScript.MoveUpRequest() ) {
                        m_UnitLDragCheckScript.MoveDownRequest();
                    }
                } else {
                    if( !m_UnitLDragCheckScript.MoveDownRequest() ) {
                        m_UnitLDragCheckScript.MoveUpRequest();
                    }
                }
            }
        }
    }

    private void setUnitAuto( Transform unitTransform, int unit )
    {
        // Ignores taps while an earlier confirmation or request is still open.
        if( m_Lock ) {
            return;
        }
        m_Lock = true;

        // OK時の処理
        System.Action<UnitEditCommonDefine.UserData> onOK = delegate( UnitEditCommonDefine.UserData _userData ) {
            // Finds the child named "Unit " plus the index, e.g. "Unit 3" for unit 3. That unit
            // value was captured at tap time.
            GameObject unitGameObject = unitTransform.FindChild( "Unit "+unit ).gameObject;
            UnitEditUnitDataHolderScript unitDataHolderScript = unitGameObject.GetComponent<UnitEditUnitDataHolderScript>();
            // Stays 0 for both IDs when the holder has no Data. The request is still sent with
            // those zeros.
            int fieldId = 0;
            int unitIndex = 0;
            if( unitDataHolderScript.Data != null ) {
                fieldId = unitDataHolderScript.Data.GetFieldId();
                unitIndex = unitDataHolderScript.Data.GetUnitIndex();
            }

            // 完了時のコールバック
            System.Action onDone = delegate() {
                // Every callback releases the lock, so a new tap is accepted after success, info
                // failure or error alike.
                m_Lock = false;
            };

            // 情報取得失敗時のコールバック
            System.Action onFailToGetInfo = delegate() {
                m_Lock = false;
            };

            // エラー時のコールバック
            ServerWebRequest.ErrorDelegate onError = delegate( ServerConst.RESPONSE_TYPE type, bool isFatal ) {
                m_Lock = false;
            };

            // 更新
            new UnitEditUpdater.MonsterUnitAutoSet(
                onError,
                onDone,
                onFailToGetInfo,
                fieldId,
                unitIndex
            );
        };

        // NG時の処理
        System.Action<UnitEditCommonDefine.UserData> onNG = delegate( UnitEditCommonDefine.UserData _userData ) {
            m_Lock = false;
        };

        UnitEditApplicationScript.OpenOkCancelWindow(
            UnitEditCommonDefine.MessageType.UnitAutoSet,
            onOK,
            onNG,
            null,
            null
        );
    }

    private SharedSystemFont2Script createSharedSystemFont( int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize )
    {
        // Each call creates a separate instance from the prefab. Create must run before the font
        // is used by the info plates.
        GameObject resultButtonGameObject = Instantiate( m_SharedSystemFont2Prefab ) as GameObject;
        SharedSystemFont2Script sharedSystemFont = resultButtonGameObject.GetComponent<SharedSystemFont2Script>();
        sharedSystemFont.Create( textAreaSizeX, textAreaSizeY, spriteSize );
        // Parenting under this object gives the font the same position and removes it together
        // with this view.
        resultButtonGameObject.transform.parent = transform;
        resultButtonGameObject.transform.position = transform.position;
        return sharedSystemFont;
    }



    public override void Setup( UnitEditDataBaseScript dataBaseScript )
    {
        // ソートの順イン初期化
        m_UnitLIndex = -1;
        m_UnitRIndex = -1;

        // ユニットを並び替える
        initUnits( dataBaseScript );

        // 情報ボタンの表示を初期化
        initInfoButton();
    }

    private void initUnits( UnitEditDataBaseScript dataBaseScript )
    {
        // Both panels get the same unit list and field data. They differ only in root transform
        // and card-option callback.
        List<UnitEditUnitData> unitDataList = dataBaseScript.GetUnitList(UnitEditApplicationScript.FieldId);
        UnitEditFieldData fieldData = dataBaseScript.GetFieldData( UnitEditApplicationScript.FieldId );

        UnitEditUnits.SetUnitLayout(
            m_UnitRootLTransform,
            unitDataList,
            fieldData,
            new System.Func<GameObject,UnitEditCommonDefine.CardData,GameObject>( UnitEditInstantiateCard.InstantiateCardButtonOfUnits ),
            new System.Action<GameObject>( SetCardOptionL )
        );
        UnitEditUnits.SetUnitLayout(
            m_UnitRootRTransform,
            unitDataList,
            fieldData,
            new System.Func<GameObject,UnitEditCommonDefine.CardData,GameObject>( UnitEditInstantiateCard.InstantiateCardButtonOfUnits ),
            new System.Action<GameObject>( SetCardOptionR )
        );
    }

    private void initInfoButton()
    {
        // Both plates start at index 0. The next Update replaces them once the indices (now -1)
        // differ from the drag checks.
        UnitEditUnits.ChangeInfoPlate( m_InfoRootLTransform, m_UnitRootLTransform, 0, m_SharedSystemFont, m_TextWriter );
        UnitEditUnits.ChangeInfoPlate( m_InfoRootRTransform, m_UnitRootRTransform, 0, m_SharedSystemFont, m_TextWriter );
    }



    /// <summary>
    /// Prepares a left-panel card: sets its level-up display and state, drops its card-file and
    /// target-card drop handlers, registers the two unit-panel drop handlers, and moves the card
    /// onto the "Character" layer.
    /// </summary>
    private void SetCardOptionL( GameObject cardGameObject )
    {
        UnitEditInstantiateCard.SetLevelUp( cardGameObject );

        UnitEditInstantiateCard.SetState( cardGameObject, false, true );

        UnitEditCardDragDropDelegateHolderScript dragDropHolder = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
        dragDropHolder.cardsFileFuncSetList.Clear();

        dragDropHolder.unitsFuncSetList.Clear();
        // The right panel's handler is added before the left one, so the opposite panel comes
        // first in the list. SetCardOptionR mirrors this order.
        dragDropHolder.unitsFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet(
            CalcDropTargetPositionOfUnitsR,
            GetDroppedFormDataOfUnitsR
        ) );
        dragDropHolder.unitsFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet(
            CalcDropTargetPositionOfUnitsL,
            GetDroppedFormDataOfUnitsL
        ) );
        dragDropHolder.targetCardFuncSetList.Clear();

        // Applied recursively so every child of the card is on the "Character" layer too.
        int characterLayer = LayerMask.NameToLayer("Character");
        GameObjectUtility.SetLayerRecursively( cardGameObject.transform, characterLayer );
    }

    private void SetCardOptionR( GameObject cardGameObject )
    {
        UnitEditInstantiateCard.SetLevelUp( cardGameObject );

        UnitEditInstantiateCard.SetState( cardGameObject, false, true );

        UnitEditCardDragDropDelegateHolderScript dragDropHolder = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
        dragDropHolder.cardsFileFuncSetList.Clear();

        dragDropHolder.unitsFuncSetList.Clear();
        // Mirror of SetCardOptionL: here the left panel's handler comes first.
        dragDropHolder.unitsFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet(
            CalcDropTargetPositionOfUnitsL,
            GetDroppedFormDataOfUnitsL
        ) );
        dragDropHolder.unitsFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet(
            CalcDropTargetPositionOfUnitsR,
            GetDroppedFormDataOfUnitsR
        ) );
        dragDropHolder.targetCardFuncSetList.Clear();

        int characterLayer = LayerMask.NameToLayer("Character");
        GameObjectUtility.SetLayerRecursively( cardGameObject.transform, characterLayer );
    }

    private Vector3[] CalcDropTargetPositionOfUnitsL()
    {
        // Uses the drag check's live UnitIndex rather than m_UnitLIndex, which is only updated
        // during Update and can lag by a frame.
        return UnitEditUnits.CalcDropTargetPosition( m_UnitRootLTransform, m_UnitLDragCheckScript.UnitIndex );
    }

    private Vector3[] CalcDropTargetPositionOfUnitsR()
    {
        return UnitEditUnits.CalcDropTargetPosition( m_UnitRootRTransform, m_UnitRDragCheckScript.UnitIndex );
    }

    private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfUnitsL( Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData )
    {
        // A null result (no drop target found) is returned unchanged. Otherwise dropCheck is
        // cleared on the returned form data before it is handed back.
        UnitEditCommonDefine.UnitFormData formData = UnitEditUnits.GetDroppedFormData( cardPosition, screenPositionArray, m_UnitRootLTransform, m_UnitLDragCheckScript.UnitIndex, cardData );
        if( formData != null ) {
            formData.dropCheck = false;
        }
        return formData;
    }

    private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfUnitsR( Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData )
    {
        UnitEditCommonDefine.UnitFormData formData = UnitEditUnits.GetDroppedFormData( cardPosition, screenPositionArray, m_UnitRootRTransform, m_UnitRDragCheckScript.UnitIndex, cardData );
        if( formData != null ) {
            formData.dropCheck = false;
        }
        return formData;
    }
}
