/*
 * A plain data holder for one feed entry: time, unique id and detail text.
 */
using UnityEngine;

public class SIM_Feed {
	public long time;
	public long uniq_id;
	public string detail;
}
