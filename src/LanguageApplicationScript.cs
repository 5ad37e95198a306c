/*
 * Drives a language selection screen. On start it reads the stored language, maps it to an
 * OPT_LANG slot, and fades in from black with input locked. Each language tap locks input and
 * fades to black over 0.2 seconds. It then saves the chosen language to user prefs, loads that
 * language's text table, and loads the "Language" scene. TapBack fades out the same way and loads
 * "Option" instead. OPT_LANG values index both s_lang_tbl and m_LanguageTexts, so all three must
 * keep the same order.
 */
using UnityEngine;
using System.Collections;

public class LanguageApplicationScript : MonoBehaviour
{
    public UIManager        m_uiManager;
    public SpriteText[]     m_LanguageTexts;

    /// <summary>
    /// MAX equals the number of languages (9) and bounds the loops over both tables.
    /// </summary>
    public enum OPT_LANG
    {
        ENGLISH = 0,
        CHINESE1,
        ESPANOL,
        FRANCAIS,
        DEUTSCH,
        JAPANESE,
        CHINESE2,
        KOREAN,
        PORTUGAL,
        MAX,
    };

    /// <summary>
    /// Example: OPT_LANG.CHINESE2, value 6, maps to MLTable.Language.Taiwan.
    /// </summary>
    private static MLTable.Language[] s_lang_tbl = new MLTable.Language[]{
        MLTable.Language.English,
        MLTable.Language.Chinese,
        MLTable.Language.Spanish,
        MLTable.Language.French,
        MLTable.Language.Deustch,
        MLTable.Language.Japanese,
        MLTable.Language.Taiwan,
        MLTable.Language.Korean,
        MLTable.Language.Portugal
    };

    /// <summary>
    /// Because this starts as ENGLISH, a stored English preference makes SetLanguage in Start
    /// return early without saving or reloading the table.
    /// </summary>
    private OPT_LANG current_language = OPT_LANG.ENGLISH;

    IEnumerator CoStart()
    {
        // The UI manager is optional; when present, input stays locked until the 0.2-second
        // fade-in has finished.
        if(m_uiManager)
            m_uiManager.LockInput();

        FadeManager.SetBlack();
        FadeManager.BlackIn( 0.2f );
        yield return new WaitForSeconds( 0.2f );

        if(m_uiManager)
            m_uiManager.UnlockInput();
    }
    
    private void Start()
    {
        MLTable.Language  prefs_lang = ServerComWork.UserPrefs.GetLanguage();
        OPT_LANG prefs_lang_opt = OPT_LANG.ENGLISH;
        // A stored language that is not in the table leaves the choice at ENGLISH.
        for(int i = 0; i < (int)(OPT_LANG.MAX); ++i)
        {
            if(prefs_lang == s_lang_tbl[i])
            {
                prefs_lang_opt = (OPT_LANG)i;
                break;
            }
        }
        SetLanguage(prefs_lang_opt);
        StartCoroutine(CoStart());
    }
    
    public void TapBack()
    {
        StartCoroutine(WaitFadeOut("Option"));
    }
    
    public void TapEnglish()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.ENGLISH));
    }
    
    public void TapChinese()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.CHINESE1));
    }

    public void TapEspanol()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.ESPANOL));
    }
	
    public void TapFrancais()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.FRANCAIS));
    }
	
    public void TapDeutsch()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.DEUTSCH));
    }
	
    public void TapJapanese()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.JAPANESE));
    }
	
    public void TapTaiwan()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.CHINESE2));
    }

    public void TapKorean()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.KOREAN));
    }
    
    public void TapPortugal()
    {
        StartCoroutine(WaitFadeOut_Language("Language", OPT_LANG.PORTUGAL));
    }


    private void ResetAllLanguageButtonColor()
    {
        // m_LanguageTexts must hold at least MAX entries, or this loop goes out of range.
        for(int i = 0; i < (int)OPT_LANG.MAX; ++i)
          m_LanguageTexts[i].SetColor( Color.white );
    }
    private void SetSelectColor(OPT_LANG language)
    {
        m_LanguageTexts[(int)current_language].Color = new Color32( 71, 242, 238,255);
    }
    private void SetLanguage(OPT_LANG language)
    {
        // Picking the current language again skips saving the preference and reloading the table.
        if(language == current_language)
            return;
        current_language = language;

        MLTable.Language   mllang = s_lang_tbl[(int)language];
        ServerComWork.UserPrefs.SetLanguage(mllang);
        MultiLanguageTableLoader.LoadLanguage(mllang);
    }
    
    private IEnumerator WaitFadeOut(string next_scene)
    {
        if(m_uiManager)
            m_uiManager.LockInput();
        FadeManager.BlackOut( 0.2f );
        yield return new WaitForSeconds( 0.2f );
        SceneManager.LoadLevel(next_scene);
    }
    /// <summary>
    /// The language is saved and its table loaded only after the fade to black, just before the
    /// next scene loads.
    /// </summary>
    private IEnumerator WaitFadeOut_Language(string next_scene, OPT_LANG language)
    {
        if(m_uiManager)
            m_uiManager.LockInput();
        FadeManager.BlackOut( 0.2f );
        yield return new WaitForSeconds( 0.2f );
        
        // This path does not go through SetLanguage, so it saves and reloads even when the
        // language is unchanged, and current_language is not updated here.
        MLTable.Language   ml_lang = s_lang_tbl[(int)language];
        ServerComWork.UserPrefs.SetLanguage(ml_lang);
        MultiLanguageTableLoader.LoadLanguage(ml_lang);
        
        SceneManager.LoadLevel(next_scene);
	}
}
