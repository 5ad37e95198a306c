/*
 * Returns numID only when the type matches, otherwise -1.
 */
using UnityEngine;

public class DummyEnumBase {
	public int numID;
	public ACT_DATA_TYPE enumType;

	public int GetID( ACT_DATA_TYPE _enum_type ){
		if( _enum_type == enumType ) {
			return numID;
		}
		return -1;
	}
}
