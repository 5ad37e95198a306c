/// <summary>
/// Auth result defaulting to res_code 0, an empty error and a fresh DBG_DebugAuth for Parse to
/// fill.
/// </summary>
public class DebugAuthResponse : CIResponse {
    public DBG_DebugAuth m_debugAuth;

    public DebugAuthResponse() {
        res_code = 0;
        error = string.Empty;
        m_debugAuth = new DBG_DebugAuth();
    }

}
