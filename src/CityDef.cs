/*
 * Shared city constants: a resources path, two integer codes, and vertical screen limits.
 */
using UnityEngine;

public class CityDef {
	public const string RESOURCES_PATH	= "SIM/City/";

	//他ユーザーフィールド描画用
	public const int OTHER_USERS_FIELD_DATA = 10200;
	public const int NOT_TOWN = 10203;

	public const float SCREEN_UPPER_LIMIT = 220;
	public const float SCREEN_LOWER_LIMIT = -300;

}
