/// <summary>
/// Login result defaulting to res_code 0, an empty error and a fresh BASE_LoginInfo for Parse to
/// fill.
/// </summary>
public class BasePlayerLoginResponse : CIResponse {
    public BASE_LoginInfo m_loginInfo;

    public BasePlayerLoginResponse() {
        res_code = 0;
        error = string.Empty;
        m_loginInfo = new BASE_LoginInfo();
    }

}
