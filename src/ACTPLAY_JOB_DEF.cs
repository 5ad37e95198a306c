/// <summary>
/// Job ids in blocks of 1000: each multiple of 1000 has two more entries at +100 and +200.
/// </summary>
public enum ACTPLAY_JOB_DEF
{
	SWORDMAN = 1000,
	SWORD_MASTER = 1100,
	SHIELD_MASTER = 1200,
	HEALER = 2000,
	PALADIN = 2100,
	PRIEST = 2200,
	MAGE = 3000,
	FIRE_MASTER = 3100,
	FROST_MASTER = 3200,
	NINJA = 4000,
	KENGO = 4100,
	NINJA_MASTER = 4200,
	SAMURAI = 5000,
	YOUJINBOU = 5100,
	SHOGUN = 5200
}
