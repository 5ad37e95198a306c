/// <summary>
/// Registration result defaulting to res_code 0, an empty error and a fresh SEQ_RegistAccount for
/// Parse to fill.
/// </summary>
public class RegistAccountResponse : CIResponse {
    public SEQ_RegistAccount m_data;
    public RegistAccountResponse() {
        res_code = 0;
        error = string.Empty;
        m_data = new SEQ_RegistAccount();
    }
}
