/// <summary>
/// Value type holding an int and an FRM value.
/// </summary>
public struct TestAct
{
	public int aa;
	public FRM frm;
}
