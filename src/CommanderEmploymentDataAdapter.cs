/// <summary>
/// Commander adapter for the placement list, carrying the server entry's flag id.
/// </summary>
public class CommanderEmploymentDataAdapter : CommanderDataAdapterBase
{
	protected int m_flag_id;

	public CommanderEmploymentDataAdapter()
	{
	}

	public int flag_id
	{
		get { return m_flag_id; }
		set { m_flag_id = value; }
	}
}
