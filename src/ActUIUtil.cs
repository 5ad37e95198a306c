/*
 * ゲーム全体で使用する様々な定数等々
 */
using UnityEngine;

public class ActUIUtil {
    public static Vector3 activeOnScale = new Vector3( 1f, 1f, 1f );
    public static Vector3 activeOffScale = new Vector3( 0f, 0f, 0f );

    /// <summary>
    /// Depth-first pre-order search: the node itself is checked first, then each child subtree in
    /// transform order, so the first match found is returned; null comes back when nothing in the
    /// subtree has the name.
    /// </summary>
    public static GameObject FindGameObject(GameObject go, string name) {
		if (go.name == name) {
			return go;
		}
		
		GameObject result = null;
        foreach(Transform child in go.transform) {
            result = FindGameObject(child.gameObject, name);

			// Unity's bool conversion on the object stops the loop at the first child subtree that
			// produced a match.
			if (result) {
				break;
			}
        }
		return result;
	}

    /// <summary>
    /// With isLevelUp the tag string is prepended before the number, so it lands inside the [VAL]
    /// substitution.
    /// </summary>
    public static string MakeCharLevel(int ilevel, bool isLevelUp) {
        string strMakeCharLevel = string.Empty;
        string strWk = string.Empty;
        if(isLevelUp) {
            strWk += "[#FF3f3fFF]";
        }
        // From 99 up the number is not shown; the text from MLTable entry 2768, with a leading
        // space, goes in its place.
        if(ilevel < 99) {
            strWk += ilevel.ToString();
            strMakeCharLevel = MLTable.GetString(2218/*Lv.[VAL]*/).Replace("[VAL]", strWk);
        } else {
            strWk += MLTable.GetString(2768);
            strMakeCharLevel = MLTable.GetString(2218/*Lv.[VAL]*/).Replace("[VAL]", " " + strWk);
        }
        return strMakeCharLevel;
    }

	/**
	 * ボタンの有効/無効を制御する
	 */
	public static void ButtonEnable(UIButton parent, bool bFlag) {
		if (parent != null) {
	        parent.controlIsEnabled = bFlag;			
	        // Disabled buttons keep their text colour but at half alpha; only the first SpriteText
	        // found under the button is changed.
	        float setColor =  bFlag ? 1.0f : 0.5f;		
	        SpriteText ButtonText = parent.gameObject.GetComponentInChildren<SpriteText>();
	        if( ButtonText != null ){
	        	ButtonText.Color = new Color( ButtonText.color.r 
			                             , ButtonText.color.g
		                                 , ButtonText.color.b
		                                 , setColor );
	        }
		}
	}
	// 指定transformから上に辿った階層付きオブジェクト名をつくる
	public static string GetFullName(UnityEngine.Transform tran) {
		// The root, having no parent, contributes nothing, so for Root/A/B the result is "A/B",
		// and a root object gives an empty string.
		string ret = string.Empty;
		if(tran.parent != null) {
			ret = GetFullName(tran.parent);
			if(ret.Length > 0) {
				ret = ret + "/";
			}
			ret = ret + tran.name;
		}
    	return ret;
    }
    
    // 描画するものだけGUIレイヤー(この関数を使うとHITレイヤーになる)
    public static void SetDisp(GameObject go, bool isShow){
        // Hiding moves the object to layer 0 instead of deactivating it.
        if(isShow){
            go.layer = LayerMask.NameToLayer("GUI");
        }else{
            go.layer = 0;
        }
    }
    
    public static void SetSESelect(UIButton btn) {
        SetSE(btn, "SE_00_SELECT");
    }
    
    public static void SetSESelect(UIRadioBtn btn) {
        SetSE(btn, "SE_00_SELECT");
    }

    public static void SetSESelect(UIStateToggleBtn btn) {
        SetSE(btn, "SE_00_SELECT");
    }
    
    public static void SetSECancel(UIButton btn) {
        SetSE(btn, "SE_00_CANCEL");
    }

    /// <summary>
    /// A null button, or no SE object under that name, leaves the button's current click sound in
    /// place.
    /// </summary>
    public static void SetSE(UIButton btn, string name) {
        if (btn != null) {
            GameObject seObj = SEManager.GetSEInstance(name);
            if (seObj) {
                AudioSource se = seObj.GetComponent<AudioSource>();
                btn.soundOnClick = se;
            }
        }
    }

    public static void SetSE(UIRadioBtn btn, string name) {
        if (btn != null) {
            GameObject seObj = SEManager.GetSEInstance(name);
            if (seObj) {
                AudioSource se = seObj.GetComponent<AudioSource>();
                btn.soundToPlay = se;
            }
        }
    }

    public static void SetSE(UIStateToggleBtn btn, string name) {
        if (btn != null) {
            GameObject seObj = SEManager.GetSEInstance(name);
            if (seObj) {
                AudioSource se = seObj.GetComponent<AudioSource>();
                btn.soundToPlay = se;
            }
        }
    }

    public static void JsonPrint(string mes) {
    }

    /// <summary>
    /// 文字列の中のキーワードを置換する
    /// </summary>
    public static string KeywordReplace(string message, string keyword, string replaceString)
    {
		// Matches the keyword in ASCII or full-width braces, case-insensitively, so "name" hits
		// both "{Name}" and "｛NAME｝"; the keyword goes into the pattern unescaped, so any regex
		// characters in it act as pattern syntax.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[{｛]" + keyword + "[}｝]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		// Matches come from the original text; each Replace removes every copy of that match, so a
		// later duplicate match replaces nothing.
		for ( System.Text.RegularExpressions.Match m = regex.Match(message); m.Success; m=m.NextMatch() )
		{
			message = message.Replace(m.Value, replaceString);
		}

		return message;
    }
    
    #region UScaleの代わり(表示されているものだけアニメーション再生出来なくなるので)
    /// <summary>
    /// Sets scale to 1 or 0 rather than toggling the object, so it stays active and its animations
    /// keep running.
    /// </summary>
    public static void SetActiveScale( GameObject game_object, bool is_active )
    {
        if ( is_active ) game_object.transform.localScale = activeOnScale;
        else game_object.transform.localScale = activeOffScale;
    }
    #endregion
}
