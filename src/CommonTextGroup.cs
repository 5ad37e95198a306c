using UnityEngine;

[AddComponentMenu("Scripts/CommonMenu/TextGroup")]
public class CommonTextGroup : MonoBehaviour
{
	public GameObject objectBase;
	protected GameObject[] objectClone;
	public float lengthSpacing;

	public enum VERTICAL_ALIGN
	{
		TOP,
		CENTER,
		BOTTOM,
	}
	public VERTICAL_ALIGN VerticalAlign;

	public string Text
	{
		set
		{
			this.Create(value);
			this.ResetTextPosition();
		}
	}
	public void Create(string _text)
	{
		this.OnDestory();
		// "<BR>" is changed to a newline first so that both separators split the same way; a null
		// text throws here.
		string[] max_split_array = _text.Replace("<BR>", "\n").Split('\n');

		if(0 < max_split_array.Length)
		{
			if(1 < max_split_array.Length)
			{
				// Clones hold lines 2..n; objectBase keeps line 1. Clones from an earlier Create
				// are destroyed at the start of Create.
				this.objectClone = new GameObject[max_split_array.Length - 1];
				for(int num_index = this.objectClone.Length - 1; 0 <= num_index; num_index--)
				{
					GameObject max_clone_object = Instantiate(this.objectBase) as GameObject;
					max_clone_object.transform.parent = base.transform;
					max_clone_object.transform.localPosition = Vector3.zero;
					// Clone num_index holds line num_index + 1, so filling the array backwards
					// still keeps the lines in order.
					SetTextObject(max_clone_object, max_split_array[1 + num_index]);
					max_clone_object.SetActive(true);
					this.objectClone[num_index] = max_clone_object;
				}
			}
			else
			{
				this.objectClone = null;
			}
			SetTextObject(this.objectBase, max_split_array[0]);
			this.objectBase.SetActive(true);
		}
	}

	public void ResetTextPosition()
	{
		if(this.objectClone != null)
		{
			//! 開始(長い場合)

			float num_height_base;
			if(this.VerticalAlign == VERTICAL_ALIGN.TOP)
			{
				num_height_base = 0;
			}
			else
			{
				// With 3 lines (2 clones) and spacing 10: BOTTOM starts at 20 and gives 20, 10, 0;
				// CENTER starts at 10 and gives 10, 0, -10; TOP gives 0, -10, -20.
				num_height_base = this.objectClone.Length * lengthSpacing;
				if(this.VerticalAlign == VERTICAL_ALIGN.CENTER)
				{
					num_height_base *= 0.5f;
				}
			}
			this.objectBase.transform.localPosition = new Vector3(0f, num_height_base, 0f);

			foreach(GameObject max_text_object in this.objectClone)
			{
				num_height_base -= this.lengthSpacing;
				max_text_object.transform.localPosition = new Vector3(0f, num_height_base, 0f);
			}

			//! 終了

		}
		else
		{
			// A single line sits at the origin whatever the alignment.
			this.objectBase.transform.localPosition = Vector3.zero;
		}
	}

	protected void Awake()
	{
		// Clearing here means the first Create has no clones to destroy.
		this.objectClone = null;
	}
	protected void OnDestory()
	{
		if(this.objectClone != null)
		{
			for(int num_index = this.objectClone.Length - 1; 0 <= num_index; num_index--)
			{
				Destroy(this.objectClone[num_index]);
				this.objectClone[num_index] = null;
			}
			this.objectClone = null;
		}
	}

	//! テキスト入力対応

	protected void SetTextObject(GameObject _objectText, string _text)
	{
		// Tries SpriteText, then SystemText_Active2Script, then SystemText_SharedScript and writes
		// only to the first one found; an object with none of them is left unchanged.
		SpriteText max_sprite_text = _objectText.GetComponent<SpriteText>();
		if(max_sprite_text != null)
		{
			max_sprite_text.Text = _text;
			return;
		}

		//! hacky system font
		SystemText_Active2Script max_system_text = _objectText.GetComponent<SystemText_Active2Script>();
		if(max_system_text != null)
		{
			max_system_text.Text = _text;
			return;
		}

		SystemText_SharedScript max_poplang_text = _objectText.GetComponent<SystemText_SharedScript>();
		if(max_poplang_text != null)
		{
			max_poplang_text.Text = _text;
			return;
		}
	}
	//! テキスト入力対応
}
