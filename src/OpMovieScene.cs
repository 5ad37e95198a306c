using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// One page of the opening movie. page_type selects whether it is a fade, text or a movie, and
/// which of the other fields apply.
/// </summary>
[Serializable]
public class OpMovieScene
{
	/// <summary>
	/// If set, a tap anywhere on screen skips this page.
	/// </summary>
	public bool	skip_ok;	// by tap on full screen
	public bool	tap_next;	// by tap on full screen
	public UnityEngine.GameObject msg_obj;
	public UnityEngine.GameObject msg_obj_shadow;
	public PAGE_TYPE	page_type;
	public string		movie_name;
	public float		time;
	public Color		color;
}
