/*
 * Displays a player's name and level, along with a job icon and a job illustration. Each image is
 * cloned from a CommonObjectGroup and placed under its own anchor object. UpdateView replaces both
 * clones every time it is called, and OnDestroy removes them.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/PlayerPlate")]
public class ActUIPlayerPlate : MonoBehaviour
{
	public SystemText_Active2Script textPlayerName;
	public SpriteText textPlayerLevel;
	public CommonObjectGroup scriptJobIcon;
	public CommonObjectGroup scriptJobIllust;
	public GameObject objectJobIconTop;
	public GameObject objectJobIllustTop;
	protected GameObject objectJobIcon = null;
	protected GameObject objectJobIllust = null;

	#region monobehaviour
	private void OnDestroy()
	{
		DestroyJobObject(ref objectJobIcon);
		DestroyJobObject(ref objectJobIllust);
	}
	#endregion
	#region public
	public void UpdateView(string _string_player_name,int _actplay_job_def,int _num_level)
	{
		textPlayerName.Text = _string_player_name;
		textPlayerLevel.Text = ActUIDefault.MakeString_PlayerLevel(_num_level, false);

		UpdateJobObject(ref objectJobIconTop, ref objectJobIcon, scriptJobIcon, _actplay_job_def);
		UpdateJobObject(ref objectJobIllustTop, ref objectJobIllust, scriptJobIllust, _actplay_job_def);
	}
	#endregion
	#region private
	private void UpdateJobObject(ref GameObject _object_parent,ref GameObject _object_output,CommonObjectGroup _object_group_input,int _actplay_job_def)
	{
		// Job definitions start at 1 and clone indices start at 0, so job 1 uses clone 0.
		int job_index = _actplay_job_def - 1;

		// The old clone is removed first, so repeated UpdateView calls never leave more than one
		// clone under each anchor.
		DestroyJobObject(ref _object_output);

		_object_output = _object_group_input.GetCloneObject(job_index);
		_object_output.transform.parent = _object_parent.transform;
		_object_output.transform.localPosition = Vector3.zero;
	}

	private void DestroyJobObject(ref GameObject _object_output)
	{
		if (_object_output != null)
		{
			// Unity's Destroy is deferred, so the object is detached first to take it out of the
			// hierarchy at once.
			_object_output.transform.parent = null;
			Destroy(_object_output);
			_object_output = null;
		}
	}
	#endregion
}
