/*
 * Holds a cp count with product names, and a cp-only result.
 */
using UnityEngine;

//apple時に使用する
//Sendで送信する値
public class SIM_CpProductList
{
	public int cp;
	public string[] products;
}

//Sendが成功したら直接返すデータ型
public class SIM_CpBuyApple
{
	public int cp;
}
