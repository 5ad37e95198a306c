/*
 * Component holding a single protected user-data field and no behaviour.
 */
using UnityEngine;

/// <summary>
/// ステータス表示リスト１コラム用
/// </summary>
[AddComponentMenu("")]
public class StatusEquipStatusItemScript : MonoBehaviour
{
  protected SIM_UserData m_user_data;
}
