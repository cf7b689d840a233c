// Garage jobs (G1-G6) and mopping-up missions (K1-K5) through the gateway stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class GarageTests
{
    sealed class Garages
    {
        public TankManage TM;
        public GarageManage[] G = new GarageManage[5];
        public GameObject[] Success = Enumerable.Range(0, 5).Select(i => Off("Success" + i)).ToArray();
    }

    /// <summary>The garage panel (8 TANK_GAME): TankManage, five GarageManage and the reply handler.</summary>
    static Garages Open(Lobby l)
    {
        var s = new Garages();
        var panel = l.Panels[(int)MainPanelName.TANK_GAME];
        panel.SetActive(true);
        productslider.DanMuStrings.Clear();
        s.TM = l.Add<TankManage>(t => { t.m_PM = l.PM; t.m_SuccessObj = s.Success; t.m_Garages = s.G; }, panel, "TankManage");
        for (int i = 0; i < 5; i++)
        {
            int gi = i;
            s.G[i] = l.Add<GarageManage>(g =>
            {
                g.m_curIndex = gi;
                g.m_Anim = Enumerable.Range(0, 4).Select(k => new GameObject("Anim" + k).AddComponent<Animator>()).ToArray();
                g.m_other = Off("Mechanic");
                g.m_PS = Off("Coins", typeof(GoldPsMove)).GetComponent<GoldPsMove>();
                var bt = Off("CollectButton", typeof(Image));
                var photo = bt.AddComponent<PhotoTxt>();
                photo.m_spr = new string[5];
                photo.m_Im = bt.GetComponent<Image>();
                photo.m_Txt = new GameObject("RewardText").AddComponent<Text>();
                photo.m_TM = s.TM;
                photo.m_garage = gi;
                g.m_curBt = bt;
                g.m_End2 = Off("AssetCard", typeof(EndImage));
                g.m_Tank = Enumerable.Range(0, 5).Select(k => Off("Tank" + k)).ToArray();
                g.m_Msg = Off("NoCoin");
                g.m_JixieControl = Off("MechanicTimer", typeof(TimeTick)).GetComponent<TimeTick>();
            }, panel);
        }
        l.Add<TankDataHandle>(h => h.TM = s.TM, panel);
        return s;
    }

    static bool Ticker(string text) => productslider.DanMuStrings.Any(x => x.Contains(text));

    [Fact]
    public void G1_LoadShowsOpenLockedAndBuildingGarages()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => { r.Garages[1].Open = true; r.Garages[0].Vehicle = 1; r.Garages[0].VehicleEnd = DateTime.UtcNow.AddSeconds(500); });
            var s = Open(l);
            Assert.True(Engine.RunUntil(() => s.TM.m_OpenGarageState[1], 5));
            Engine.RunFrames(2);
            Assert.Equal(GarageState.BUILDING, s.G[0].m_curState);
            Assert.True(s.G[0].m_Tank[1].activeSelf);
            Assert.Equal(GarageState.IDLE, s.G[1].m_curState);
            Assert.Equal(GarageState.UNLOCKED, s.G[2].m_curState);
            Assert.True(Ticker(ParXmlLanguage.LangList[106]));
            Assert.True(Ticker(ParXmlLanguage.LangList[107] + ParXmlLanguage.LangList[165] + ParXmlLanguage.LangList[109]));
        }
    }

    [Fact]
    public void G2_BuyingAGarageOpensItAndWithoutMoneyShowsTheNoCoinWindow()
    {
        using (var l = Lobby.Enter())
        {
            var s = Open(l);
            Assert.True(Engine.RunUntil(() => s.TM.m_OpenGarageState[0], 5));
            var bt = l.Add<GaragebtFig>(b => b.m_TM = s.TM);
            bt.SetIndex(1);
            bt.OpenGarage();                                   // no ACET yet
            Assert.True(Engine.RunUntil(() => s.G[1].m_Msg.activeSelf, 5));
            Assert.False(s.Success[1].activeSelf);

            l.Seed(r => { r.Acet = 200; r.Gold = 10; });
            bt.OpenGarage();
            Assert.True(Engine.RunUntil(() => s.Success[1].activeSelf, 5));
            Assert.Equal(GarageState.IDLE, s.G[1].m_curState);
            Assert.True(Ticker(ParXmlLanguage.LangList[111]));
            Assert.True(l.Role.Garages[1].Open);
        }
    }

    [Fact]
    public void G3_BuildingAVehicleStartsItsCountdownAndAPaidOneAsksFirst()
    {
        using (var l = Lobby.Enter())
        {
            var s = Open(l);
            Assert.True(Engine.RunUntil(() => s.TM.m_OpenGarageState[0], 5));
            var confirm = Off("Confirm");
            var detail = new GameObject("Detail");
            var car = l.Add<CarConfiSet>(c => { c.TM = s.TM; c.m_Par = detail; c.m_System_Open = confirm; c.m_Txt = new GameObject("ConfirmText").AddComponent<Text>(); });

            car.SetIndex(0, 2);                                // paid vehicle: confirmation first
            car.ClickToLink();
            Assert.True(confirm.activeSelf);
            Assert.Equal(ParXmlLanguage.LangList[101] + StateValueParse.GetCarRMB(0, 2) + ParXmlLanguage.LangList[102] + StateValueParse.GetCarToName(0, 2), car.m_Txt.text);
            car.OpenVehicle();                                 // no money: the no-coin window
            Assert.True(Engine.RunUntil(() => s.G[0].m_Msg.activeSelf, 5));

            car.SetIndex(0, 0);                                // the free vehicle builds at once
            detail.SetActive(true);
            car.ClickToLink();
            Assert.False(detail.activeSelf);
            Assert.True(Engine.RunUntil(() => s.G[0].m_curState == GarageState.BUILDING, 5));
            Assert.True(s.G[0].m_Tank[0].activeSelf);
            Assert.True(Ticker(ParXmlLanguage.LangList[114]));
            Assert.Equal(0, l.Role.Garages[0].Vehicle);
        }
    }

    [Fact]
    public void G4_MechanicArmStartsItemProduction()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => { r.Acet = 100; r.Gold = 100; });
            var s = Open(l);
            Assert.True(Engine.RunUntil(() => s.TM.m_OpenGarageState[0], 5));
            s.TM.SendOpenJixiebi(0);
            Assert.True(Engine.RunUntil(() => s.TM.m_curItemState[0], 5));
            Engine.RunFrames(2);
            Assert.True(s.G[0].m_other.activeSelf);
            Assert.True(Ticker(ParXmlLanguage.LangList[112]));
            Assert.True(l.Role.Garages[0].ItemEnd.HasValue);
        }
    }

    [Fact]
    public void G5_CollectingABuiltVehicleGivesItsReward()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => { r.Garages[0].Vehicle = 0; r.Garages[0].VehicleEnd = DateTime.UtcNow.AddSeconds(-5); r.Garages[0].VehicleNotified = true; });
            uint points = l.Role.GamePoint;
            var s = Open(l);
            Assert.True(Engine.RunUntil(() => s.G[0].m_curState == GarageState.BUILD_COMPLETE, 5));
            var bt = s.G[0].m_curBt;
            Assert.True(bt.activeSelf);
            var photo = bt.GetComponent<PhotoTxt>();
            Assert.Equal(ParXmlLanguage.LangList[104] + " <color=#FFC900FF>" + StateValueParse.GetCarToReward(0, 0) + "</color> " + ParXmlLanguage.LangList[105], photo.m_Txt.text);
            photo.SendClose();
            Assert.True(Engine.RunUntil(() => !bt.activeSelf, 5));
            // The vehicle's reward includes a tank asset: its card is shown.
            Assert.True(s.G[0].m_End2.activeSelf);
            int asset = s.G[0].m_End2.GetComponent<EndImage>().m_curIndex;
            Assert.Equal(l.Role.Vehicles.Single() / 10000, (uint)asset);
            Assert.True(Ticker(ParXmlLanguage.LangList[115] + "<color=#FFC900FF>" + StateValueParse.GetAssetData(asset).m_Name));
            Assert.Equal(-1, l.Role.Garages[0].Vehicle);
            Assert.Equal(points + 50, l.Role.GamePoint);
        }
    }

    [Fact]
    public void G6_BrowsingStopsAtTheLastGarage()
    {
        using (var l = Lobby.Enter())
        {
            var msg = Off("EdgeTip");
            var move = l.Add<GarageMoveControl>(m =>
            {
                m.m_Cameras = new[] { new GameObject("Cam").transform };
                m.m_Pos = new float[] { 0, 30 };
                m.m_UI_Lib = new[] { new GameObject("UI") };
                m.m_UI_Pos = Enumerable.Range(0, 5).Select(i => new GameObject("Slot" + i).transform).ToArray();
                m.m_Model_Lib = new GameObject[0];
                m.m_Msg = msg;
            });
            Engine.Frame();
            move.RightToGarage();
            Engine.RunFor(0.5f);
            Assert.Equal(1, move.m_curGarage);
            Assert.Equal(30f, move.m_Cameras[0].localPosition.x, 3);
            move.RightToGarage();                               // past the end: the tip appears
            Assert.Equal(1, move.m_curGarage);
            Assert.Equal(1, move.transform.childCount);
            move.LeftToGarage();
            Engine.RunFor(0.5f);
            Assert.Equal(0, move.m_curGarage);
        }
    }

    // ---------------------------------------------------------------- mopping-up missions

    sealed class Missions
    {
        public KRManage KRM;
        public KRSceneCtrl Scene;
        public CarControl[] Cars;
        public KRAudioCtrl Audio;
    }

    /// <summary>The mission panel (16 KING_RETURN): five cars, the scene switcher, KRManage and its reply handler.</summary>
    static Missions OpenMissions(Lobby l)
    {
        var panel = l.Panels[(int)MainPanelName.KING_RETURN];
        panel.SetActive(true);
        productslider.DanMuStrings.Clear();
        var m = new Missions();
        m.Audio = l.Add<KRAudioCtrl>(a => { a.m_Click_Clip = new AudioClip[5]; a.m_Play_Clip = new AudioClip[3]; }, panel);
        m.Cars = Enumerable.Range(0, 5).Select(i => l.Add<CarControl>(c =>
        {
            c.m_curState = CarState.STATIC_IN_LIBRARY;
            c.m_BodyAnim = new Animator[0];
            c.m_RunOpenObj = new GameObject[0];
            c.m_Run2Static_Open = new GameObject[0];
            c.m_KR_AC = m.Audio;
            c.m_EndWin = new GameObject("EndWin", typeof(Animator));
            c.m_MaxTime_Random_Road = new Vector2(1, 2);
        }, panel)).ToArray();
        m.Scene = l.Add<KRSceneCtrl>(s => { s.m_CCtrl = m.Cars; s.m_KR_Ctrl = m.Audio; s.m_NoCoin_Obj = Off("NoGold"); s.m_NoAcet_obj = Off("NoAcet"); }, panel);
        m.KRM = l.Add<KRManage>(k => { k.m_PM = l.PM; k.m_KRSC = m.Scene; }, panel);
        m.Scene.m_KRM = m.KRM;
        foreach (var c in m.Cars) c.m_KRM = m.KRM;
        l.Add<KRDataHandle>(h => h.m_KRM = m.KRM, panel);
        return m;
    }

    [Fact]
    public void K1_LoadShowsARunningMissionOnTheRoad()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => { r.Mission.Vehicle = 2; r.Mission.End = DateTime.UtcNow.AddSeconds(600); });
            var m = OpenMissions(l);
            Assert.True(Engine.RunUntil(() => m.KRM.m_curCarState, 5));
            Engine.Frame();
            Assert.Equal(2, m.KRM.m_curCarIndex);
            Assert.True(m.Scene.m_Ruins.activeSelf);
            Assert.False(m.Scene.m_Base.activeSelf);
            Assert.Equal(CarState.RUN_ROAD, m.Cars[2].m_curState);
            Assert.InRange(m.KRM.m_curMoppingUpCountDownTime, 590u, 600u);
        }
    }

    [Fact]
    public void K2_SendingACarOutAsksForTheCostAndNeedsTheAcet()
    {
        using (var l = Lobby.Enter())
        {
            var m = OpenMissions(l);
            Engine.RunFor(0.5f);
            var cost = Off("CostWindow");
            var costSet = cost.AddComponent<SystemCostSet>();
            costSet.m_tex = new GameObject("CostText").AddComponent<Text>();
            costSet.m_KRM = m.KRM;
            var detail = l.Add<CarMsgDataGet>(c => { c.m_KRM = m.KRM; c.m_KRSC = m.Scene; c.m_Msg_Cost = cost; });
            detail.SetIndex(0);
            Assert.Equal(StateValueParse.GetKR_CarName(0), detail.m_Head.text);
            detail.SetGoOut();
            Assert.True(cost.activeSelf);
            Assert.False(detail.gameObject.activeSelf);
            Assert.Equal(ParXmlLanguage.LangList[101] + " <color=#f2b100>" + StateValueParse.m_KRData.m_KRDataList[0].m_money + "</color> ACET", costSet.m_tex.text);

            l.Seed(r => { r.Gold = 100; r.AcetUnits = 0; });
            costSet.SetSendMsg();                                // no ACET: the no-ACET window (110)
            Assert.True(Engine.RunUntil(() => m.Scene.m_NoAcet_obj.activeSelf, 5));
            Assert.False(m.KRM.m_curCarState);

            l.Seed(r => { r.Gold = 100; r.Acet = 100; });
            costSet.SetSendMsg();
            Assert.True(Engine.RunUntil(() => m.KRM.m_curCarState, 5));
            Assert.Equal(0, l.Role.Mission.Vehicle);
            Assert.InRange(m.KRM.m_curMoppingUpCountDownTime, 1u, 7200u);
            Assert.NotEqual(CarState.STATIC_IN_LIBRARY, m.Cars[0].m_curState);   // the car leaves the library
        }
    }

    [Fact]
    public void K3_TappingAReturnedCarClaimsTheReward()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => { r.Mission.Vehicle = 1; r.Mission.End = DateTime.UtcNow.AddSeconds(-5); r.Mission.Notified = true; });
            var m = OpenMissions(l);
            Assert.True(Engine.RunUntil(() => m.Cars[1].m_curState == CarState.WAIT_TAP, 5));
            Assert.True(m.Scene.m_Base.activeSelf);
            m.Cars[1].GetReward();
            Assert.True(Engine.RunUntil(() => !m.KRM.m_curCarState, 5));
            Assert.Equal(-1, l.Role.Mission.Vehicle);
            Assert.Contains(productslider.DanMuStrings, x => x.StartsWith(" " + ParXmlLanguage.LangList[141] + ": "));
            Assert.NotEqual(RewardType.NULL_PTR, m.KRM.m_RT);
        }
    }

    [Fact]
    public void K4_IdleModeSummarisesTheAcetEarnedMeanwhile()
    {
        using (var l = Lobby.Enter())
        {
            var idle = l.Add<HangUp>(h => { h.m_upTxt = new GameObject("State").AddComponent<Text>(); h.m_MidTxt = new GameObject("Sum").AddComponent<Text>(); h.m_Obj = Off("Summary"); });
            Engine.Frame();
            idle.SetHandup();
            Engine.Frame();
            Assert.Equal("挂机中..", idle.m_upTxt.text);
            l.Seed(r => r.Acet += 5);
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_Attribute.m_dwACET == l.Role.Acet, 5));
            idle.SetHandup();
            Engine.Frame();
            Assert.True(idle.m_Obj.activeSelf);
            Assert.Equal("当前收益:5", idle.m_MidTxt.text);
            Assert.Equal("停止中..", idle.m_upTxt.text);
        }
    }

    [Fact]
    public void K5_MuteSilencesTheMissionSounds()
    {
        Lobby.NewGame();
        var audio = TestHost.Make<KRAudioCtrl>();
        Engine.Frame();
        audio.ClickCtrlAudio();
        Assert.Equal(0f, audio.m_BgmAS.volume);
        Assert.False(audio.m_Anim.enabled);
        audio.ClickCtrlAudio();
        Assert.Equal(1f, audio.m_RunAS.volume);
        Assert.True(audio.m_Anim.enabled);
    }
}
