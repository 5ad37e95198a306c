
/// <summary>
/// Commander adapter for the employ list, adding the price and name id supplied by item setup.
/// </summary>
public class CommanderEmployDataAdapter : CommanderDataAdapterBase
{
	protected int m_price;
	protected int m_nameid;

	public CommanderEmployDataAdapter()
	{
	}

	public int price
	{
		get { return m_price; }
		set { m_price = value; }
	}

	public int nameid
	{
		get { return m_nameid; }
		set { m_nameid = value; }
	}
}
