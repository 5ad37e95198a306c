/*
 * Contract for layouts that set themselves up from a UnitEditDataBaseScript.
 */
using UnityEngine;

public interface UnitEditLayoutInterface {
	void Setup(UnitEditDataBaseScript dataBaseScript);
}
