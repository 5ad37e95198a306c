/// <summary>
/// User registration result defaulting to res_code 0, an empty error and a fresh SEQ_RegistUser for
/// Parse to fill.
/// </summary>
public class RegistUserResponse : CIResponse {
    public SEQ_RegistUser m_data;
    public RegistUserResponse() {
        res_code = 0;
        error = string.Empty;
        m_data = new SEQ_RegistUser();
    }
}
