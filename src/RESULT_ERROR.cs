/// <summary>
/// レスポンスの結果コード (res_code). ALL_GREEN は ServerConst.COMPLETE_CODE と同じ 0
/// </summary>
public enum RESULT_ERROR
{
	ALL_GREEN		= 0,
}
