/// <summary>
/// Four byte bounds (town x0, x1, y0, y1), each limited to 0–255.
/// </summary>
public struct SIM_CityValidSize
{
	public byte town_x0,
		town_x1,
		town_y0,
		town_y1;
}
