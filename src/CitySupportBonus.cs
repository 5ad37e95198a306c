/// <summary>
/// Keeps the support bonuses copied from city data and hands them out one at a time: build bonuses
/// in array order, crystal bonuses by tile id, each erased on read unless erase is false.
/// </summary>
public class CitySupportBonus {
	
	public void Set(SIM_GotoCityData city_data) {
		m_BuildBonus = city_data.support_build_bonus;
		m_CrystalBonus = city_data.support_crystal_bonus;
	}

	/// <summary>
	/// Returns the first nonzero entry: [0, 1.5, 2] gives 1.5 and leaves [0, 0, 2], so the next
	/// call gives 2, then 0.
	/// </summary>
	public float GetBuildBonus(bool erase = true) {
		if (m_BuildBonus != null) {
			for (int i = 0; i < m_BuildBonus.Length; i++) {
				if (m_BuildBonus[i] != 0.0f) {
					float bonus = m_BuildBonus[i];
					if (erase) {
						m_BuildBonus[i] = 0.0f;
					}
					return bonus;
				}
			}
		}
		return 0;
	}

	public float GetCrystalBonus(int tile_id, bool erase = true) {
		if (m_CrystalBonus != null) {
			for (int i = 0; i < m_CrystalBonus.Length; i++) {
				// Erasing sets the matched tile_id to 0, so the same tile matches only once.
				if (m_CrystalBonus[i].tile_id == tile_id) {
					if (erase) {
						m_CrystalBonus[i].tile_id = 0;
					}
					return m_CrystalBonus[i].percentage;
				}
			}
		}
		return 0;
	}

	private float[] m_BuildBonus;
	private SupportCrystalBonus[] m_CrystalBonus;
}
