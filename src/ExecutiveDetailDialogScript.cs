/*
 * Detail popup for an executive. It combines master data looked up by id (card, rarity, job) with
 * per-instance data (name, contract and standby periods, effect list). It starts hidden.
 * OpenDialog shows it and rebuilds the effect list, and CloaseDialog clears the list, drops the
 * card material and hides it again.
 */
using UnityEngine;

/// <summary>幕僚情報ウインドウ</summary>
[AddComponentMenu("Scripts/Executive/DetailDialog")]
public class ExecutiveDetailDialogScript : MonoBehaviour
{
	public SimpleSprite spriteCard;
	public SpriteText textRarity;
	public SystemText_Active2Script textJob;
	public SystemText_Active2Script textName;
	public SystemText_Active2Script textPeriodEmploy;
	public SystemText_Active2Script textPeriodWait;
	public GameObject listItemEffect;
	public UIScrollList listEffect;
	public ArrowSliderScript listSlider;

	void Awake()
	{
		gameObject.SetActive(false);
	}

	public void OpenDialog(    int                      _num_executive_id,
                             SIM_Executive            _data_executive )
	{
		OfficerDataBase.Officer    _self_executive = AppGlobal.GetOfficer(_num_executive_id);

		gameObject.SetActive(true);
		
		// Uses the full UV rect and a new material for each opening, the same way as the commander
		// card sprite.
		spriteCard.SetUVs(new Rect(0, 0, 1.0f, 1.0f));
		MeshRenderer mr = spriteCard.GetComponent< MeshRenderer >();
		if(mr != null)
		{
            Shader shader = Shader.Find( "Lormenia/Constant color and alpha" ); 
            mr.material = new Material(shader);

			// The card path is built only for t_ids of at least four digits, with the first three
			// digits as the folder. For example, 20000100 gives "Cards/L/c200/c20000100". Shorter
			// ids leave the main texture unset.
			if(_self_executive.t_id.ToString().Length >= 4)
			{
				string _str_move_id = _self_executive.t_id.ToString().Substring(0, 3);
				string cardPath = string.Format("Cards/L/c{0}/c{1}", _str_move_id, _self_executive.t_id);
				Texture2D tex = (ResourceManager.Load(cardPath, typeof(Texture2D))) as Texture2D;
				mr.material.SetTexture("_MainTex", tex);
			}
			Texture2D texA = (ResourceManager.Load("Cards/L/mxxx/s00000000_a", typeof(Texture2D))) as Texture2D;
			mr.material.SetTexture("_A", texA);
		}

		textRarity.Text = Report.GetRarity(_self_executive.rarity);
		textJob.Text    = _self_executive.post_name;
		textName.Text   = _data_executive.textName;

		// Both periods are stored in seconds and shown as day strings.
		textPeriodEmploy.Text = ServerWebAccessMain.GetStringFromSecondToDay(_data_executive.secondContract);
		textPeriodWait.Text   = ServerWebAccessMain.GetStringFromSecondToDay(_data_executive.secondStandby);

		// Clearing first stops rows from a previous opening from piling up.
		listEffect.ClearList(true);

		foreach(int num_effect_id in _data_executive.numEffectID)
		{
			OfficerEffectDataBase.OfficerEffect _self_effect = AppGlobal.GetOfficerEffect(num_effect_id);

			// Each effect description is split at "<BR>" or a newline into one list row per line.
			// Two effects with two lines each give four rows.
			string[]    _array_effect_desc = _self_effect.desc.Replace("<BR>", "\n").Split('\n');
			foreach(string _str_effect in _array_effect_desc)
			{
				GameObject item_obj = Instantiate(listItemEffect) as GameObject;
				item_obj.SetActive(true);
				item_obj.transform.localPosition = Vector3.zero;
				if(item_obj != null)
				{
					SystemText_Active2Script _text_effect = item_obj.GetComponentInChildren<SystemText_Active2Script>();
					if(_text_effect != null)
					{
						_text_effect.Text = _str_effect;
					}

				}
				listEffect.AddItem(item_obj);
			}
		}

		// The slider is adjusted after every row is added, so it sees the final content height.
		listSlider.AdjustSlider();
	}
	public void CloaseDialog()
	{
		// Dropping the material here means the next OpenDialog's new material is the only one in
		// use.
		listEffect.ClearList(true);

		MeshRenderer mr = spriteCard.GetComponent< MeshRenderer >();
		if(mr != null)
		{
			mr.material = null;
		}
		gameObject.SetActive(false);

		return;
	}
}
