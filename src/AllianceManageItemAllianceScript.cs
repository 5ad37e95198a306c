/*
 * Fills one alliance request row from a SIM_AllianceManage.Request and routes taps back through
 * callbacks. Init copies the job, name, coordinates and comment, builds the level text from
 * localized template 1486, and then lets SetButtonState hide one of the two confirm buttons
 * according to the type. TapYes, TapNo and TapUserName each pass the stored request to their
 * callback when it is set.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemAllianceScript : MonoBehaviour
{
    /// <summary>
    /// Every tap hands back the same request object, so the receiver decides what a yes, no or
    /// profile tap means.
    /// </summary>
    public delegate void Callback (SIM_AllianceManage.Request request);

	public enum Type
	{
		Join,
        Invite,
		Leave,
		BbsJoin,
	}

    private Callback m_CallbackYes;
    private Callback m_CallbackNo;
    private Callback m_CallbackProf;
	public SystemText_Active2Script m_TextJob;
	public SystemText_Active2Script m_TextUserName;
	public SpriteText               m_TextLocation;
	public SpriteText               m_TextLevel;
	public SystemText_Active2Script m_TextComment;

    public UIButton                 m_ButtonYesRed;
    public UIButton                 m_ButtonYesYellow;
    public UIButton                 m_ButtonNo;

    protected SIM_AllianceManage.Request m_Request;
    protected Type m_Type;

    public void Init(Type type, SIM_AllianceManage.Request request, Callback cb_yes, Callback cb_no, Callback cb_prof)
    {
        m_Type = type;
        m_Request = request;

        m_CallbackYes = cb_yes;
        m_CallbackNo = cb_no;
        m_CallbackProf = cb_prof;

		m_TextJob.Text          = request.str_type;
		m_TextUserName.Text     = request.name;
		// For example, lx 12 and ly 34 display as (12,34).
		m_TextLocation.Text     = string.Format("({0},{1})", request.lx, request.ly);
        m_TextComment.Text      = HTMLUtility.ProcessNewLine(request.comment);

        string format = MLTable.GetString(1486);
        // Every [VALUE_01] token in the localized template is replaced by the level's decimal
        // text.
        format = format.Replace("[VALUE_01]", request.level.ToString());
		m_TextLevel.Text        = format;

        SetButtonState();
    }

    private void SetButtonState()
    {
        // Invite keeps the yellow confirm button and hides the red one; Join, Leave, BbsJoin and
        // any unlisted value keep red and hide yellow.
        switch (m_Type)
        {
            default:
            case Type.Join:
            case Type.Leave:
            case Type.BbsJoin:
                // The button is switched off at every layer: control flag, GameObject, tint,
                // component, renderer and collider.
                m_ButtonYesYellow.controlIsEnabled = false;
                m_ButtonYesYellow.gameObject.SetActive(false);
                m_ButtonYesYellow.Color = Color.clear;
                m_ButtonYesYellow.enabled = false;
                m_ButtonYesYellow.renderer.enabled = false;
                m_ButtonYesYellow.collider.enabled = false;
                break;
            case Type.Invite:
                m_ButtonYesRed.controlIsEnabled = false;
                m_ButtonYesRed.gameObject.SetActive(false);
                m_ButtonYesRed.Color = Color.clear;
                m_ButtonYesRed.enabled = false;
                m_ButtonYesRed.renderer.enabled = false;
                m_ButtonYesRed.collider.enabled = false;
                break;
        }
    }

	/// <summary>
	/// A null callback makes the tap do nothing.
	/// </summary>
	void TapYes()
	{
        if (m_CallbackYes != null)
        {
            m_CallbackYes(m_Request);
        }
	}

	void TapNo()
	{
        if (m_CallbackNo != null)
        {
            m_CallbackNo(m_Request);
        }
	}

    void TapUserName()
    {
        if (m_CallbackProf != null)
        {
            m_CallbackProf(m_Request);
        }
    }

}
