// Garage jobs and mopping-up missions on the Main scene's panels 8 and 16 (the Player's table).
using System;
using System.Linq;
using Devices;
using UnityEngine;
using Xunit;
using static ParXmlLanguage;
using static StateValueParse;
using static TestHost;

public class GarageTests
{
    /// <summary>
    /// The server-side record of the player with this id.
    /// </summary>
    static GameServer.Role Role(uint id) => Server.Gateway.RoleOf(id);
    /// <summary>
    /// Changes the record under Gateway.Sync, the same lock that
    /// FirstOpeningKeepsTheLoadedStateUntilTheServerAnswers holds to keep the load reply waiting.
    /// </summary>
    static void Seed(uint id, Action<GameServer.Role> change) { lock (Server.Gateway.Sync) change(Role(id)); }

    /// <summary>The lobby, then the panel's button (8 garages, 16 missions) as a user taps it.</summary>
    static uint Open(int panel, Action<GameServer.Role> seed)
    {
        // The seed is applied when the player's lobby is entered.
        uint id = EnterLobby(seed);
        var pm = On<PanelManage>();
        // Goes to the panel as the button would, then waits until that panel is active.
        pm.GoPanelByInt(panel);
        Assert.True(Engine.RunUntil(() => pm.m_Panels[panel].activeSelf, 5));
        return id;
    }

    static TankManage Garages(out uint id, Action<GameServer.Role> seed = null)
    {
        // Waits for garage 0's open-state flag as a sign the load reply was handled. It then runs
        // 0.2 more, so countdown text checked right after has been drawn.
        id = Open(8, seed);
        var tm = On<TankManage>();
        Assert.True(Engine.RunUntil(() => tm.m_OpenGarageState[0], 5), "garage state");
        Engine.RunFor(0.2f);
        return tm;
    }

    [Fact]
    public void LoadShowsOpenLockedAndBuildingGarages()
    {
        // Seed: garage 1 open, garage 0 building vehicle 1 for 500 s, and garage 2 untouched, so
        // it stays UNLOCKED.
        var tm = Garages(out _, r => { r.Garages[1].Open = true; r.Garages[0].Vehicle = 1; r.Garages[0].VehicleEnd = DateTime.UtcNow.AddSeconds(500); });
        Assert.Equal(GarageState.BUILDING, tm.m_Garages[0].m_curState);
        Assert.True(tm.m_Garages[0].m_Tank[1].activeSelf);
        // 500 s is 8 min 20 s, so a countdown that has just started reads 00:08:xx.
        Assert.StartsWith("00:08:", On<TickTextByTank>("G0Car1").m_tex.text);   // the build countdown
        Assert.Equal(GarageState.IDLE, tm.m_Garages[1].m_curState);
        Assert.Equal(GarageState.UNLOCKED, tm.m_Garages[2].m_curState);
    }

    [Fact]
    public void FirstOpeningKeepsTheLoadedStateUntilTheServerAnswers()
    {
        EnterLobby();
        var pm = On<PanelManage>();
        // While the lock is held the server cannot answer, so everything checked inside runs
        // before any load reply arrives.
        lock (Server.Gateway.Sync)                                     // the load reply waits
        {
            pm.GoPanelByInt(8);
            Assert.True(Engine.RunUntil(() => pm.m_Panels[8].activeSelf, 5));
            Engine.RunFrames(2);                                       // the garages' OnEnable, then Start
            Assert.Equal(GarageState.UNLOCKED, On<TankManage>().m_Garages[2].m_curState);
        }
    }

    [Fact]
    public void BuyingAGarageOpensItAndWithoutMoneyShowsTheNoCoinWindow()
    {
        // A new player has no ACET and no gold, so the first purchase must fail.
        var tm = Garages(out uint id);
        var buy = On<GaragebtFig>("Garage1");
        buy.OpenGarage();                                              // no ACET yet
        var noCoin = tm.m_Garages[1].m_Msg;
        // Garage 1's message object is the no-coin window.
        Assert.True(Engine.RunUntil(() => noCoin.activeSelf, 5));
        Assert.False(tm.m_SuccessObj[1].activeSelf);
        On<CloseHander>("GarageNoCoin").CloseAll();
        Engine.RunFor(0.3f);
        Assert.False(noCoin.activeSelf);

        // 200 ACET and 10 gold are enough for the second attempt.
        Seed(id, r => { r.Acet = 200; r.Gold = 10; });
        buy.OpenGarage();
        Assert.True(Engine.RunUntil(() => tm.m_SuccessObj[1].activeSelf, 5));
        Assert.Equal(GarageState.IDLE, tm.m_Garages[1].m_curState);
        // The server's record must also show the garage as open.
        Assert.True(Role(id).Garages[1].Open);
    }

    [Fact]
    public void BuildingAVehicleStartsItsCountdownAndAPaidOneAsksFirst()
    {
        var tm = Garages(out uint id);
        On<ButtonUnClick>("G0Car2").PickOn();                          // a paid vehicle: its detail, then a confirmation
        var car = On<CarConfiSet>();
        Assert.Equal(GetCarToDesc(0, 2), On<DataGet>().m_Text.text);
        car.ClickToLink();
        Assert.True(car.m_System_Open.activeSelf);
        // The confirmation text is LangList[101], the price, LangList[102] and the vehicle name
        // joined with no separators.
        Assert.Equal(LangList[101] + GetCarRMB(0, 2) + LangList[102] + GetCarToName(0, 2), car.m_Txt.text);
        car.OpenVehicle();                                             // no money: the no-coin window
        Assert.True(Engine.RunUntil(() => tm.m_Garages[0].m_Msg.activeSelf, 5));

        On<ButtonUnClick>("G0Car0").PickOn();                          // the free vehicle builds at once
        car.ClickToLink();
        Assert.False(car.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => tm.m_Garages[0].m_curState == GarageState.BUILDING, 5));
        Assert.True(tm.m_Garages[0].m_Tank[0].activeSelf);
        Engine.RunFor(0.2f);
        // The free vehicle takes just under an hour, so its countdown begins with 00:59:.
        Assert.StartsWith("00:59:", On<TickTextByTank>("G0Car0").m_tex.text);
        // The server records vehicle 0 as building in garage 0.
        Assert.Equal(0, Role(id).Garages[0].Vehicle);
    }

    [Fact]
    public void EachBuildReschedulesTheOneTankReadyNotification()
    {
        // The scheduled notifications persist between tests, so they are cleared before and after.
        LocalNotifications.CancelAll();
        var tm = Garages(out _, r => { r.Garages[1].Open = true; r.Acet = 1000; r.Gold = 1000; });
        Assert.Empty(LocalNotifications.Scheduled);
        foreach (int g in new[] { 0, 1 })                              // the second build replaces the first one's
        {
            On<ButtonUnClick>("G" + g + "Car0").PickOn();
            On<CarConfiSet>().ClickToLink();
            Assert.True(Engine.RunUntil(() => tm.m_curGarageState[g], 5));
            // Assert.Single also fails if the second build left the first build's notification in
            // place.
            var n = Assert.Single(LocalNotifications.Scheduled);
            Assert.Equal((int)NotificationType.GET_TANK, n.Id);
            Assert.Equal(LangList[107] + GetCarToName(g, 0) + LangList[113], n.Content);
            // The fire time must be within 5 s before and 1 s after the garage's build time,
            // counted from now, to allow for time that passed after scheduling.
            Assert.InRange((n.FireTime - DateTime.Now).TotalSeconds, tm.m_curVehicleTime[g] - 5.0, tm.m_curVehicleTime[g] + 1.0);
        }
        LocalNotifications.CancelAll();
    }

    [Fact]
    public void MechanicArmStartsItemProduction()
    {
        var tm = Garages(out uint id, r => { r.Acet = 100; r.Gold = 100; });
        // Garage 0's mechanic arm is started with 100 ACET and 100 gold.
        tm.SendOpenJixiebi(0);
        Assert.True(Engine.RunUntil(() => tm.m_curItemState[0], 5));
        Engine.RunFor(0.2f);
        Assert.True(tm.m_Garages[0].m_other.activeSelf);               // the mechanic at work, and its timer
        // The mechanic's timer shows hh:mm:ss.
        Assert.Matches(@"^\d\d:\d\d:\d\d$", On<TimeTick>("MechTimer0").m_TimeTxt.text);
        Assert.True(Role(id).Garages[0].ItemEnd.HasValue);
    }

    [Fact]
    public void CollectingABuiltVehicleGivesItsReward()
    {
        // Vehicle 0 finished 5 s ago and its notification was already sent, so the garage loads as
        // BUILD_COMPLETE.
        var tm = Garages(out uint id, r => { r.Garages[0].Vehicle = 0; r.Garages[0].VehicleEnd = DateTime.UtcNow.AddSeconds(-5); r.Garages[0].VehicleNotified = true; });
        // The points before collecting, so the +50 can be checked at the end.
        uint points = Role(id).GamePoint;
        Assert.True(Engine.RunUntil(() => tm.m_Garages[0].m_curState == GarageState.BUILD_COMPLETE, 5));
        var collect = On<PhotoTxt>("GarageCollect0");
        Assert.Equal(LangList[104] + " <color=#FFC900FF>" + GetCarToReward(0, 0) + "</color> " + LangList[105], collect.m_Txt.text);
        collect.SendClose();
        Assert.True(Engine.RunUntil(() => !collect.gameObject.activeSelf, 5));
        // One more frame lets the asset card appear after the collect window closes.
        Engine.Frame();
        var card = On<EndImage>("GarageAssetCard");                    // the reward includes a tank asset: its card
        // The card's index is the tank's server id divided by 10000 in integer division, so an id
        // of 30012 would give card 3.
        Assert.Equal(Role(id).Vehicles.Single() / 10000, (uint)card.m_curIndex);
        Assert.Equal(GetAssetData(card.m_curIndex).m_Name, card.m_curText.text);
        // -1 marks the garage as empty again.
        Assert.Equal(-1, Role(id).Garages[0].Vehicle);
        Assert.Equal(points + 50, Role(id).GamePoint);
    }

    [Fact]
    public void BrowsingStopsAtTheLastGarage()
    {
        Garages(out _);
        var move = On<GarageMoveControl>();
        // One step right moves to garage 1 and slides the third position to x = -275.
        move.RightToGarage();
        Engine.RunFor(0.5f);
        Assert.Equal(1, move.m_curGarage);
        Assert.Equal(-275f, move.m_UI_Pos[2].localPosition.x, 3);
        move.RightToGarage();                                          // past the end: the tip appears
        Assert.Equal(1, move.m_curGarage);
        Assert.Equal(1, move.transform.childCount);
        move.LeftToGarage();
        Engine.RunFor(0.5f);
        Assert.Equal(0, move.m_curGarage);
        Assert.Equal(0f, move.m_UI_Pos[2].localPosition.x, 3);

        Engine.PressKey(KeyCode.Escape);                               // back to the home panel
        Engine.RunFrames(2);
        var pm = On<PanelManage>();
        // Escape closes the garage panel and shows MAIN.
        Assert.False(pm.m_Panels[(int)MainPanelName.TANK_GAME].activeSelf);
        Assert.True(pm.m_Panels[(int)MainPanelName.MAIN].activeSelf);
    }

    [Fact]
    public void TankAssetsFirstOpeningKeepsTheListWhereTheSceneHasIt()
    {
        EnterLobby();
        var pm = On<PanelManage>();
        var list = pm.m_Panels[17].GetComponentInChildren<TankAssetManager>(true).transform;
        list.localPosition = new Vector3(-200, 30, 0);                 // as the scene places it
        pm.GoPanelByInt(17);
        Assert.True(Engine.RunUntil(() => pm.m_Panels[17].activeSelf, 5));
        // Opening the panel leaves the list where the scene put it.
        Assert.Equal(new Vector3(-200, 30, 0), list.localPosition);
    }

    // ---------------------------------------------------------------- mopping-up missions

    static KRManage Missions(out uint id, Action<GameServer.Role> seed = null)
    {
        // Panel 16 holds the missions. Either the base view or the ruins view being active shows
        // that the mission state has loaded.
        id = Open(16, seed);
        var krm = On<KRManage>();
        Assert.True(Engine.RunUntil(() => krm.m_KRSC.m_Base.activeSelf || krm.m_KRSC.m_Ruins.activeSelf, 5), "mission state");
        Engine.RunFor(0.2f);
        return krm;
    }

    [Fact]
    public void LoadShowsARunningMissionOnTheRoad()
    {
        // Vehicle 2 is on a mission that ends in 600 s.
        var krm = Missions(out uint id, r => { r.Mission.Vehicle = 2; r.Mission.End = DateTime.UtcNow.AddSeconds(600); });
        Assert.True(krm.m_curCarState);
        Assert.Equal(2, krm.m_curCarIndex);
        Assert.True(krm.m_KRSC.m_Ruins.activeSelf);
        Assert.False(krm.m_KRSC.m_Base.activeSelf);
        Assert.Equal(CarState.RUN_ROAD, On<CarControl>("KRCar2").m_curState);
        // The countdown may already have dropped a few seconds below 600. That is also why the
        // text starts with 00:09: and not 00:10:.
        Assert.InRange(krm.m_curMoppingUpCountDownTime, 590u, 600u);
        Assert.StartsWith("00:09:", On<KR_Timetick>("KRTime2").m_Txt.text);

        var audio = On<KRAudioCtrl>();                                 // the car's engine sound, faded out once it is back
        Assert.True(audio.m_BgmAS.isPlaying);
        // Moving the end to now brings the car back. The car then waits for a tap, and its sound
        // must stop within 2.
        Seed(id, r => r.Mission.End = DateTime.UtcNow);
        Assert.True(Engine.RunUntil(() => On<CarControl>("KRCar2").m_curState == CarState.WAIT_TAP, 20), "back");
        Assert.True(Engine.RunUntil(() => !audio.m_BgmAS.isPlaying, 2));
    }

    [Fact]
    public void CarsInTheLibraryKeepTheCameraDepth()
    {
        var camera = Missions(out _).m_KRSC.m_KR_Camera;
        camera.localPosition = new Vector3(0, -2, -30);                // where a car at the base pins it
        Engine.RunFrames(2);
        Assert.Equal(new Vector3(0, -2, -30), camera.localPosition);
    }

    [Fact]
    public void SendingACarOutAsksForTheCostAndNeedsTheAcet()
    {
        LocalNotifications.CancelAll();
        // 100 gold but no ACET, so the first send ends in the no-ACET window.
        var krm = Missions(out uint id, r => r.Gold = 100);
        var pick = On<BtShowCar>("KRPick0");
        pick.PitchOn();
        var detail = On<CarMsgDataGet>();
        Assert.Equal(GetKR_CarName(0), detail.m_Head.text);
        detail.SetGoOut();                                             // a paid mission: its cost first
        var cost = On<SystemCostSet>();
        Assert.False(detail.gameObject.activeSelf);
        Assert.Equal(LangList[101] + " <color=#f2b100>" + m_KRData.m_KRDataList[0].m_money + "</color> ACET", cost.m_tex.text);
        cost.SetSendMsg();                                             // no ACET: the no-ACET window (110)
        Assert.True(Engine.RunUntil(() => krm.m_KRSC.m_NoAcet_obj.activeSelf, 5));
        Assert.False(krm.m_curCarState);

        // With 100 ACET, the same pick, detail and cost steps send car 0.
        Seed(id, r => r.Acet = 100);
        pick.PitchOn();
        detail.SetGoOut();
        cost.SetSendMsg();
        Assert.True(Engine.RunUntil(() => krm.m_curCarState, 5));
        Assert.Equal(0, Role(id).Mission.Vehicle);
        // The mission countdown must be between 1 s and two hours.
        Assert.InRange(krm.m_curMoppingUpCountDownTime, 1u, 7200u);
        Assert.NotEqual(CarState.STATIC_IN_LIBRARY, On<CarControl>("KRCar0").m_curState);   // the car leaves the library
        Assert.Equal(LangList[107] + GetKR_CarName(0) + LangList[369] + "!", Assert.Single(LocalNotifications.Scheduled).Content);
        LocalNotifications.CancelAll();
    }

    [Fact]
    public void TappingAReturnedCarClaimsTheReward()
    {
        // Vehicle 1 came back 5 s ago with its notification already sent, so the car waits at the
        // base for a tap.
        var krm = Missions(out uint id, r => { r.Mission.Vehicle = 1; r.Mission.End = DateTime.UtcNow.AddSeconds(-5); r.Mission.Notified = true; });
        var car = On<CarControl>("KRCar1");
        Assert.True(Engine.RunUntil(() => car.m_curState == CarState.WAIT_TAP, 5));
        Assert.True(krm.m_KRSC.m_Base.activeSelf);
        car.GetReward();
        Assert.True(Engine.RunUntil(() => !krm.m_curCarState, 5));
        // After the claim the server shows no car out, and the client has recorded a reward type.
        Assert.Equal(-1, Role(id).Mission.Vehicle);
        Assert.NotEqual(RewardType.NULL_PTR, krm.m_RT);
        Engine.Frame();
        Assert.NotEmpty(On<EndImaAnim>().m_Text.text);                 // the reward popup
    }

    [Fact]
    public void IdleModeSendsCollectsAndSendsAgainThenSummarisesTheAcetEarned()
    {
        // Start with 100 ACET, so the later summary is the ACET gained above that seed.
        Missions(out uint id, r => { r.Acet = 100; r.Mission.Vehicle = 0; r.Mission.End = DateTime.UtcNow.AddSeconds(-5); r.Mission.Notified = true; });
        var idle = On<HangUp>();
        var endWin = On<AnimEvent>().m_Obj;
        // With id 2 chosen, the server records each mission sent by idle mode as vehicle 1, which
        // the loop waits for.
        idle.SetID(2);
        idle.SetHandup();
        Engine.Frame();
        Assert.Equal("挂机中..", idle.m_upTxt.text);
        // Each of the two rounds brings the car back at once. The reward window must open and
        // close with no taps, and the car must be sent again.
        for (int round = 0; round < 2; round++)
        {
            Seed(id, r => r.Mission.End = DateTime.UtcNow);                                    // the car out comes back at once
            Assert.True(Engine.RunUntil(() => endWin.activeSelf, 20), "reward window " + round);   // its reward, taken by itself
            Assert.True(Engine.RunUntil(() => !endWin.activeSelf && Role(id).Mission.Vehicle == 1, 5), "sent " + round);   // mission 2 sent by itself
        }

        // Waits until the client's ACET equals the server's before stopping, so the summary uses
        // the final value.
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_Attribute.m_dwACET == Role(id).Acet, 5));
        idle.SetHandup();
        Engine.Frame();
        Assert.True(idle.m_Obj.activeSelf);
        // The summary is the server's ACET minus the seeded 100. For example, 130 ACET shows 30.
        Assert.Equal("当前收益:" + ((int)Role(id).Acet - 100), idle.m_MidTxt.text);
        Assert.Equal("停止中..", idle.m_upTxt.text);
    }

    [Fact]
    public void MuteSilencesTheMissionSounds()
    {
        Missions(out _);
        var audio = On<KRAudioCtrl>();
        // The first click sets the music volume to 0 and turns off the animator. The second click
        // sets the run sound back to 1 and turns the animator on.
        audio.ClickCtrlAudio();
        Assert.Equal(0f, audio.m_BgmAS.volume);
        Assert.False(audio.m_Anim.enabled);
        audio.ClickCtrlAudio();
        Assert.Equal(1f, audio.m_RunAS.volume);
        Assert.True(audio.m_Anim.enabled);
    }
}
