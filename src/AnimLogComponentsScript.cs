/*
 * Holds the scene's shared parts (stage, director, properties, subtitles, header texts and telop)
 * plus the parsed script; Clear resets each of these parts before a new playback.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogComponentsScript : MonoBehaviour 
{
	public AnimLogStageScript m_Stage;
	public AnimLogDirectorScript m_Director;
	public AnimLogPropertiesScript m_Properties;
	public AnimLogSubtitlesScript m_Subtitles;
	public SystemText_SharedScript m_TextActor;
	public SpriteText m_TextTurn;
	public SystemText_SharedScript m_TextLocation;
	public SystemText_SharedScript m_TextAttack;
	public SystemText_SharedScript m_TextDefense;
	public InformationBarScript m_Telop;
	/// <summary>
	/// Overwritten by AnimLogApplicationScript.CoStart with a value of at least 10.
	/// </summary>
	public int m_UnitCount = 100;	// default switch

	[HideInInspector]
    public AnimLog.Script.Scene m_Script = new AnimLog.Script.Scene();

	public void Clear()
	{
		m_Script.Clear();
		m_Director.Clear();
		m_Subtitles.Clear();
		m_Stage.Clear();
		m_Telop.Hide(true);
	}
}
