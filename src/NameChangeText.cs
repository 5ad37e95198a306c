/*
 * Holds a SpriteText reference that a prefab fills in; Awake does nothing.
 */
using UnityEngine;

/** 名前変更；テキストウィジット制御スクリプト */
public class NameChangeText : MonoBehaviour {
	public SpriteText text;		/** Prefabと対応付けて扱うための素のメンバを宣言する */

	/** プレハブ生成時処理 */
	void Awake() {
	}
}
