/*
 * Builds, once, a static table that turns integer skill ids into ACT_PL_SKILL values. The static
 * constructor fills the table before the class is first used, and callers read
 * m_SkillIdToActSkillId directly because the class has no lookup method. Entries are added in
 * blocks by enum prefix: WARRI_01, HEALR_01, MAGIC_01, NINJA_01, HEAVW_01, COMMON_ITEM_USE,
 * INHERIT and COMMON_HEAL01, then the WARRI_01 ATTACK91 to ATTACK100 range, and last id 0 for
 * NO_SET. There is no reverse map, so finding the id for an enum value means scanning the
 * dictionary's values.
 */
using System.Collections.Generic;
public class CActPlayerSkillIdData {
	/// <summary>
	/// Public, static and not readonly, so any code can add to, change or replace the table after
	/// the static constructor runs. For an id with no entry the indexer throws KeyNotFoundException
	/// and TryGetValue returns false, so ids that may be absent should be tested with TryGetValue
	/// or ContainsKey.
	/// </summary>
	public static Dictionary<int, ACT_PL_SKILL> m_SkillIdToActSkillId;

	/// <summary>
	/// Runs once, before the first access to the field. Every entry goes through Add, so a repeated
	/// key throws ArgumentException here. The type then fails to initialize, and any later use of
	/// the class throws TypeInitializationException, so each new id must differ from every key in
	/// all the blocks below.
	/// </summary>
	static CActPlayerSkillIdData() {
		m_SkillIdToActSkillId = new Dictionary<int, ACT_PL_SKILL>();
		m_SkillIdToActSkillId.Add(   1, ACT_PL_SKILL.WARRI_01_ATTACK01);
		// Ids do not follow enum order: 8 maps to ATTACK02 while 2 maps to ATTACK03, and 10005
		// sits between 4 and 9. No arithmetic on an id predicts its ACT_PL_SKILL value; only the
		// table gives it.
		m_SkillIdToActSkillId.Add(   8, ACT_PL_SKILL.WARRI_01_ATTACK02);
		m_SkillIdToActSkillId.Add(   2, ACT_PL_SKILL.WARRI_01_ATTACK03);
		m_SkillIdToActSkillId.Add(   3, ACT_PL_SKILL.WARRI_01_ATTACK04);
		m_SkillIdToActSkillId.Add(   4, ACT_PL_SKILL.WARRI_01_ATTACK05);
		m_SkillIdToActSkillId.Add(10005, ACT_PL_SKILL.WARRI_01_ATTACK06);
		m_SkillIdToActSkillId.Add(   9, ACT_PL_SKILL.WARRI_01_ATTACK07);
		m_SkillIdToActSkillId.Add(  11, ACT_PL_SKILL.WARRI_01_ATTACK08);
		m_SkillIdToActSkillId.Add(  12, ACT_PL_SKILL.WARRI_01_ATTACK09);
		m_SkillIdToActSkillId.Add(  14, ACT_PL_SKILL.WARRI_01_ATTACK10);
		m_SkillIdToActSkillId.Add(10010, ACT_PL_SKILL.WARRI_01_ATTACK11);
		m_SkillIdToActSkillId.Add(  10, ACT_PL_SKILL.WARRI_01_ATTACK12);
		m_SkillIdToActSkillId.Add(10012, ACT_PL_SKILL.WARRI_01_ATTACK13);
		m_SkillIdToActSkillId.Add(88016, ACT_PL_SKILL.WARRI_01_ATTACK14);
		m_SkillIdToActSkillId.Add(88018, ACT_PL_SKILL.WARRI_01_ATTACK15);
		m_SkillIdToActSkillId.Add(88019, ACT_PL_SKILL.WARRI_01_ATTACK16);
		m_SkillIdToActSkillId.Add(10016, ACT_PL_SKILL.WARRI_01_ATTACK17);
		m_SkillIdToActSkillId.Add(10017, ACT_PL_SKILL.WARRI_01_ATTACK18);
		m_SkillIdToActSkillId.Add(   6, ACT_PL_SKILL.WARRI_01_ATTACK19);
		m_SkillIdToActSkillId.Add(   5, ACT_PL_SKILL.WARRI_01_ATTACK20);
		// Each of the five 01 blocks ends with a _PASSIVE entry after its ATTACK entries. The
		// number of ATTACK entries differs by block: 20 here and for HEALR_01 and HEAVW_01, 22 for
		// MAGIC_01 and 21 for NINJA_01.
		m_SkillIdToActSkillId.Add(10020, ACT_PL_SKILL.WARRI_01_PASSIVE);
		// Like the block above, HEALR_01 mixes ids in the 300s with five-digit ids such as 10027
		// and 88315, in no sorted order.
		m_SkillIdToActSkillId.Add( 301,  ACT_PL_SKILL.HEALR_01_ATTACK01);
		m_SkillIdToActSkillId.Add( 309,  ACT_PL_SKILL.HEALR_01_ATTACK02);
		m_SkillIdToActSkillId.Add( 308,  ACT_PL_SKILL.HEALR_01_ATTACK03);
		m_SkillIdToActSkillId.Add( 310,  ACT_PL_SKILL.HEALR_01_ATTACK04);
		m_SkillIdToActSkillId.Add( 303,  ACT_PL_SKILL.HEALR_01_ATTACK05);
		m_SkillIdToActSkillId.Add( 306,  ACT_PL_SKILL.HEALR_01_ATTACK06);
		m_SkillIdToActSkillId.Add(10027, ACT_PL_SKILL.HEALR_01_ATTACK07);
		m_SkillIdToActSkillId.Add( 305,  ACT_PL_SKILL.HEALR_01_ATTACK08);
		m_SkillIdToActSkillId.Add( 311,  ACT_PL_SKILL.HEALR_01_ATTACK09);
		m_SkillIdToActSkillId.Add( 312,  ACT_PL_SKILL.HEALR_01_ATTACK10);
		m_SkillIdToActSkillId.Add( 313,  ACT_PL_SKILL.HEALR_01_ATTACK11);
		m_SkillIdToActSkillId.Add( 314,  ACT_PL_SKILL.HEALR_01_ATTACK12);
		m_SkillIdToActSkillId.Add(10033, ACT_PL_SKILL.HEALR_01_ATTACK13);
		m_SkillIdToActSkillId.Add( 302,  ACT_PL_SKILL.HEALR_01_ATTACK14);
		m_SkillIdToActSkillId.Add( 307,  ACT_PL_SKILL.HEALR_01_ATTACK15);
		m_SkillIdToActSkillId.Add( 304,  ACT_PL_SKILL.HEALR_01_ATTACK16);
		m_SkillIdToActSkillId.Add(88315, ACT_PL_SKILL.HEALR_01_ATTACK17);
		m_SkillIdToActSkillId.Add(10038, ACT_PL_SKILL.HEALR_01_ATTACK18);
		m_SkillIdToActSkillId.Add(88316, ACT_PL_SKILL.HEALR_01_ATTACK19);
		m_SkillIdToActSkillId.Add(88317, ACT_PL_SKILL.HEALR_01_ATTACK20);
		m_SkillIdToActSkillId.Add(10041, ACT_PL_SKILL.HEALR_01_PASSIVE);
		// MAGIC_01 is the only block that reaches ATTACK22, keyed 10066, just before its passive
		// at 10067.
		m_SkillIdToActSkillId.Add( 201, ACT_PL_SKILL.MAGIC_01_ATTACK01);
		m_SkillIdToActSkillId.Add( 213, ACT_PL_SKILL.MAGIC_01_ATTACK02);
		m_SkillIdToActSkillId.Add( 206, ACT_PL_SKILL.MAGIC_01_ATTACK03);
		m_SkillIdToActSkillId.Add( 207, ACT_PL_SKILL.MAGIC_01_ATTACK04);
		m_SkillIdToActSkillId.Add(10048, ACT_PL_SKILL.MAGIC_01_ATTACK05);
		m_SkillIdToActSkillId.Add( 210, ACT_PL_SKILL.MAGIC_01_ATTACK06);
		m_SkillIdToActSkillId.Add(10051, ACT_PL_SKILL.MAGIC_01_ATTACK07);
		m_SkillIdToActSkillId.Add( 214, ACT_PL_SKILL.MAGIC_01_ATTACK08);
		m_SkillIdToActSkillId.Add( 215, ACT_PL_SKILL.MAGIC_01_ATTACK09);
		m_SkillIdToActSkillId.Add( 216, ACT_PL_SKILL.MAGIC_01_ATTACK10);
		m_SkillIdToActSkillId.Add( 217, ACT_PL_SKILL.MAGIC_01_ATTACK11);
		m_SkillIdToActSkillId.Add(88218, ACT_PL_SKILL.MAGIC_01_ATTACK12);
		m_SkillIdToActSkillId.Add( 202, ACT_PL_SKILL.MAGIC_01_ATTACK13);
		m_SkillIdToActSkillId.Add( 203, ACT_PL_SKILL.MAGIC_01_ATTACK14);
		m_SkillIdToActSkillId.Add( 204, ACT_PL_SKILL.MAGIC_01_ATTACK15);
		m_SkillIdToActSkillId.Add( 205, ACT_PL_SKILL.MAGIC_01_ATTACK16);
		m_SkillIdToActSkillId.Add( 208, ACT_PL_SKILL.MAGIC_01_ATTACK17);
		m_SkillIdToActSkillId.Add( 209, ACT_PL_SKILL.MAGIC_01_ATTACK18);
		m_SkillIdToActSkillId.Add( 211, ACT_PL_SKILL.MAGIC_01_ATTACK19);
		m_SkillIdToActSkillId.Add( 212, ACT_PL_SKILL.MAGIC_01_ATTACK20);
		m_SkillIdToActSkillId.Add( 221, ACT_PL_SKILL.MAGIC_01_ATTACK21);
		m_SkillIdToActSkillId.Add(10066, ACT_PL_SKILL.MAGIC_01_ATTACK22);
		m_SkillIdToActSkillId.Add(10067, ACT_PL_SKILL.MAGIC_01_PASSIVE);
		m_SkillIdToActSkillId.Add( 401, ACT_PL_SKILL.NINJA_01_ATTACK01);
		m_SkillIdToActSkillId.Add( 405, ACT_PL_SKILL.NINJA_01_ATTACK02);
		m_SkillIdToActSkillId.Add( 402, ACT_PL_SKILL.NINJA_01_ATTACK03);
		m_SkillIdToActSkillId.Add( 404, ACT_PL_SKILL.NINJA_01_ATTACK04);
		m_SkillIdToActSkillId.Add(10072, ACT_PL_SKILL.NINJA_01_ATTACK05);
		m_SkillIdToActSkillId.Add( 416, ACT_PL_SKILL.NINJA_01_ATTACK06);
		m_SkillIdToActSkillId.Add( 412, ACT_PL_SKILL.NINJA_01_ATTACK07);
		m_SkillIdToActSkillId.Add( 417, ACT_PL_SKILL.NINJA_01_ATTACK08);
		m_SkillIdToActSkillId.Add( 414, ACT_PL_SKILL.NINJA_01_ATTACK09);
		m_SkillIdToActSkillId.Add( 418, ACT_PL_SKILL.NINJA_01_ATTACK10);
		m_SkillIdToActSkillId.Add(10078, ACT_PL_SKILL.NINJA_01_ATTACK11);
		m_SkillIdToActSkillId.Add(10079, ACT_PL_SKILL.NINJA_01_ATTACK12);
		m_SkillIdToActSkillId.Add( 407, ACT_PL_SKILL.NINJA_01_ATTACK13);
		m_SkillIdToActSkillId.Add( 408, ACT_PL_SKILL.NINJA_01_ATTACK14);
		m_SkillIdToActSkillId.Add(10082, ACT_PL_SKILL.NINJA_01_ATTACK15);
		m_SkillIdToActSkillId.Add( 406, ACT_PL_SKILL.NINJA_01_ATTACK16);
		m_SkillIdToActSkillId.Add(88409, ACT_PL_SKILL.NINJA_01_ATTACK17);
		m_SkillIdToActSkillId.Add(88410, ACT_PL_SKILL.NINJA_01_ATTACK18);
		m_SkillIdToActSkillId.Add( 413, ACT_PL_SKILL.NINJA_01_ATTACK19);
		m_SkillIdToActSkillId.Add( 415, ACT_PL_SKILL.NINJA_01_ATTACK20);
		// ATTACK21 is keyed 403, added after 415 and not next to 402 and 404, so ids and enum
		// order diverge here as well.
		m_SkillIdToActSkillId.Add( 403, ACT_PL_SKILL.NINJA_01_ATTACK21);
		m_SkillIdToActSkillId.Add(10089, ACT_PL_SKILL.NINJA_01_PASSIVE);
		// HEAVW_01 uses 88115, 88117, 88118 and 88119, while the INHERIT block later uses 115,
		// 117, 118 and 119. These are distinct keys that lead to different values.
		m_SkillIdToActSkillId.Add( 101, ACT_PL_SKILL.HEAVW_01_ATTACK01);
		m_SkillIdToActSkillId.Add(10091, ACT_PL_SKILL.HEAVW_01_ATTACK02);
		m_SkillIdToActSkillId.Add( 104, ACT_PL_SKILL.HEAVW_01_ATTACK03);
		m_SkillIdToActSkillId.Add( 108, ACT_PL_SKILL.HEAVW_01_ATTACK04);
		m_SkillIdToActSkillId.Add( 107, ACT_PL_SKILL.HEAVW_01_ATTACK05);
		m_SkillIdToActSkillId.Add( 109, ACT_PL_SKILL.HEAVW_01_ATTACK06);
		m_SkillIdToActSkillId.Add( 112, ACT_PL_SKILL.HEAVW_01_ATTACK07);
		m_SkillIdToActSkillId.Add(10097, ACT_PL_SKILL.HEAVW_01_ATTACK08);
		m_SkillIdToActSkillId.Add( 110, ACT_PL_SKILL.HEAVW_01_ATTACK09);
		m_SkillIdToActSkillId.Add( 114, ACT_PL_SKILL.HEAVW_01_ATTACK10);
		m_SkillIdToActSkillId.Add( 105, ACT_PL_SKILL.HEAVW_01_ATTACK11);
		m_SkillIdToActSkillId.Add( 111, ACT_PL_SKILL.HEAVW_01_ATTACK12);
		m_SkillIdToActSkillId.Add(88115, ACT_PL_SKILL.HEAVW_01_ATTACK13);
		m_SkillIdToActSkillId.Add( 106, ACT_PL_SKILL.HEAVW_01_ATTACK14);
		m_SkillIdToActSkillId.Add( 113, ACT_PL_SKILL.HEAVW_01_ATTACK15);
		m_SkillIdToActSkillId.Add(10105, ACT_PL_SKILL.HEAVW_01_ATTACK16);
		m_SkillIdToActSkillId.Add(88117, ACT_PL_SKILL.HEAVW_01_ATTACK17);
		m_SkillIdToActSkillId.Add(88118, ACT_PL_SKILL.HEAVW_01_ATTACK18);
		m_SkillIdToActSkillId.Add(88119, ACT_PL_SKILL.HEAVW_01_ATTACK19);
		m_SkillIdToActSkillId.Add( 102, ACT_PL_SKILL.HEAVW_01_ATTACK20);
		m_SkillIdToActSkillId.Add(10110, ACT_PL_SKILL.HEAVW_01_PASSIVE);
		// COMMON_ITEM_USE ids step by 100, starting at 300000 for USE01.
		m_SkillIdToActSkillId.Add(300000, ACT_PL_SKILL.COMMON_ITEM_USE01);
		m_SkillIdToActSkillId.Add(300100, ACT_PL_SKILL.COMMON_ITEM_USE02);
		m_SkillIdToActSkillId.Add(300200, ACT_PL_SKILL.COMMON_ITEM_USE03);
		m_SkillIdToActSkillId.Add(300300, ACT_PL_SKILL.COMMON_ITEM_USE04);
		m_SkillIdToActSkillId.Add(300400, ACT_PL_SKILL.COMMON_ITEM_USE05);
		m_SkillIdToActSkillId.Add(300500, ACT_PL_SKILL.COMMON_ITEM_USE06);
		m_SkillIdToActSkillId.Add(300600, ACT_PL_SKILL.COMMON_ITEM_USE07);
		m_SkillIdToActSkillId.Add(300700, ACT_PL_SKILL.COMMON_ITEM_USE08);
		m_SkillIdToActSkillId.Add(300800, ACT_PL_SKILL.COMMON_ITEM_USE09);
		m_SkillIdToActSkillId.Add(300900, ACT_PL_SKILL.COMMON_ITEM_USE10);
		// The step skips 301000. USE10 is 300900 and USE11 is 301100, so looking up 301000 with
		// the indexer throws KeyNotFoundException.
		m_SkillIdToActSkillId.Add(301100, ACT_PL_SKILL.COMMON_ITEM_USE11);
		m_SkillIdToActSkillId.Add(301200, ACT_PL_SKILL.COMMON_ITEM_USE12);
		m_SkillIdToActSkillId.Add(301300, ACT_PL_SKILL.COMMON_ITEM_USE13);
		m_SkillIdToActSkillId.Add(301400, ACT_PL_SKILL.COMMON_ITEM_USE14);
		// INHERIT keys such as 16, 18 and 19 are close to WARRI_01's small ids 1 to 14. Like every
		// key, they only have to differ from all earlier keys.
		m_SkillIdToActSkillId.Add(   16, ACT_PL_SKILL.INHERIT_WARRI01);
		m_SkillIdToActSkillId.Add(   19, ACT_PL_SKILL.INHERIT_WARRI02);
		m_SkillIdToActSkillId.Add(   18, ACT_PL_SKILL.INHERIT_WARRI03);
		m_SkillIdToActSkillId.Add(  117, ACT_PL_SKILL.INHERIT_HEAVW01);
		m_SkillIdToActSkillId.Add(  118, ACT_PL_SKILL.INHERIT_HEAVW02);
		m_SkillIdToActSkillId.Add(  119, ACT_PL_SKILL.INHERIT_HEAVW03);
		m_SkillIdToActSkillId.Add(  115, ACT_PL_SKILL.INHERIT_HEAVW04);
		m_SkillIdToActSkillId.Add(  218, ACT_PL_SKILL.INHERIT_MAGIC01);
		m_SkillIdToActSkillId.Add(  316, ACT_PL_SKILL.INHERIT_HEALR01);
		m_SkillIdToActSkillId.Add(  317, ACT_PL_SKILL.INHERIT_HEALR02);
		m_SkillIdToActSkillId.Add(  315, ACT_PL_SKILL.INHERIT_HEALR03);
		m_SkillIdToActSkillId.Add(  409, ACT_PL_SKILL.INHERIT_NINJA01);
		m_SkillIdToActSkillId.Add(  410, ACT_PL_SKILL.INHERIT_NINJA02);
		// COMMON_HEAL01 is keyed 88411, next to NINJA_01's 88409 and 88410, while the
		// INHERIT_NINJA keys are 409 and 410.
		m_SkillIdToActSkillId.Add(88411, ACT_PL_SKILL.COMMON_HEAL01);

		// A second WARRI_01 block adds ATTACK91 to ATTACK100: seven consecutive ids from 501 to
		// 507, then 99907 to 99909 for the last three.
		m_SkillIdToActSkillId.Add(  501, ACT_PL_SKILL.WARRI_01_ATTACK91);
		m_SkillIdToActSkillId.Add(  502, ACT_PL_SKILL.WARRI_01_ATTACK92);
		m_SkillIdToActSkillId.Add(  503, ACT_PL_SKILL.WARRI_01_ATTACK93);
		m_SkillIdToActSkillId.Add(  504, ACT_PL_SKILL.WARRI_01_ATTACK94);
		m_SkillIdToActSkillId.Add(  505, ACT_PL_SKILL.WARRI_01_ATTACK95);
		m_SkillIdToActSkillId.Add(  506, ACT_PL_SKILL.WARRI_01_ATTACK96);
		m_SkillIdToActSkillId.Add(  507, ACT_PL_SKILL.WARRI_01_ATTACK97);
		m_SkillIdToActSkillId.Add(99907, ACT_PL_SKILL.WARRI_01_ATTACK98);
		m_SkillIdToActSkillId.Add(99908, ACT_PL_SKILL.WARRI_01_ATTACK99);
		m_SkillIdToActSkillId.Add(99909, ACT_PL_SKILL.WARRI_01_ATTACK100);

		// Id 0 maps to NO_SET, so a zero id resolves to a value instead of being missing. Negative
		// ids and any other unlisted ids still have no entry.
		m_SkillIdToActSkillId.Add(0, ACT_PL_SKILL.NO_SET);
	}
}
