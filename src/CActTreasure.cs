/// <summary>
/// Two plain holders each pair a display flag with a CModel, and neither constructor sets any
/// field.
/// </summary>
public class CActTreBox {
	public bool m_flag;						//	宝箱表示フラグON/OFF
	public ACT_TREASURE_TYPE m_type;		//	宝箱の種類

	public CModel m_model;

	public CActTreBox() {
	}
}
public class CActHealStone {
	public bool m_flag;				//	ヒールストーン表示フラグON/OFF
	public CModel m_model;

	public CActHealStone() {
	}
}
