/// <summary>
/// Plain data holder for an account name, a password, their ushort lengths, a second password
/// string and two ushort flags; the six-argument constructor sets everything except
/// m_NoMD5_Password.
/// </summary>
public class AccountState {
    public string m_Account;
    public ushort m_Len_Account;
    public string m_Password;
    public ushort m_Len_Password;
    public string m_NoMD5_Password;
    public ushort isSafeAccount;
    public ushort isSafePassword;

    public AccountState() {}
    public AccountState(string acc, ushort lenAcc, string pass, ushort lenPass, ushort bAcc, ushort bPass) {
        m_Account = acc;
        m_Len_Account = lenAcc;
        m_Len_Password = lenPass;
        m_Password = pass;
        isSafeAccount = bAcc;
        isSafePassword = bPass;
    }
}
