// The scenes the game loads, as the entry objects each one holds (the repository has no scene files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // One line per object: "[-][Parent/]name[*N][#tag] | components | settings". -name stays inactive (the code turns
    // it on); Parent/name is a child of the table's object Parent (on screen only while it is); name*N makes N objects
    // name0..name(N-1), with # in their settings standing for the index. Settings, as the Inspector would hold them:
    //   field=value   a number, bool, string or enum; @Name is the TextAsset Name of the xml_config bundle
    //   field:N       an array of N blank objects (GameObjects are inactive panels)
    //   field:A+B     a new object holding components A and B; field:-A+B keeps it inactive (the code turns it on)
    //   field>A,B*    the table's objects named A, B0, B1.. (the object, or its component of the field's type; an array
    //                 takes them in order); a name with no line of its own gets a blank inactive object
    // Other engine references get blank objects (Engine.FillBlankReferences); references to game scripts get the
    // scene's object holding that script. An object whose tag is already held by an object kept through scene
    // loads (DontDestroyOnLoad) is not made again. The first scene has no name in the code; here it is "Start".
    public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
    {
        ["Start"] = new[] {
            "VersionCode | VersionCode | Head:2 m_XmlLoad:-XmlDownload",
            "UToken | UToken",
        },
        ["AssetLoad"] = new[] {
            "Language | StartLanguage DownloadAsset | m_DownloadSuccess:-LoadSuccess",
        },
        ["FileLoad"] = new[] {
            "Socket#Socket | DontDestroyOnLoad",
            "AssetLoad | AssetLoad ParXmlLanguage",
            "Tables | StateValueParse",
            "StartRead | StartRead",
            "Loading | Loading ProgressBar countdown | MaxTime=3 m_Trans:2",
        },
        ["Lead"] = new[] {
            "Guide | Text DirectChange Lead",
        },
        ["Login"] = new[] {
            "Panels#PanelManage | PanelMaange | m_Panels:6",
            "Login | LoginAndCreate SetLogin CloseBattle | m_Msg:Text m_Prefabs:Text",
            "Phone | InputField PhoneCode SendCode Panduan | m_RegiBt=true",
            "Password | PasswordPan PasswordBitPan IDCode",
        },
        ["UChainLogin"] = new[] {
            "ULogin | ULogin CodeCtrl | m_Panel:3 m_Prefab:Text",
        },
        ["Main"] = new[] {
            "Main Camera#MainCamera | KnapsackManager PluginManager",
            "Panels#PanelManage | PanelManage | m_Panels>Home,PanRun,SetPassword,OpenWalletWait,Auction,AccountSafe,Mail,Recharge,Garages,Wallet,ChangePassword,TradePassword,AboutUs,GiftCode,Reload,Rule,Missions,TankAssets,RealName,Lottery",
            "Login | StartSceneLoad StartBattleEvent | m_Prefabs:Text",
            "SocketManage#SocketManage | SocketManage | m_TextPrefab:Text",
            "Canvas | BattleHandle BattleState BatReLogin LoginError EndWrite UChainLoginSuc UIHandle WalletValue | Transaction=@Transaction",
            "Top#Top | SliderControl",
            "OtherPanel#OtherPanel | OtherPanelManage | m_ChildWin>OtherWin0,NoTradePassword,CdkWin,RenameWin,RealNameWin",
            "WalletTips#WalletTips",
            // home (panel 0): navigation, settings, language, ranks; panel 1 spin wheel, 12 about us
            "-Panels/Home",

            // account: panel 10 change password, panel 5 and the home's account-safety prompt

            // bag (on the home panel), panel 4 auction house, panel 17 tank assets

            // panel 8 garages, panel 16 missions

            // mail and its badge, tickers and invites, CDK, panel 6 mail, 13 gift code, 19 lottery; CDK and rename windows
            "Home/MailButton | GetEmail",
            "MailButton/MailBadge | Image EmailMessage",
            "Home/SysMsgBoard | GetInsSystemMsg | m_PreFabs>MailBoardRow",
            "Home/FriendNum | Text GetFriendNum | m_BtText>FriendNum",
            "Home/Invite | GetInviteCode | m_txt>InviteCode m_tx1>InviteCount m_tx2>InviteBonus",
            "Invite/InviteCode | Text", "Invite/InviteCount | Text", "Invite/InviteBonus | Text",
            "Home/CdkButton | CDKIsACT CDK_WindowManager | MainIsActIma>CdkActivated",
            "CdkButton/CdkLabel", "-CdkButton/CdkActLabel", "-Home/CdkActivated",
            "Home/RenameButton | OpenWindow",
            "Home/LotteryEntry | TimeCtrl | m_ActiveObj>LotteryBadge",
            "MailTicker | productslider | Textslidermessage>MailTickerLine Textslidermessage_parents>MailTicker",
            // row and tip templates: active objects under an inactive holder, so their clones come out active
            "-MailPrefabs",
            "MailPrefabs/MailRow | Image EmailBySocket | m_im>MailRow m_Title>MailRowTitle m_Time>MailRowTime m_UpIm>MailRowUp m_spr:2",
            "MailRow/MailRowTitle | Text", "MailRow/MailRowTime | Text", "MailRow/MailRowUp | Image",
            "MailPrefabs/MailTip", "MailTip/MailTipText | Text",
            "MailPrefabs/MailTipLine | Text",
            "MailPrefabs/MailTickerLine | Text",
            "MailPrefabs/MailBoardRow | DesByTime", "MailBoardRow/MailBoardBg", "MailBoardRow/MailBoardLine | Animator Text",
            "-Panels/Mail | BitInPanelManage EscBackMain",
            "Mail/MailList#Email | OpenEmail | EDel>MailDetail EAcc>MailAttach tip2>MailNone m_MsgPrefabs>MailTip",
            "-Mail/MailNone",
            "-Mail/MailDetail | GetEmialDetail | m_Detail>MailDetailText", "MailDetail/MailDetailText | Text",
            "-Mail/MailAttach | GetEmialDetail | m_Detail>MailAttachText m_Accessory>MailAttachList", "MailAttach/MailAttachText | Text", "MailAttach/MailAttachList | Text",
            "-Panels/GiftCode | OepnOnEnable SetOpenAndClose BitInPanelManage EscBackMain | m_Obj>GiftInput m_obj>GiftPopup",
            "GiftCode/GiftInput | SetGifeCode | m_CodeObj>GiftPopup",
            "-GiftCode/GiftPopup", "GiftPopup/GiftPopupText | Text",
            "-Panels/Lottery | StartDrawReward BitInPanelManage EscBackMain | m_TxtOBj>LotteryProgress* m_sliderObj>LotteryBar* m_EndObj>LotteryPrize*",
            "Lottery/LotteryProgress*3 | Text", "Lottery/LotteryBar*3 | Slider",
            "Lottery/LotteryPages | PanelMove | m_AllPanel>LotteryRow m_LeftObj>LotteryLeft m_RightObj>LotteryRight m_LightObj>LotteryLight",
            "LotteryPages/LotteryRow", "LotteryRow/LotteryBox*3 | DrawAnim | m_curID=#",
            "Lottery/LotteryChest*3 | AloneDrawAnim | m_curID=#",
            "-Lottery/LotteryPrize*3 | SetRewardIndex | m_curIndex=# m_Sprs:7 m_Txt>LotteryPrizeText#",
            "LotteryPrize0/LotteryPrizeText0 | Text", "LotteryPrize1/LotteryPrizeText1 | Text", "LotteryPrize2/LotteryPrizeText2 | Text",
            "Lottery/LotteryAudio | AudioSource DR_AudioCtrl | m_AS>LotteryAudio m_AC>LotteryClip0,LotteryClip1,LotteryClip2",
            "-OtherPanel/CdkWin | CDK_Msg CDK_WindowManager CDK_ReciveMsg | obj_>MailTipLine m_Text>CdkFailText CDKErrorTip>CdkFailText Win>CdkInput,CdkSuccess,CdkFailure",
            "CdkWin/CdkInput", "-CdkWin/CdkSuccess", "-CdkWin/CdkFailure", "CdkFailure/CdkFailText | Text",
            "-OtherPanel/RenameWin | ID_Change IDChangeBTN | Tip>MailTipLine CHANG_Fee>RenameFee PAY_Fee>RenamePayFee FeeTip>RenameFeeTip",
            "RenameWin/RenameInput | ID_ChangeMsg | Tip>MailTipLine NewID_UPDATE>RenameNewName", "RenameInput/RenameNewName | Text", "RenameInput/RenameFee | Text",
            "-RenameWin/RenamePay", "RenamePay/RenamePayFee | Text",
            "-RenameWin/RenameRecharge", "RenameRecharge/RenameFeeTip | Text",

            // panel 9 wallet and the home's QR code, 7 recharge, 11 trade password, 18 real name; their windows

        },
        ["ReLoad"] = new[] {
            "ReLoad | MainSceneReload CloseBattle | m_LoadPanel:-GameManage",
        },
    };

    static readonly Assembly GameAsm = typeof(VersionCode).Assembly, EngineAsm = typeof(GameObject).Assembly, UiAsm = typeof(Text).Assembly;
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The objects the scene's scripts hold (GameObject fields and arrays: panels, tips, windows), by "Script.field", with the state they had once the scene was on.</summary>
    public static readonly List<Watched> Watch = new List<Watched>();
    public sealed class Watched { public string Label; public GameObject Go; public bool On; }

    /// <summary>Makes the scene's entry objects: all of them first (inactive), then turns them on in table order.</summary>
    public static void Build(string scene)
    {
        if (!Table.TryGetValue(scene, out var lines)) { Debug.LogWarning("Player: scene " + scene + " has no entry objects"); return; }
        var made = new List<(GameObject go, bool on)>();
        var named = new Dictionary<string, GameObject>();
        var refs = new List<(GameObject go, string set)>();
        foreach (var line in lines)
        {
            var part = line.Split('|').Select(s => s.Trim()).ToArray();
            var nameTag = part[0].Split('#');
            if (nameTag.Length > 1 && GameObject.FindGameObjectWithTag(nameTag[1]) != null) continue;
            string name = nameTag[0].TrimStart('-');
            int slash = name.LastIndexOf('/'), star = name.IndexOf('*');
            GameObject parent = slash < 0 ? null : named[name.Substring(0, slash)];
            name = name.Substring(slash + 1);
            int count = star < 0 ? 1 : int.Parse(name.Substring(name.IndexOf('*') + 1));
            for (int k = 0; k < count; k++)
            {
                string n = star < 0 ? name : name.Substring(0, name.IndexOf('*')) + k;
                var go = Make(n, part.Length > 1 ? part[1].Split(' ') : new string[0], made, !nameTag[0].StartsWith("-"));
                named[n] = go;
                if (parent != null) go.transform.SetParent(parent.transform, false);
                if (nameTag.Length > 1) go.tag = nameTag[1];
                foreach (var set in part.Length > 2 ? part[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0])
                    if (set.Contains('>')) refs.Add((go, set.Replace("#", k.ToString())));
                    else Set(go, set.Replace("#", k.ToString()), made);
            }
        }
        foreach (var (go, set) in refs) Refer(go, set, named, made);
        foreach (var (go, _) in made) foreach (var c in go.GetComponents<MonoBehaviour>()) { Engine.FillBlankReferences(c); Wire(c, made); }
        foreach (var (go, on) in made) if (on) go.SetActive(true);
        foreach (var (go, _) in made) foreach (var c in go.GetComponents<MonoBehaviour>()) AddWatch(c);
    }

    static void AddWatch(Component c)
    {
        Watch.RemoveAll(w => w.Go == null);
        void Add(string label, GameObject g) { if (g != null) Watch.Add(new Watched { Label = label, Go = g, On = g.activeSelf }); }
        for (var t = c.GetType(); t != null && t.Assembly == GameAsm; t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                string label = c.GetType().Name + "." + f.Name;
                if (f.GetValue(c) is GameObject g) Add(label, g);
                else if (f.GetValue(c) is GameObject[] a) for (int i = 0; i < a.Length; i++) Add(label + "[" + i + "]", a[i]);
            }
    }

    static GameObject Make(string name, IEnumerable<string> comps, List<(GameObject, bool)> made, bool on)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var n in comps.Where(n => n != "")) go.AddComponent(FindType(n));
        made.Add((go, on));
        return go;
    }

    static Type FindType(string n) =>
        GameAsm.GetType(n) ?? UiAsm.GetType("UnityEngine.UI." + n) ?? EngineAsm.GetType("UnityEngine." + n) ?? throw new ArgumentException("Player: no script " + n);

    static void Set(GameObject go, string set, List<(GameObject, bool)> made)
    {
        int i = set.IndexOfAny(new[] { '=', ':' });
        string name = set.Substring(0, i), val = set.Substring(i + 1);
        FieldInfo f = null; Component owner = null;
        foreach (var c in go.GetComponents<Component>())
            if ((f = FieldOf(c.GetType(), name)) != null) { owner = c; break; }
        if (f == null) throw new ArgumentException("Player: no field " + name + " on " + go.name);
        object v;
        if (set[i] == '=')
            v = val.StartsWith("@") ? AssetLoad.ABXmlFile.LoadAsset<TextAsset>(val.Substring(1))
              : f.FieldType.IsEnum ? Enum.Parse(f.FieldType, val)
              : Convert.ChangeType(val, f.FieldType, CultureInfo.InvariantCulture);
        else if (int.TryParse(val, out int n))
        {
            var a = Array.CreateInstance(f.FieldType.GetElementType(), n);
            for (int k = 0; k < n; k++) a.SetValue(Blank(a.GetType().GetElementType(), name + "[" + k + "]"), k);
            v = a;
        }
        else
        {
            bool on = !val.StartsWith("-");
            var obj = Make(name, val.TrimStart('-').Split('+'), made, on);
            v = f.FieldType == typeof(GameObject) ? obj : (object)obj.GetComponent(f.FieldType);
        }
        f.SetValue(owner, v);
    }

    /// <summary>field>A,B*: the table's objects by name (B* is B0, B1..), or blank inactive ones for names with no line.</summary>
    static void Refer(GameObject go, string set, Dictionary<string, GameObject> named, List<(GameObject, bool)> made)
    {
        string name = set.Substring(0, set.IndexOf('>'));
        var (owner, f) = go.GetComponents<Component>().Select(c => (c, FieldOf(c.GetType(), name))).FirstOrDefault(x => x.Item2 != null);
        if (f == null) throw new ArgumentException("Player: no field " + name + " on " + go.name);
        var objs = new List<GameObject>();
        foreach (var n in set.Substring(name.Length + 1).Split(','))
            if (n.EndsWith("*")) for (int k = 0; named.TryGetValue(n.TrimEnd('*') + k, out var o); k++) objs.Add(o);
            else objs.Add(named.TryGetValue(n, out var o) ? o : (named[n] = Make(n, new string[0], made, false)));
        bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
        var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : list ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
        var vals = objs.Select(o => t == typeof(GameObject) ? o : typeof(Transform).IsAssignableFrom(t) ? o.transform : (object)o.GetComponent(t)).ToArray();
        if (!f.FieldType.IsArray && !list) { f.SetValue(owner, vals[0]); return; }
        var a = Array.CreateInstance(t, vals.Length);
        Array.Copy(vals, a, vals.Length);
        f.SetValue(owner, list ? Activator.CreateInstance(f.FieldType, a) : a);
    }

    static FieldInfo FieldOf(Type t, string name)
    {
        for (; t != null && t.Assembly != EngineAsm; t = t.BaseType)
        {
            var f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    static object Blank(Type t, string name)
    {
        if (t == typeof(GameObject)) { var g = new GameObject(name); g.SetActive(false); return g; }
        if (typeof(Transform).IsAssignableFrom(t)) return new GameObject(name).transform;
        if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name).AddComponent(t);
        if (t == typeof(Sprite)) { var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); s.name = name; return s; }
        throw new ArgumentException("Player: can't make a blank " + t.Name);
    }

    /// <summary>Null serialized references to game scripts get the scene's (or a kept) object holding that script.</summary>
    static void Wire(Component c, List<(GameObject go, bool)> made)
    {
        for (var t = c.GetType(); t != null && t.Assembly == GameAsm; t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null) continue;
                if (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.Assembly != GameAsm) continue;
                var v = made.Select(m => m.go.GetComponent(f.FieldType)).FirstOrDefault(x => x != null)
                        ?? UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(x => f.FieldType.IsInstanceOfType(x));
                if (v != null) f.SetValue(c, v);
            }
    }
}
