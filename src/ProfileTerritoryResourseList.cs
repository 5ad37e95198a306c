/*
 * One row of a territory list. Set copies an entry's id, name and type into fields and fills the
 * name, stone, iron and wood labels. Tap hands the stored entry to the callback from Set.
 * SetButton decides whether the change button stays visible, and GetId and GetName expose the
 * stored id and name to other scripts.
 */
using UnityEngine;
//領地リスト
public class ProfileTerritoryResourseList : MonoBehaviour
{
    public delegate void Callback(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields);

    //プロフィールの領地データ
    protected Callback m_TapCallback;
    protected SIM_ProfileTerriory.SIM_ProfileTerrioryField m_fields;
    public int m_ProfileTerritoryId;//領地に付与されているid
    public int m_ProfileTerritoryType;//領地タイプ
    public string m_ProfileTerritoryNameStr;//領地名

    public SystemText_ActiveScript territoyName;//領地名テキスト
    public SystemText_ActiveScript stone;//石かさ
    public SystemText_ActiveScript iron;//鉄かさ
    public SystemText_ActiveScript wood;//木かさ
    public GameObject changeButtonObj;
    public ProfileTerritoryApplicationScript m_ProfileTerritoryApplicationScript;
   
    //プロフィールの領地データセット
    public void Set(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields ,Callback dlgt)
    {
        // A null entry returns before anything is stored, so the earlier values and callback stay
        // in place.
        if(fields==null){
            return;
		}
		m_fields=fields;
		m_TapCallback=dlgt;
		m_ProfileTerritoryId=m_fields.id;
		m_ProfileTerritoryNameStr=m_fields.name;
        m_ProfileTerritoryType = m_fields.type;

        territoyName.Text = m_fields.name;
        wood.Text = m_fields.wood;
        stone.Text = m_fields.stone;
        iron.Text = m_fields.iron;

        if (m_ProfileTerritoryType == 1 && m_ProfileTerritoryType == 2 && m_ProfileTerritoryType == 3)
        {
        }
        
    }

    //対象プレイヤーと自分が一致しない場合ボタンを非表示に
    public void SetButton(int type)
    {
        if (type == 1 || type==2 || type==3)
        {
        }
        else
        {
            // Any type other than 1, 2 or 3 gets the change button pushed to z 1000 and
            // deactivated.
            changeButtonObj.transform.localPosition = new Vector3(
                                  changeButtonObj.transform.localPosition.x,
                                  changeButtonObj.transform.localPosition.y, 1000);

            changeButtonObj.SetActive(false);
        }

        //他人が押した場合もボタンを非表示に
        if (m_ProfileTerritoryApplicationScript.m_UserID!= ServerComWork.userID)
        {
            changeButtonObj.transform.localPosition = new Vector3(
                                 changeButtonObj.transform.localPosition.x,
                                 changeButtonObj.transform.localPosition.y, 1000);

            changeButtonObj.SetActive(false);
        }
    }


	void Update()
    {
	}

    #region ゲッター
    public int GetId()
    {
        return m_ProfileTerritoryId;
    }

    public string GetName()
    {
        return m_ProfileTerritoryNameStr;
    }



    #endregion

	#region タップ
	void Tap()
	{
		//押せるやつを押した時の挙動
		if(m_TapCallback!=null){
			m_TapCallback(m_fields);
		}
	}
	#endregion
}
