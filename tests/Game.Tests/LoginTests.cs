// Account jobs: the start's scenes from the Player's table, against the stand-in account server.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class LoginTests
{
    const string ValidId = "11010519491231002X";

    static string Md5(string s) => LoginAndCreate.Md5Sum(s);
    static GameServer.Accounts Accounts => Server.Accounts;
    static string Lang(int i) => ParXmlLanguage.LangList[i];
    static string Dir => Application.persistentDataPath;

    /// <summary>The first scene from the table on a new data folder (guide done, count.yy as given); the account statics cleared
    /// (the forms' checkers are set again by each test's typing).</summary>
    static void Start(string count = null)
    {
        // Server is the shared game server from TestHost; it must be running before any scene
        // starts, because every login path here talks to it over the network.
        Assert.NotNull(Server);
        NewGame();
        // Scene loads requested by the game go through Scenes.Build, the same builder the test
        // uses for Start just below.
        Engine.SceneLoader = Scenes.Build;
        // An empty guide.yy marks the guide as done, so Start goes straight on to the loading bar.
        File.WriteAllText(Dir + "/guide.yy", "");
        // count.yy holds the remembered accounts as "{...}" groups; when count is null, no file is
        // written and no account is remembered.
        if (count != null) File.WriteAllText(Dir + "/count.yy", count);
        // These statics outlive a scene and a test. Without the reset, a previous test's socket
        // reply (m_Info), its saved accounts or its m_StartReg flag would be read by this test's
        // first scene.
        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
        JFSocketInfo.Ins.m_regTrue = false;
        PeopleData.GetInstance().m_AccLists.Clear();
        PeopleData.GetInstance().m_curAcc = new AccountState();
        LoginAndCreate.m_StartReg = false;
        countdown.Gow = false;
        // Built last, so the Start scene's scripts see only the cleared statics.
        Scenes.Build("Start");
    }

    /// <summary>Runs the start until the loading bar shows, skips it (the tap on it) and runs until scene is on.</summary>
    static void SkipLoadingTo(string scene)
    {
        // The second argument is RunUntil's limit; if the countdown never appears, the assertion
        // fails with the message "loading bar".
        Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<countdown>() != null, 20), "loading bar");
        // One frame lets the countdown run its Start before ClickToMax, so the tap works on an
        // initialised bar.
        Engine.Frame();   // its Start
        UnityEngine.Object.FindObjectOfType<countdown>().ClickToMax();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains(scene), 10), scene);
        // One extra frame runs the new scene's Start methods before the caller looks for its
        // components.
        Engine.Frame();
    }

    /// <summary>The Login scene (no saved account), with the panel PanelName index opened from its first panel.</summary>
    static LoginAndCreate Login(int panel, string count = null)
    {
        // The count argument lets a test start with remembered accounts already in count.yy.
        Start(count);
        SkipLoadingTo("Login");
        // Panels are chosen by their PanelName index, cast to int.
        On<PanelMaange>().SetPanel(panel);
        Engine.Frame();
        return On<LoginAndCreate>();
    }

    /// <summary>The newest tip under parent.</summary>
    static string Tip(Transform parent) => parent.GetChild(parent.childCount - 1).GetComponent<Text>()?.text;
    /// <summary>
    /// The Login scene's tips are created under SetLogin's parent; the newest one is that parent's
    /// last child.
    /// </summary>
    static string Tip() => Tip(On<SetLogin>().transform.parent);

    /// <summary>The open panel's phone input and "get code": the code the SMS stand-in received is typed back.</summary>
    static PhoneCode GetSmsCode(string phone, bool forget = false)
    {
        PhoneCode pc = On<PhoneCode>();
        pc.GetComponent<InputField>().text = phone;
        pc.SetMobile(phone);
        // m_UnClick is 1 while the "get code" button is ready, and becomes 2 once it is counting
        // down (see SmsCode_SentToGatewayAndComparedWhenTyped).
        Assert.Equal(1, pc.m_SC_Code.m_UnClick);
        pc.SendCode();
        // The server records the code only after the request arrives over the socket, so the test
        // waits until it is there.
        Assert.True(Engine.RunUntil(() => Server.SmsCodes.ContainsKey(phone)));
        // The forgotten-password panel takes its code through WriteCPCode; the register panel uses
        // WriteCode.
        if (forget) pc.WriteCPCode(Server.SmsCodes[phone]);
        else pc.WriteCode(Server.SmsCodes[phone]);
        return pc;
    }

    /// <summary>The new-password input (length and confirm checkers) and LoginAndCreate, as its end-edit calls them.</summary>
    static void TypeNewPassword(LoginAndCreate lac, string pass, string confirm, bool register)
    {
        // The calls follow the order the inputs' end-edit handlers use: first the value for
        // LoginAndCreate, then the length checker, then the two confirm fields.
        if (register) lac.SetRegisterPassword(pass); else lac.SetCPPassword(pass);
        On<PasswordBitPan>().CheckPassword(pass);
        On<PasswordPan>().WritePass1(pass);
        On<PasswordPan>().WritePass2(confirm);
    }

    // ---- log in, saved accounts ----

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LoginOpensMainWhichSavesTheAccount(bool password)
    {
        LoginAndCreate lac = Login((int)PanelName.LOGIN);
        string acc = NewPhone();
        // Register returns 0 for a new account; the hash comes from the client's own Md5Sum, so it
        // matches what the form sends.
        Assert.Equal(0, Accounts.Register(acc, Md5("secret12")));
        lac.SetLoginAmount(acc);
        lac.SetLoginPassword("secret12");
        lac.SetWriteLogin(true);
        lac.SetWritePassword(password);
        lac.LoginAccount();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Main")));
        Assert.Equal(acc, PeopleData.GetInstance().m_curAcc.m_Account);
        // Traced for the account acc: with the password remembered, the file holds
        // {1&1&11&acc&32&hash&} (32 is the hash length). Without it, the file holds
        // {1&0&11&acc&0&&}.
        string expected = password ? "{1&1&11&" + acc + "&32&" + Md5("secret12") + "&}" : "{1&0&11&" + acc + "&0&&}";
        // The file is written after Main loads, so the test waits for its contents rather than
        // checking them once.
        Assert.True(Engine.RunUntil(() => File.Exists(Dir + "/count.yy") && File.ReadAllText(Dir + "/count.yy") == expected));
    }

    [Fact]
    public void SavedPasswordHash_LogsInFromTheForm()
    {
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        Start("{1&1&11&" + acc + "&32&" + Md5("secret12") + "&}");
        SkipLoadingTo("Main");
        On<PanelManage>().BackGoLogin();
        // LoadedScenes keeps every scene loaded so far, so the newest one is read from the end of
        // the list.
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes[Engine.LoadedScenes.Count - 1] == "Login"));
        Engine.Frame();
        // Nothing is typed, so the login has to use the account and hash loaded from count.yy.
        On<LoginAndCreate>().LoginAccount();   // the saved account and password, nothing typed
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes[Engine.LoadedScenes.Count - 1] == "Main"));
    }

    /// <summary>
    /// With an empty password the form shows tip 38 without sending anything; with a wrong password
    /// the tip only appears after the server answers, which is why the test waits for it.
    /// </summary>
    [Theory]
    [InlineData("", 38)]        // checked by the form
    [InlineData("wrong123", 2)] // answered by the server
    public void LoginMistake_ShowsTip(string password, int tip)
    {
        LoginAndCreate lac = Login((int)PanelName.LOGIN);
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        lac.SetLoginAmount(acc);
        lac.SetLoginPassword(password);
        lac.LoginAccount();
        Assert.True(Engine.RunUntil(() => Tip() == Lang(tip)));
        Assert.DoesNotContain("Main", Engine.LoadedScenes);
    }

    // ---- forget a saved password ----

    [Fact]
    public void ForgetSavedPassword_ClearsOnlyThatAccount()
    {
        string a = NewPhone(), b = NewPhone();
        // Account a is remembered with its hash and its plain password; account b is remembered
        // with neither.
        LoginAndCreate lac = Login((int)PanelName.LOGIN, "{1&1&11&" + a + "&32&" + Md5("pa55word") + "&pa55word}{1&0&11&" + b + "&0&&}");
        Assert.Equal(2, PeopleData.GetInstance().m_AccLists.Count);
        // Clearing a blanks both of a's password fields, while the list keeps its order and b
        // stays unchanged.
        lac.ClearLoginPassword(a);
        AccountState saved = PeopleData.GetInstance().m_AccLists[0];
        Assert.Equal(a, saved.m_Account);
        Assert.Equal("", saved.m_Password);
        Assert.Equal("", saved.m_NoMD5_Password);
        Assert.Equal(b, PeopleData.GetInstance().m_AccLists[1].m_Account);
    }

    // ---- SMS code ----

    [Fact]
    public void SmsCode_SentToGatewayAndComparedWhenTyped()
    {
        Login((int)PanelName.REGISTER);
        string phone = NewPhone();
        PhoneCode pc = GetSmsCode(phone);
        float sent = Time.time;
        // The client's static m_Code holds the code the gateway sent, which equals the code the
        // server recorded for the phone.
        Assert.Equal(PhoneCode.m_Code, Server.SmsCodes[phone]);
        Assert.True(pc.m_pan.isTrue);
        Engine.Frame();
        // the resend button counts down
        Assert.Equal(2, pc.m_SC_Code.m_UnClick);
        Assert.False(pc.m_SC_Code.m_curBt.enabled);
        Assert.Equal("59", pc.m_SC_Code.m_nText.text);

        // A code that differs from the real one in every case: "111111" when the real code is
        // "000000", otherwise "000000".
        pc.WriteCode(PhoneCode.m_Code == "000000" ? "111111" : "000000");
        Assert.False(pc.m_pan.isTrue);

        // five minutes after the send the code has expired
        Time.timeScale = 1000;
        // With timeScale at 1000, game time passes 301 seconds after the send within a few real
        // frames.
        Assert.True(Engine.RunUntil(() => Time.time > sent + 301));
        // Even the correct code is refused after the five minutes.
        pc.WriteCode(Server.SmsCodes[phone]);
        Assert.False(pc.m_pan.isTrue);
        Assert.NotEqual(PhoneCode.m_WriteCode, PhoneCode.m_Code);   // as RegisterAccount compares them
    }

    // ---- register ----

    [Fact]
    public void Register_ShowsSuccessPanel()
    {
        LoginAndCreate lac = Login((int)PanelName.REGISTER);
        string phone = NewPhone();
        GetSmsCode(phone);
        // "secret12" is 8 characters long and passes the length checker that
        // RegisterMistake_ShowsTip tests with 7 and 17.
        TypeNewPassword(lac, "secret12", "secret12", true);
        lac.SetRegisterName("Zhang San");
        lac.SetRegisterID(ValidId);
        // This ID is the value IDCode.CheckID judges, separately from the value set for
        // LoginAndCreate.
        On<IDCode>().CheckID(ValidId);
        lac.RegisterAccount();
        PanelMaange pm = On<PanelMaange>();
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == PanelName.SUCCESS_REGISTER));
        Assert.True(pm.m_Panels[(int)PanelName.SUCCESS_REGISTER].activeSelf);
        Assert.False(pm.m_Panels[(int)PanelName.REGISTER].activeSelf);
        Assert.Equal(Lang(6), Tip());
        Assert.True(LoginAndCreate.m_StartReg);
        // CheckLogin returning 0 proves the account was created with the typed password's hash.
        Assert.Equal(0, Accounts.CheckLogin(phone, Md5("secret12")));
    }

    /// <summary>
    /// The last case is 18 digits, so it fits Accounts.IsIdNumber's format. Only the client's
    /// check-digit test (tip 33) rejects it.
    /// </summary>
    [Theory]
    [InlineData("secret12", "secret13", ValidId, 31)]                    // passwords differ
    [InlineData("abc1234", "abc1234", ValidId, 30)]                      // 7 characters: too short
    [InlineData("abcdefgh123456789", "abcdefgh123456789", ValidId, 30)]  // 17: too long
    [InlineData("secret12", "secret12", "110105194912310021", 33)]       // bad check digit
    public void RegisterMistake_ShowsTip(string pass, string confirm, string id, int tip)
    {
        LoginAndCreate lac = Login((int)PanelName.REGISTER);
        string phone = NewPhone();
        GetSmsCode(phone);
        TypeNewPassword(lac, pass, confirm, true);
        lac.SetRegisterName("Zhang San");
        lac.SetRegisterID(id);
        On<IDCode>().CheckID(id);
        lac.RegisterAccount();
        // No frame has run yet, so the tip comes from the form's own checks, before anything is
        // sent.
        Assert.Equal(Lang(tip), Tip());
        Engine.RunFrames(5);
        Assert.Equal(PanelName.REGISTER, On<PanelMaange>().m_curPanel);
        // The phone still has no account, so nothing reached the server.
        Assert.False(Accounts.Exists(phone));
    }

    // ---- forgotten password ----

    [Theory]
    [InlineData(true, 14)]  // reset, success panel
    [InlineData(false, 15)] // no such account
    public void ResetForgottenPassword(bool exists, int tip)
    {
        LoginAndCreate lac = Login((int)PanelName.FORGET_PASSWORD);
        string phone = NewPhone();
        if (exists) Accounts.Register(phone, Md5("oldpass1"));
        GetSmsCode(phone, forget: true);
        TypeNewPassword(lac, "newpass1", "newpass1", false);
        lac.ForgetPassword();
        Assert.True(Engine.RunUntil(() => Tip() == Lang(tip)));
        Engine.RunFrames(2);
        // Only a successful reset moves the panel on; an unknown account stays on FORGET_PASSWORD.
        Assert.Equal(exists ? PanelName.SUCCESS_CHANGE : PanelName.FORGET_PASSWORD, On<PanelMaange>().m_curPanel);
        if (exists) Assert.Equal(0, Accounts.CheckLogin(phone, Md5("newpass1")));
    }

    // ---- change password ----

    /// <summary>The lobby, then panel 10 opened and its old/new/confirm inputs typed.</summary>
    static LoginAndCreate ChangePasswordPanel(string old, string pass, string confirm)
    {
        // The static password fields keep the previous test's values unless they are cleared here.
        PasswordPan.m_strPass1 = PasswordPan.m_strPass2 = PasswordPan.m_strPassOld = null;
        EnterLobby(password: "oldpass1");
        PanelManage pm = On<PanelManage>();
        pm.GoPanelByInt((int)MainPanelName.CHANGE_PASSWORD);
        // The change-password panel slides in over the home panel; the test waits until the home
        // panel is hidden.
        Assert.True(Engine.RunUntil(() => !pm.m_Panels[(int)MainPanelName.MAIN].activeSelf));   // slid in over the home
        LoginAndCreate lac = On<LoginAndCreate>();
        PasswordPan checker = On<PasswordPan>();
        // Each field is typed twice, as its end-edit does: once for LoginAndCreate and once for
        // the PasswordPan checker.
        lac.SetCPPOldassword(old); checker.WritePassOld(old);
        lac.SetCPPassword(pass); checker.WritePass1(pass);
        checker.WritePass2(confirm);
        return lac;
    }

    [Theory]
    [InlineData("oldpass1", 14)] // changed: the saved password goes
    [InlineData("wrongpw1", 16)] // old password wrong
    public void ChangePasswordWhileLoggedIn(string old, int tip)
    {
        LoginAndCreate lac = ChangePasswordPanel(old, "newpass1", "newpass1");
        lac.ChangePassword();
        // Panel 10 shows its tips under lac.m_Pos, not under the Login scene's container.
        Assert.True(Engine.RunUntil(() => Tip(lac.m_Pos) == Lang(tip)));   // on panel 10
        Assert.Equal(SockeInfo.NULL_INFO, JFSocketInfo.Ins.m_Info);         // read there, none left for the Login scene
        string acc = PeopleData.GetInstance().m_curAcc.m_Account;
        // CheckLogin answers 0 when the new password took effect and 2 when the old password still
        // holds.
        Assert.Equal(tip == 14 ? 0 : 2, Accounts.CheckLogin(acc, Md5("newpass1")));
        // A successful change clears the remembered password of that account to null.
        Assert.Equal(tip == 14, PeopleData.GetInstance().m_AccLists.Find(a => a.m_Account == acc).m_Password == null);

        On<EscBackPre>().OnClick();   // back
        Assert.True(Engine.RunUntil(() => On<PanelManage>().m_curPanel == MainPanelName.MAIN));
    }

    [Theory]
    [InlineData("", "newpass1", "newpass1", 36)]        // a field empty
    [InlineData("oldpass1", "oldpass1", "oldpass1", 35)] // new same as old
    [InlineData("oldpass1", "newpass1", "newpass2", 31)] // confirm differs
    public void ChangePasswordMistake_ShowsTip(string old, string pass, string confirm, int tip)
    {
        LoginAndCreate lac = ChangePasswordPanel(old, pass, confirm);
        lac.ChangePassword();
        // Each of these mistakes is caught before sending, so the tip is there at once; the five
        // frames that follow confirm no reply was left waiting.
        Assert.Equal(Lang(tip), Tip(lac.m_Pos));
        Engine.RunFrames(5);
        Assert.Equal(SockeInfo.NULL_INFO, JFSocketInfo.Ins.m_Info);
    }

    // ---- UChain OAuth and token ----

    [Fact]
    public void UChainOAuth_OpensBrowserThenTheDeepLinkGoesToUChainLogin()
    {
        Login((int)PanelName.INDEX);
        On<ULoginControl>().CheckUloginPass();
        // Without a saved token, the UChain button opens the OAuth page in the browser.
        Assert.StartsWith("https://open.youchainapi.com/connect/oauth2/authorize", Application.LastOpenedURL);
        Assert.False(UToken.GetIsUChain());

        UToken token = On<UToken>();
        // A random token with the openId oid1, in the query form the browser's deep link delivers.
        token.DelUrl("token=tk" + Guid.NewGuid().ToString("N") + "&openid=oid1");   // the browser's deep link
        Assert.True(UToken.GetIsUChain());
        Assert.Equal("oid1", UToken.m_UCD.m_strTokenOpenID);
        SkipLoadingTo("UChainLogin");
        // Panel 1 opens because no account is linked to oid1.
        Assert.True(Engine.RunUntil(() => On<ULogin>().m_Panel[1].activeSelf));   // 37: no account for oid1
    }

    [Fact]
    public void UChainLoginSavesTheToken_TheLoginSceneUsesItNextTime()
    {
        string phone = NewPhone(), openId = "oid" + phone;
        Accounts.Register(phone, Md5("secret12"));
        Accounts.LinkOpenId(openId, phone);
        Start();
        // The token and openId are set before the loading bar ends, so the silent UChain login
        // uses them.
        UToken.m_UCD.AddToken("tok" + phone);
        UToken.m_UCD.AddOpenID(openId);
        SkipLoadingTo("Main");   // UChainLogin's silent login
        Assert.True(Engine.RunUntil(() => File.Exists(Dir + "/UChain.yy")));
        // UChain.yy stores the token and the openId joined by "@".
        Assert.Equal("tok" + phone + "@" + openId, File.ReadAllText(Dir + "/UChain.yy"));
        Assert.Equal(openId, PeopleData.GetInstance().uChainData.m_strTokenOpenID);

        // back to the Login scene: its UChain button logs in with the saved token
        On<PanelManage>().BackGoLogin();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes[Engine.LoadedScenes.Count - 1] == "Login"));
        Engine.Frame();
        On<ULoginControl>().CheckUloginPass();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes[Engine.LoadedScenes.Count - 1] == "Main"));
        // The saved token is used directly, so no browser page is opened.
        Assert.Null(Application.LastOpenedURL);
        // The server records the token it was last given for the openId.
        Assert.Equal("tok" + phone, Accounts.TokenOf(openId));
    }

    // ---- UChain login ----

    /// <summary>
    /// ULogin reads a register reply as soon as isRecevice is up, which JFSocket raises before it decodes;
    /// so no frame runs until the receive thread has stored the reply.
    /// </summary>
    static void WaitForReply(JFSocket socket) =>
        Assert.True(SpinWait.SpinUntil(() => socket.m_thread == null || !socket.m_thread.IsAlive, 5000));

    /// <summary>The UChainLogin scene for a token whose openId has no account: its phone panel.</summary>
    static ULogin UChainPhonePanel(string phone)
    {
        // No account is linked to "oid" + phone, so UChainLogin shows its phone panel.
        Start();
        UToken.m_UCD.AddToken("tok" + phone);
        UToken.m_UCD.AddOpenID("oid" + phone);
        SkipLoadingTo("UChainLogin");
        ULogin login = On<ULogin>();
        Assert.True(Engine.RunUntil(() => login.m_Panel[1].activeSelf));   // 37: no account for this openId
        login.SetPhoneNumber(phone);
        Assert.Equal(1, login.m_SendCode.m_UnClick);
        login.SendCode();
        // Sending the code starts the button's countdown straight away.
        Assert.Equal(2, login.m_SendCode.m_UnClick);
        Assert.True(Engine.RunUntil(() => Server.SmsCodes.ContainsKey(phone)));
        return login;
    }

    [Fact]
    public void UChainSilentLoginThenBindPhone_OpensMain()
    {
        string phone = NewPhone();
        ULogin login = UChainPhonePanel(phone);
        login.SetCode(Server.SmsCodes[phone]);
        // Register_1 sends the phone and code; WaitForReply then holds frames back until the reply
        // is stored, so a raised isRecevice is never read before its reply.
        login.Register_1();
        WaitForReply(login.m_JFSocket);
        // Panel 2 asks for a password because the phone has no account yet.
        Assert.True(Engine.RunUntil(() => login.m_Panel[2].activeSelf));   // 29: new phone, set a password
        login.SetPasswordOld("secret12");
        login.SetPasswordNew("secret12");
        login.Register_2();
        WaitForReply(login.m_JFSocket);
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Main")));
        // Binding the phone links the openId to the new account named by the phone.
        Assert.Equal(phone, Accounts.AccountOfOpenId("oid" + phone));
    }

    [Fact]
    public void WrongSmsCode_ShowsTip()
    {
        string phone = NewPhone();
        ULogin login = UChainPhonePanel(phone);
        login.SetCode(Server.SmsCodes[phone] == "000000" ? "111111" : "000000");
        login.Register_1();
        // A wrong code is caught by the client with no frame run, and the tip appears under m_Par.
        Assert.Equal(Lang(29), Tip(login.m_Par));
        Assert.False(Accounts.Exists(phone));
    }

    // ---- account-safety prompt ----

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AccountSafetyPrompt_NoClosesIt_YesOpensWallet(bool yes)
    {
        EnterLobby();
        AccountSafePanel safe = On<AccountSafePanel>();
        EscBackMain esc = safe.Btn.GetComponent<EscBackMain>();
        // Escape on the prompt's button stays disabled while the prompt is up, and is enabled
        // again by either answer.
        Assert.False(esc.enabled);
        if (yes) safe.Yes(); else safe.No();
        Assert.False(safe.gameObject.activeSelf);
        Assert.True(esc.enabled);
        PanelManage pm = On<PanelManage>();
        // A few frames pass before the panel state is checked, so the panel change has time to
        // start.
        Engine.RunFrames(3);
        // "Yes" leads to the wallet panel BIT_IN; "No" returns to MAIN.
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == (yes ? MainPanelName.BIT_IN : MainPanelName.MAIN)));
        Assert.Equal(yes, pm.m_Panels[(int)MainPanelName.BIT_IN].activeSelf);
    }

    // ---- auto-login ----

    [Theory]
    [InlineData("secret12", "Main")]
    [InlineData("stale999", "Login")]   // the saved password no longer matches
    public void AutoLoginWithRememberedAccount(string saved, string scene)
    {
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        // The group holds the hash of saved together with the plain text, so a stale password is
        // still sent as remembered.
        Start("{1&1&11&" + acc + "&32&" + Md5(saved) + "&" + saved + "}");
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains(scene), 20));   // the loading bar runs out
        // The auto-login goes straight from FileLoad to its result: Main when the password
        // matches, Login when it is stale.
        Assert.Equal(new[] { "AssetLoad", "FileLoad", scene }, Engine.LoadedScenes.ToArray());
    }

    [Fact]
    public void AutoLoginVersionMismatch_ShowsTheDownloadTip()
    {
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        Start("{1&1&11&" + acc + "&32&" + Md5("secret12") + "&}");
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("AssetLoad"), 20));
        // The version is changed only after AssetLoad is reached, so the login check is what meets
        // the new value.
        Server.Version = "2.1";   // the account server answers 6 (version error) to the client's 2.0
        try
        {
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<StartRead>()?.m_DownloadTips.activeSelf == true, 20));
        }
        finally
        {
            // The server is shared by all tests, so its version is put back even when the wait
            // fails.
            Server.Version = "2.0";
        }
    }
}
