/*
 * Plays a card-synthesis effect (skill up, skill learn or monster awakening) and then hands
 * control back through a callback. Each Setup method starts one coroutine run. If the stored user
 * preference turns the animation off, that run goes straight to the end callback. Otherwise it
 * fades out music and screen, loads the "compose" scene additively, asks the caller for the
 * monsters and the result through BeginAction, and waits for the scene's longest animation and
 * then for Cancel. Both paths finish by calling the end callback and destroying this object.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UnitEditCardSynthesisEffectScript : MonoBehaviour {

    /// <summary>
    /// Called only once the effect scene has loaded, so the caller supplies the base monster, the
    /// added monsters and the success and level-up flags at that point, not when Setup is called.
    /// </summary>
    public delegate void BeginAction(out SIM_Monster baseMonster, out SIM_Monster[] addMonsterArray, out bool success, out bool levelUp);
    private enum Type {
        SkillUp,
        SkillLearn,
        MonsterAwake,
    }

    /// <summary>
    /// Set by Cancel; after the animation finishes, the effect stays on screen until this becomes
    /// true.
    /// </summary>
    private bool m_Cancel;
    /// <summary>
    /// Makes a second Setup call end at once while a run is in progress.
    /// </summary>
    private bool m_Started;

    public void SetupSkillUp(BeginAction beginAction, Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.SkillUp, beginAction, endAction));
    }

    public void SetupSkillLearn(BeginAction beginAction, Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.SkillLearn, beginAction, endAction));
    }

    public void SetupMonsterAwake(BeginAction beginAction, Action endAction) {
        StartCoroutine(CoManageCardEffect(Type.MonsterAwake, beginAction, endAction));
    }

    public void Cancel() {
        m_Cancel = true;
    }

    private System.Collections.IEnumerator CoManageCardEffect(Type type, BeginAction beginAction, Action endAction) {
        if (m_Started) {
            yield break;
        }

        m_Started = true;

        // When the preference is off, the end callback runs at once and no scene is loaded.
        if (ServerComWork.UserPrefs.GetSynAnimPlayFlag()) {
            yield return StartCoroutine(CoDrawCardEffect(type, beginAction, endAction));
        } else {
            yield return StartCoroutine(CoEnd(endAction));
        }

        m_Started = false;
    }

    private System.Collections.IEnumerator CoDrawCardEffect(Type type, BeginAction beginAction, Action endAction) {
		// The music fade and the screen blackout run side by side over the same 0.5 seconds, and
		// the wait below lets both finish before the scene loads.
		StartCoroutine(fadeBgmVolume(1.0f, 0.0f, 0.5f));

		FadeManager.BlackOut(0.5f);

        yield return new WaitForSeconds(0.5f);

        Application.LoadLevelAdditive("compose");
        // Polls each frame until the additive load completes, so that the root below can be found.
        while (Application.isLoadingLevel) {
            yield return null;
        }

        GameObject effectRoot = GameObject.Find("/_EffectRoot");
        // If the root is not found, the scene steps are skipped and only the music and screen are
        // restored.
        if (effectRoot != null) {
            SceneManager.AppendSceneRoot(effectRoot);
            CompositionEffectPrefabLoadScript script = effectRoot.GetComponent<CompositionEffectPrefabLoadScript>();
            SIM_Monster baseMonster;
            SIM_Monster[] addMonsterArray;
            bool success, levelUp;
            beginAction(out baseMonster, out addMonsterArray, out success, out levelUp);
            switch (type) {
                case Type.SkillUp:
                    script.SetupSkillUp(baseMonster, addMonsterArray, success, levelUp);
                    break;
                case Type.SkillLearn:
                    // Skill learning passes only the first added monster.
                    script.SetupSkillLearn(baseMonster, addMonsterArray[0], success);
                    break;
                case Type.MonsterAwake:
                    script.SetupMonsterAwake(baseMonster, addMonsterArray);
                    break;
            }

            // The first Animation found is the starting pick; any later one whose clip is longer
            // replaces it, and the end of its playback marks the end of the effect.
            Animation[] animationArray = effectRoot.GetComponentsInChildren<Animation>();
            Animation longestAnimation = null;
            for (int i = 0; i < animationArray.Length; i++) {
                if (longestAnimation == null) {
                    longestAnimation = animationArray[i];
                } else if (animationArray[i].clip != null && longestAnimation.clip.length < animationArray[i].clip.length) {
                    longestAnimation = animationArray[i];
                }
            }

            while (longestAnimation.isPlaying) {
                yield return null;
            }

            FadeManager.BlackIn(0.5f);

            yield return new WaitForSeconds(0.5f);

            // The effect is held on screen until Cancel is called.
            while (!m_Cancel) {
                yield return null;
            }

            FadeManager.BlackOut(0.5f);

            yield return new WaitForSeconds(0.5f);

            // The screen is black here, so removing the loaded scene root is not seen.
            UnityEngine.Object.Destroy(effectRoot);
            effectRoot = null;
            yield return new WaitForSeconds(0.5f);
        }

        StartCoroutine(fadeBgmVolume(0.0f, 1.0f, 0.5f));

		FadeManager.BlackIn(0.5f);

        yield return new WaitForSeconds(0.5f);

        if (endAction != null) {
            endAction();
        }

        // Destroys this component's object, so each instance runs one effect.
        Destroy(gameObject);
    }

    private System.Collections.IEnumerator CoEnd(Action endAction) {
        if (endAction != null) {
            endAction();
        }

        Destroy(gameObject);

        yield break;
    }

    /// <summary>
    /// Fades the BGM volume from specified start to end over a period of time.
    /// </summary>
    private System.Collections.IEnumerator fadeBgmVolume( float startVolume, float endVolume, float fadeTime )
    {
        float elapsedTime = 0.0f;

        BGMManager.SetVolume( startVolume );
        // If fadeTime is zero or less, the loop never runs and the volume stays at startVolume.
        while( elapsedTime < fadeTime )
        {   /// Linear.
            elapsedTime += Time.deltaTime;
            elapsedTime = Math.Min( elapsedTime, fadeTime );   /// Make sure this doesn't fetch higher than the "fadeTime".

            // Example: start 1, end 0, fadeTime 0.5 and elapsed 0.2 give volume 0.6; the clamp
            // above makes the last frame reach t = 1 and exactly endVolume.
            float volume = Mathf.Lerp( startVolume, endVolume, elapsedTime / fadeTime );
            BGMManager.SetVolume( volume );
            yield return null;
        }
    }
}
