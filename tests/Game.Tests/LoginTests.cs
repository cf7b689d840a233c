// Account jobs (A1-A10, A12, S8, S11): the Login, UChainLogin and FileLoad scripts against the stand-in account server.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class LoginTests
{
    const string ValidId = "11010519491231002X";
    GameObject m_Canvas, m_Msg;

    static string Md5(string s) => LoginAndCreate.Md5Sum(s);
    static GameServer.Accounts Accounts => TestHost.Server.Accounts;
    static string Lang(int i) => ParXmlLanguage.LangList[i];

    /// <summary>A fresh game: language table loaded through ParXmlLanguage, the account statics cleared, a canvas and a message prefab.</summary>
    void NewScene()
    {
        string dir = TestHost.NewGame();
        Assert.NotNull(TestHost.Server);
        Directory.CreateDirectory(Path.Combine(dir, "ConfigData"));
        File.Copy(Path.Combine(TestHost.DataDir, "xml_config", "language.xml"), Path.Combine(dir, "ConfigData", "language.xml"));
        StartLanguage.GlobalLang = Language.English;
        new GameObject("Language", typeof(AssetLoad), typeof(ParXmlLanguage));

        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
        JFSocketInfo.Ins.m_regTrue = false;
        PeopleData.GetInstance().m_AccLists.Clear();
        PeopleData.GetInstance().m_curAcc = new AccountState();
        PhoneCode.m_Code = PhoneCode.m_WriteCode = PhoneCode.m_WritePhone = null;
        PasswordPan.m_strPass1 = PasswordPan.m_strPass2 = PasswordPan.m_strPassOld = null;
        PasswordPan.m_bOldAndNew = false;
        PasswordBitPan.m_PasswordBit = false;
        IDCode.m_curIDQue = false;
        countdown.Gow = false;

        m_Canvas = new GameObject("Canvas");
        m_Msg = new GameObject("Msg", typeof(Text));
        m_Msg.SetActive(false);
    }

    /// <summary>The text of the newest message on the canvas.</summary>
    string Shown()
    {
        Transform last = m_Canvas.transform.GetChild(m_Canvas.transform.childCount - 1);
        Text t = last.GetComponent<Text>();
        return t != null ? t.text : null;
    }

    bool ShownIs(int index) => m_Canvas.transform.childCount > 0 && Shown() == Lang(index);

    /// <summary>The Login scene: SetLogin (result texts), PanelMaange (tag PanelManage) and LoginAndCreate, started.</summary>
    LoginAndCreate LoginScene(out PanelMaange pm)
    {
        NewScene();
        TestHost.Make<SetLogin>(b => { b.m_Prefabs = m_Msg; b.transform.SetParent(m_Canvas.transform); });
        pm = TestHost.Make<PanelMaange>(p =>
        {
            p.m_Panels = new GameObject[6];
            for (int i = 0; i < 6; i++) { p.m_Panels[i] = new GameObject("Panel" + i); p.m_Panels[i].SetActive(i == 0); }
        }, tag: "PanelManage");
        LoginAndCreate lac = TestHost.Make<LoginAndCreate>(l => { l.m_Msg = m_Msg; l.m_Pos = m_Canvas.transform; });
        Engine.Frame();
        return lac;
    }

    /// <summary>Phone input + "get code": the code the SMS stand-in received is typed back. Returns the PhoneCode.</summary>
    PhoneCode GetSmsCode(LoginAndCreate lac, string phone, bool forget = false)
    {
        SendCode button = TestHost.Make<SendCode>();
        Panduan mark = TestHost.Make<Panduan>();
        PhoneCode pc = TestHost.Make<PhoneCode>(p =>
        {
            p.gameObject.AddComponent<InputField>();
            p.m_LAC = lac; p.m_SC_Code = button; p.m_pan = mark; p.m_RegiBt = true;
        });
        Engine.Frame();
        pc.GetComponent<InputField>().text = phone;
        pc.SetMobile(phone);
        Assert.Equal(1, button.m_UnClick);
        pc.SendCode();
        Assert.True(Engine.RunUntil(() => TestHost.Server.SmsCodes.ContainsKey(phone)));
        if (forget) pc.WriteCPCode(TestHost.Server.SmsCodes[phone]);
        else pc.WriteCode(TestHost.Server.SmsCodes[phone]);
        return pc;
    }

    /// <summary>The new-password inputs: each calls LoginAndCreate and the checkers as its onEndEdit would.</summary>
    static void TypeNewPassword(LoginAndCreate lac, string pass, string confirm, bool register)
    {
        var checker = TestHost.Make<PasswordPan>();
        if (register) lac.SetRegisterPassword(pass); else lac.SetCPPassword(pass);
        TestHost.Make<PasswordBitPan>().CheckPassword(pass);
        checker.WritePass1(pass);
        checker.WritePass2(confirm);
    }

    // ---- A1 ----

    [Fact]
    public void A1_LoginWithAccountAndPassword_OpensMain()
    {
        LoginAndCreate lac = LoginScene(out _);
        string acc = NewPhone();
        Assert.Equal(0, Accounts.Register(acc, Md5("secret12")));
        lac.SetLoginAmount(acc);
        lac.SetLoginPassword("secret12");
        lac.LoginAccount();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Main")));
        Assert.Equal(acc, PeopleData.GetInstance().m_curAcc.m_Account);
    }

    [Theory]
    [InlineData("", 38)]        // checked by the form
    [InlineData("wrong123", 2)] // answered by the server
    public void A1_LoginMistake_ShowsTip(string password, int tip)
    {
        LoginAndCreate lac = LoginScene(out _);
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        lac.SetLoginAmount(acc);
        lac.SetLoginPassword(password);
        lac.LoginAccount();
        Assert.True(Engine.RunUntil(() => ShownIs(tip)));
        Assert.DoesNotContain("Main", Engine.LoadedScenes);
    }

    // ---- A2 / A3 ----

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void A2_RememberAccount_WrittenToCountFile(bool password)
    {
        LoginAndCreate lac = LoginScene(out _);
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        lac.SetLoginAmount(acc);
        lac.SetLoginPassword("secret12");
        lac.SetWriteLogin(true);
        lac.SetWritePassword(password);
        lac.LoginAccount();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Main")));
        TestHost.Make<EndWrite>();   // the Main scene saves the account
        Engine.Frame();
        string saved = File.ReadAllText(Application.persistentDataPath + "/count.yy");
        string expected = password
            ? "{1&1&11&" + acc + "&32&" + Md5("secret12") + "&secret12}"
            : "{1&0&11&" + acc + "&0&&}";
        Assert.Equal(expected, saved);
    }

    [Fact]
    public void A3_ForgetSavedPassword_ClearsOnlyThatAccount()
    {
        NewScene();
        string a = NewPhone(), b = NewPhone();
        File.WriteAllText(Application.persistentDataPath + "/count.yy",
            "{1&1&11&" + a + "&32&" + Md5("pa55word") + "&pa55word}{1&0&11&" + b + "&0&&}");
        TestHost.Make<StartRead>();
        Engine.Frame();
        Assert.Equal(2, PeopleData.GetInstance().m_AccLists.Count);
        LoginAndCreate lac = TestHost.Make<LoginAndCreate>(l => { l.m_Msg = m_Msg; l.m_Pos = m_Canvas.transform; });
        lac.ClearLoginPassword(a);
        AccountState saved = PeopleData.GetInstance().m_AccLists[0];
        Assert.Equal(a, saved.m_Account);
        Assert.Equal("", saved.m_Password);
        Assert.Equal("", saved.m_NoMD5_Password);
        Assert.Equal(b, PeopleData.GetInstance().m_AccLists[1].m_Account);
    }

    // ---- A5 ----

    [Fact]
    public void A5_SmsCode_SentToGatewayAndComparedWhenTyped()
    {
        LoginAndCreate lac = LoginScene(out _);
        string phone = NewPhone();
        PhoneCode pc = GetSmsCode(lac, phone);
        Assert.Equal(PhoneCode.m_Code, TestHost.Server.SmsCodes[phone]);
        Panduan mark = pc.m_pan;
        Engine.Frame();
        Assert.True(mark.isTrue);
        Assert.True(mark.m_Right.activeSelf);
        Assert.False(mark.m_Wrong.activeSelf);
        // the resend button counts down
        Assert.Equal(2, pc.m_SC_Code.m_UnClick);
        Assert.False(pc.m_SC_Code.m_curBt.enabled);
        Assert.Equal("59", pc.m_SC_Code.m_nText.text);

        pc.WriteCode(PhoneCode.m_Code == "000000" ? "111111" : "000000");
        Engine.Frame();
        Assert.False(mark.isTrue);
        Assert.True(mark.m_Wrong.activeSelf);
    }

    // ---- A4 ----

    [Fact]
    public void A4_Register_ShowsSuccessPanel()
    {
        LoginAndCreate lac = LoginScene(out PanelMaange pm);
        string phone = NewPhone();
        GetSmsCode(lac, phone);
        TypeNewPassword(lac, "secret12", "secret12", true);
        lac.SetRegisterName("Zhang San");
        lac.SetRegisterID(ValidId);
        TestHost.Make<IDCode>().CheckID(ValidId);
        lac.RegisterAccount();
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == PanelName.SUCCESS_REGISTER));
        Assert.True(pm.m_Panels[(int)PanelName.SUCCESS_REGISTER].activeSelf);
        Assert.False(pm.m_Panels[(int)PanelName.INDEX].activeSelf);
        Assert.Equal(Lang(6), Shown());
        Assert.True(LoginAndCreate.m_StartReg);
        Assert.Equal(0, Accounts.CheckLogin(phone, Md5("secret12")));
    }

    [Theory]
    [InlineData("secret12", "secret13", ValidId, 31)]              // passwords differ
    [InlineData("123", "123", ValidId, 30)]                        // too short
    [InlineData("secret12", "secret12", "110105194912310021", 33)] // bad check digit
    public void A4_RegisterMistake_ShowsTip(string pass, string confirm, string id, int tip)
    {
        LoginAndCreate lac = LoginScene(out PanelMaange pm);
        string phone = NewPhone();
        GetSmsCode(lac, phone);
        TypeNewPassword(lac, pass, confirm, true);
        lac.SetRegisterName("Zhang San");
        lac.SetRegisterID(id);
        TestHost.Make<IDCode>().CheckID(id);
        lac.RegisterAccount();
        Assert.Equal(Lang(tip), Shown());
        Engine.RunFrames(5);
        Assert.Equal(PanelName.INDEX, pm.m_curPanel);
        Assert.False(Accounts.Exists(phone));
    }

    // ---- A6 ----

    [Theory]
    [InlineData(true, 14)]  // reset, success panel
    [InlineData(false, 15)] // no such account
    public void A6_ResetForgottenPassword(bool exists, int tip)
    {
        LoginAndCreate lac = LoginScene(out PanelMaange pm);
        string phone = NewPhone();
        if (exists) Accounts.Register(phone, Md5("oldpass1"));
        GetSmsCode(lac, phone, forget: true);
        TypeNewPassword(lac, "newpass1", "newpass1", false);
        lac.ForgetPassword();
        Assert.True(Engine.RunUntil(() => ShownIs(tip)));
        Engine.RunFrames(2);
        Assert.Equal(exists ? PanelName.SUCCESS_CHANGE : PanelName.INDEX, pm.m_curPanel);
        if (exists) Assert.Equal(0, Accounts.CheckLogin(phone, Md5("newpass1")));
    }

    // ---- A7 ----

    /// <summary>The change-password panel in Main, logged in as acc.</summary>
    LoginAndCreate ChangePasswordPanel(string acc, string old, string pass, string confirm)
    {
        NewScene();
        PeopleData.GetInstance().m_curAcc.m_Account = acc;
        PeopleData.GetInstance().m_curAcc.m_Len_Account = (ushort)acc.Length;
        LoginAndCreate lac = TestHost.Make<LoginAndCreate>(l => { l.m_Msg = m_Msg; l.m_Pos = m_Canvas.transform; });
        Engine.Frame();
        var checker = TestHost.Make<PasswordPan>();
        lac.SetCPPOldassword(old); checker.WritePassOld(old);
        lac.SetCPPassword(pass); checker.WritePass1(pass);
        checker.WritePass2(confirm);
        return lac;
    }

    [Fact]
    public void A7_ChangePasswordWhileLoggedIn()
    {
        string acc = NewPhone();
        Accounts.Register(acc, Md5("oldpass1"));
        LoginAndCreate lac = ChangePasswordPanel(acc, "oldpass1", "newpass1", "newpass1");
        lac.ChangePassword();
        Assert.True(Engine.RunUntil(() => JFSocketInfo.Ins.m_Info == SockeInfo.FORGET_PASSWORD));
        Assert.Equal(0, JFSocketInfo.Ins.m_CPaInfo.m_btHandleResult);
        Assert.Equal(0, Accounts.CheckLogin(acc, Md5("newpass1")));
        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
    }

    [Theory]
    [InlineData("", "newpass1", "newpass1", 36)]        // a field empty
    [InlineData("oldpass1", "oldpass1", "oldpass1", 35)] // new same as old
    [InlineData("oldpass1", "newpass1", "newpass2", 31)] // confirm differs
    public void A7_ChangePasswordMistake_ShowsTip(string old, string pass, string confirm, int tip)
    {
        LoginAndCreate lac = ChangePasswordPanel(NewPhone(), old, pass, confirm);
        lac.ChangePassword();
        Assert.Equal(Lang(tip), Shown());
        Engine.RunFrames(5);
        Assert.Equal(SockeInfo.NULL_INFO, JFSocketInfo.Ins.m_Info);
    }

    // ---- A8 ----

    [Fact]
    public void A8_UChainOAuth_OpensBrowserThenTokenGoesToFileLoad()
    {
        LoginScene(out _);
        UToken token = TestHost.Make<UToken>(u => u.m_UChain = new UnityEvent());
        token.m_UChain.AddListener(token.GoUchain);
        ULoginControl control = TestHost.Make<ULoginControl>();
        Engine.Frame();
        control.CheckUloginPass();
        Assert.StartsWith("https://open.youchainapi.com/connect/oauth2/authorize", Application.LastOpenedURL);
        Assert.False(UToken.GetIsUChain());

        token.DelUrl("token=tk" + Guid.NewGuid().ToString("N") + "&openid=oid1");   // the browser's deep link
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("FileLoad")));
        Assert.True(UToken.GetIsUChain());
        Assert.Equal("oid1", UToken.m_UCD.m_strTokenOpenID);
    }

    // ---- A10 (+ A8 with a saved token) ----

    [Fact]
    public void A10_SaveUChainToken_NextLoginUsesIt()
    {
        NewScene();
        string phone = NewPhone(), openId = "oid" + phone;
        Accounts.Register(phone, Md5("secret12"));
        Accounts.LinkOpenId(openId, phone);
        TestHost.Make<UToken>();
        UToken.m_UCD.AddToken("tok" + phone);
        UToken.m_UCD.AddOpenID(openId);
        TestHost.Make<UChainLoginSuc>();
        Engine.Frame();
        Assert.Equal("tok" + phone + "@" + openId, File.ReadAllText(Application.persistentDataPath + "/UChain.yy"));
        Assert.Equal(openId, PeopleData.GetInstance().uChainData.m_strTokenOpenID);

        // Next time, the Login scene's UChain button logs in with the saved token.
        TestHost.Make<SetLogin>(b => { b.m_Prefabs = m_Msg; b.transform.SetParent(m_Canvas.transform); });
        ULoginControl control = TestHost.Make<ULoginControl>();
        Engine.Frame();
        control.CheckUloginPass();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Main")));
        Assert.Null(Application.LastOpenedURL);
        Assert.Equal("tok" + phone, Accounts.TokenOf(openId));
    }

    // ---- A9 ----

    /// <summary>
    /// ULogin reads a register reply as soon as isRecevice is up, which JFSocket raises before it decodes;
    /// so no frame runs until the receive thread has stored the reply.
    /// </summary>
    static void WaitForReply(JFSocket socket) =>
        Assert.True(SpinWait.SpinUntil(() => socket.m_thread == null || !socket.m_thread.IsAlive, 5000));

    ULogin UChainScene(string token, string openId, out USendCode button)
    {
        NewScene();
        TestHost.Make<UToken>();
        UToken.m_UCD.AddToken(token);
        UToken.m_UCD.AddOpenID(openId);
        USendCode b = button = TestHost.Make<USendCode>();
        return TestHost.Make<ULogin>(u =>
        {
            u.gameObject.AddComponent<CodeCtrl>();
            u.m_Panel = new[] { new GameObject("Wait"), new GameObject("Phone"), new GameObject("Password") };
            u.m_Prefab = m_Msg; u.m_Par = m_Canvas.transform; u.m_SendCode = b;
        });
    }

    [Fact]
    public void A9_UChainSilentLoginThenBindPhone_OpensMain()
    {
        string phone = NewPhone(), openId = "oid" + phone;
        ULogin login = UChainScene("tok" + phone, openId, out USendCode button);
        Assert.True(Engine.RunUntil(() => login.m_Panel[1].activeSelf));   // 37: no account for this openId
        login.SetPhoneNumber(phone);
        Assert.Equal(1, button.m_UnClick);
        login.SendCode();
        Assert.Equal(2, button.m_UnClick);
        Assert.True(Engine.RunUntil(() => TestHost.Server.SmsCodes.ContainsKey(phone)));
        login.SetCode(TestHost.Server.SmsCodes[phone]);
        login.Register_1();
        WaitForReply(login.m_JFSocket);
        Assert.True(Engine.RunUntil(() => login.m_Panel[2].activeSelf));   // 29: new phone, set a password
        login.SetPasswordOld("secret12");
        login.SetPasswordNew("secret12");
        login.Register_2();
        WaitForReply(login.m_JFSocket);
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Main")));
        Assert.Equal(phone, Accounts.AccountOfOpenId(openId));
    }

    [Fact]
    public void A9_WrongSmsCode_ShowsTip()
    {
        string phone = NewPhone();
        ULogin login = UChainScene("tok" + phone, "oid" + phone, out _);
        Assert.True(Engine.RunUntil(() => login.m_Panel[1].activeSelf));
        login.SetPhoneNumber(phone);
        login.SendCode();
        Assert.True(Engine.RunUntil(() => TestHost.Server.SmsCodes.ContainsKey(phone)));
        login.SetCode(TestHost.Server.SmsCodes[phone] == "000000" ? "111111" : "000000");
        login.Register_1();
        Assert.Equal(Lang(29), Shown());
        Assert.False(Accounts.Exists(phone));
    }

    // ---- A12 ----

    [Fact]
    public void A12_AccountSafetyPrompt_YesOpensWallet()
    {
        NewScene();
        TestHost.Make<DontDestroyOnLoad>(tag: "Socket");
        PanelManage pm = TestHost.Make<PanelManage>(p =>
        {
            p.m_Panels = new GameObject[20];
            for (int i = 0; i < 20; i++) { p.m_Panels[i] = new GameObject("Main" + i); p.m_Panels[i].SetActive(i == 0); }
        }, tag: "PanelManage");
        TestHost.Make<SocketManage>(tag: "SocketManage");
        EscBackMain esc = TestHost.Make<EscBackMain>();
        AccountSafePanel safe = TestHost.Make<AccountSafePanel>(s => s.Btn = esc.gameObject);
        Engine.Frame();
        Assert.False(esc.enabled);

        safe.No();
        Engine.RunFrames(3);
        Assert.False(safe.gameObject.activeSelf);
        Assert.True(esc.enabled);
        Assert.Equal(MainPanelName.MAIN, pm.m_curPanel);

        safe.gameObject.SetActive(true);
        safe.Yes();
        Assert.False(safe.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.BIT_IN));
        Assert.True(pm.m_Panels[9].activeSelf);
    }

    // ---- S8 ----

    [Theory]
    [InlineData("secret12", "Main")]
    [InlineData("stale999", "Login")]   // the saved password no longer matches
    public void S8_AutoLoginWithRememberedAccount(string saved, string scene)
    {
        NewScene();
        string acc = NewPhone();
        Accounts.Register(acc, Md5("secret12"));
        File.WriteAllText(Application.persistentDataPath + "/guide.yy", "");
        File.WriteAllText(Application.persistentDataPath + "/count.yy",
            "{1&1&11&" + acc + "&32&" + Md5(saved) + "&" + saved + "}");
        TestHost.Make<UToken>();
        TestHost.Make<StartRead>();
        TestHost.Make<countdown>(c =>
        {
            c.MaxTime = 1.5f;
            c.m_Trans = new[] { new GameObject("From").GetComponent<RectTransform>(), new GameObject("To").GetComponent<RectTransform>() };
        });
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Count > 0));
        Assert.Equal(new[] { scene }, Engine.LoadedScenes.ToArray());
    }

    // ---- S11 ----

    [Theory]
    [InlineData("2.0", true)]
    [InlineData("9.9", false)]   // the server wants another version: the download tip
    public void S11_SocketVersionProbe(string serverVersion, bool current)
    {
        NewScene();
        string before = TestHost.Server.Version;
        TestHost.Server.Version = serverVersion;
        try
        {
            GameObject startRead = new GameObject("Start_Read"), tip = new GameObject("DownLoadTip");
            startRead.SetActive(false); tip.SetActive(false);
            JudgeVersion judge = TestHost.Make<JudgeVersion>(j => j.gameObject.AddComponent<GameBack>().m_Prefabs = m_Msg);
            TestHost.Make<IsStartRead>(i => { i.Start_Read = startRead; i.DownLoadTip = tip; i.m_Version = judge; });
            Assert.True(Engine.RunUntil(() => startRead.activeSelf || tip.activeSelf));
            Engine.Frame();
            Assert.Equal(current, startRead.activeSelf);
            Assert.Equal(!current, tip.activeSelf);
            Assert.Equal(!current, judge.enabled);
        }
        finally { TestHost.Server.Version = before; }
    }
}
