// The scenes the game loads, as the entry objects each one holds (the repository has no scene files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from the text table below. Build turns every line into GameObjects carrying
/// the named components, writes the Inspector-style settings into their fields by reflection, and
/// records in Watch the GameObjects the scripts end up holding. Program points the engine's scene
/// loader at Build and calls it for "Start" itself, so every scene load runs through here. Within
/// one build, literal settings are written as the objects are made, and references wait until every
/// name of the scene is known. Blank engine references are then filled and game-script references
/// wired before any object is turned on. Watch is static, so it outlives scenes and each build
/// appends to it.
/// </summary>
public static class Scenes
{
    // One line per object: "[-][Parent/]name[*N][#tag] | components | settings". -name stays inactive (the code turns
    // it on); Parent/name is a child of the table's object Parent (on screen only while it is); name*N makes N objects
    // name0..name(N-1), with # in their settings standing for the index. Settings, as the Inspector would hold them:
    //   field=value   a number, bool, string or enum; @Name is the TextAsset Name of the xml_config bundle; new is a
    //                 new instance of the field's serialized class (as Unity's serializer makes it)
    //   field:N       an array of N blank objects (GameObjects are inactive panels)
    //   field:A+B     a new object holding components A and B; field:-A+B keeps it inactive (the code turns it on)
    //   field>A,B*    the table's objects named A, B0, B1.. (the object, or its component of the field's type; an array
    //                 takes them in order); a name with no line of its own gets a blank inactive object
    //   event>A.M     a UnityEvent calls method M of the table's object A
    //   clip>S.M      the object's Animator playing state S calls method M of the object's scripts (the clip's animation event)
    // Fields are the game scripts' and the engine components' (Toggle m_IsOn, InputField m_Placeholder...).
    // Other engine references get blank objects (Engine.FillBlankReferences); references to game scripts get the
    // scene's object holding that script. An object whose tag is already held by an object kept through scene
    // loads (DontDestroyOnLoad) is not made again. The first scene has no name in the code; here it is "Start".
    static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
    {
        ["Start"] = new[] {
            "-SystemUpdate",
            "SystemUpdate/Mask",
            "SystemUpdate/Content",
            "VersionCode | VersionCode | Head:2 m_XmlLoad:-XmlDownload m_VersionError>VersionError m_SystemUpdateIns>SystemUpdate",
            "UToken | UToken | m_UChain>UToken.GoUchain",
            "-VersionError | GoUrl | m_Url=http://127.0.0.1:8080/download",
            "ServerList | Dropdown FixSocket | m_Dp>ServerList",
            "Resolution | SetResolution",
        },
        ["AssetLoad"] = new[] {
            "Language | StartLanguage DownloadAsset | m_DownloadSuccess:-LoadSuccess m_DownloadPanel>DownloadPanel m_DownloadError>DownloadError",
        },
        ["FileLoad"] = new[] {
            "Socket#Socket | DontDestroyOnLoad",
            "AssetLoad | AssetLoad ParXmlLanguage",
            "Tables | StateValueParse",
            "StartRead | StartRead | m_DownloadTips>NetworkTips",
            "Loading | Loading ProgressBar countdown | MaxTime=3 m_Trans:2",
        },
        ["Lead"] = new[] {
            "Guide | Text DirectChange Lead",
        },
        ["Login"] = new[] {
            // panels by PanelName: the first one's buttons open the others (PanelMaange.SetPanel 1 log in, 2 register,
            // 3 forgotten password); Escape goes back (BackBtESC); the tips go on LoginCanvas
            "LoginCanvas",
            "LoginCanvas/Login | LoginAndCreate SetLogin CloseBattle | m_Msg:Text m_Prefabs:Text m_Pos>LoginCanvas",
            "Panels#PanelManage | PanelMaange | m_Panels>LoginIndex,LoginForm,Register,Forget,RegisterDone,ChangeDone",
            "Panels/LoginIndex | ULoginControl",
            "-Panels/LoginForm | BackBtESC",
            "-Panels/Register | BackBtESC",
            "Register/RegPhone | InputField PhoneCode | m_RegiBt=true m_SC_Code>RegSendCode m_pan>RegMark",
            "Register/RegSendCode | Button SendCode | m_curBt>RegSendCode",
            "Register/RegMark | Panduan",
            "Register/RegPassword | InputField PasswordBitPan PasswordPan",
            "Register/RegID | InputField IDCode",
            "Register/RegisterBt | Image Button ButtonWaitTime | m_Spr:2 m_WaitTime=3",
            "-Panels/Forget | BackBtESC ForgetPas",
            "Forget/ForgetPhone | InputField PhoneCode | m_RegiBt=true m_SC_Code>ForgetSendCode m_pan>ForgetMark",
            "Forget/ForgetSendCode | Button SendCode | m_curBt>ForgetSendCode",
            "Forget/ForgetMark | Panduan",
            "Forget/ForgetPassword | InputField PasswordBitPan PasswordPan",
            "-Panels/RegisterDone | BackBtESC | m_cur=1",
            "-Panels/ChangeDone | BackBtESC | m_cur=1",
        },
        ["UChainLogin"] = new[] {
            // ULogin's panels: 0 waiting for the token login, 1 bind a phone (no account for the openId), 2 set a password
            "UCanvas",
            "-UPhone",
            "UPhone/USendCode | Button USendCode | m_curBt>USendCode",
            "ULogin | ULogin CodeCtrl | m_Panel>UWait,UPhone,UPassword m_Prefab:Text m_Par>UCanvas",
        },
        ["Main"] = new[] {
            "Main Camera#MainCamera | KnapsackManager PluginManager",
            "Panels#PanelManage | PanelManage | m_Panels>Home,PanRun,SetPassword,OpenWalletWait,Auction,AccountSafe,Mail,Recharge,Garages,Wallet,ChangePassword,TradePassword,AboutUs,GiftCode,Reload,Rule,Missions,TankAssets,RealName,Lottery",
            "Login | StartSceneLoad StartBattleEvent | m_Prefabs:Text",
            "SocketManage#SocketManage | SocketManage | m_TextPrefab:Text",
            "Canvas | BattleHandle BattleState BatReLogin LoginError EndWrite UChainLoginSuc UIHandle UIEvent WalletValue | Transaction=@Transaction m_Pos>AlreadyLoggedIn m_PingError>PingError m_Prefabs>PointsTip",
            "PointsTip | Text",
            "Top#Top | SliderControl",
            "OtherPanel#OtherPanel | OtherPanelManage | m_ChildWin>OtherWin0,NoTradePassword,CdkWin,RenameWin,RealNameWin",
            "WalletTips#WalletTips",
            // home (panel 0): navigation, settings, language, ranks; panel 1 spin wheel, 12 about us
            "-Panels/Home | BitInPanelManage GetDataStart | m_Obj>RankDay,RankWeek,RankMonth",
            "Home/Points | Text StaticTextByJifen",
            "Home/Head | Image HeadPortrait",
            "Home/Music | AudioCtrl | m_AS:2",
            "Home/Quit | QuitApplicat",
            "Home/Language | Dropdown LangugeChange | ChangePanel>LangAsk m_SuccessPanel>LangDone m_ApplyPanel2>LangDownload",
            "Home/LangButton | LanguageToTex | m_ChangePanel>LangAsk m_ApplyPanelText>LangQuestion",
            "-Home/LangAsk | FileCtrl LoseChange | m_ChangePanel>LangAsk m_ApplyPanel2>LangDownload m_SuccessPanel>LangDone",
            "LangAsk/LangQuestion | Text",
            "-Home/LangDownload | DownloadAsset ChangeLanguage | m_DownloadPanel>LangDownload m_DownloadError>LangError m_DownloadSuccess:-LoadSuccess m_DownloadText>LangProgress",
            "LangDownload/LangProgress | Text",
            "Home/RankButton | UIAnim | m_WinPanel>Ranks",
            "-Home/Ranks",
            "Ranks/RankList | GetRankList shaco.ListView | m_MaxTime=30 m_List>RankList itemPrefab>RankRow content>RankList",
            "-RankList/RankRow | Image",
            "Ranks/MyRank | PlayerRank | m_txt>MyRankText*",
            "MyRank/MyRankText*4 | Text",
            "Ranks/WealthList | GetCoinList shaco.ListView | m_MaxTime=30 m_List>WealthList itemPrefab>WealthRow content>WealthList",
            "-WealthList/WealthRow | Image WealthData | m_Txt>WealthText* m_Head>WealthHead",
            "WealthRow/WealthText*3 | Text",
            "WealthRow/WealthHead | Image",
            "Ranks/MyCoin | PlayerCoinRank | m_txt>MyCoinText*",
            "MyCoin/MyCoinText*3 | Text",
            "-Panels/PanRun | PanRun BitInPanelManage EscBackMain | m_Bts:3 m_TextPrefabs>RunWinText",
            "RunWinText | Text",
            "PanRun/RunAcet | Text UIDataUpdate",
            "-Panels/AboutUs | AboutUS BitInPanelManage m_ESCBack | AboutUSObj>AboutPart*",
            "AboutUs/AboutPart*6",

            // account: panel 10 change password, panel 5 and the home's account-safety prompt
            "-Panels/ChangePassword | EscBackPre",
            "ChangePassword/CPForm | InputField LoginAndCreate PasswordPan SetLogin | m_Msg:Text m_Prefabs:Text m_Pos>ChangePassword",
            "-Panels/AccountSafe | EscBackMain",
            "Home/AccountSafeTip | AccountSafePanel | Btn>AccountSafe",

            // bag (outside the panels), panel 4 auction house, panel 17 tank assets
            // copies' templates: on, under an inactive holder, so the copies come out on
            "-BagPrefabs",
            "BagPrefabs/BagSlot | Slot | m_ChildObj>BagItemTip GoodsPrefab>BagGoods",
            "BagPrefabs/BagGoods | GoodsUI",
            "BagGoods/BagGoodsIcon | Image",
            "BagGoods/BagGoodsCount | Text",
            "BagGoods/BagGoodsName | Text",
            "BagPrefabs/BagBackPre",
            "BagPrefabs/TankCard | GetAssetDataByID | m_Number>TankCardNo m_Integral>TankCardPoints m_TextName>TankCardName m_Im>TankCardIcon m_Set>TankCardBadge",
            "TankCard/TankCardIcon | Image",
            "TankCard/TankCardNo | Text",
            "TankCard/TankCardPoints | Text",
            "TankCard/TankCardName | Text",
            "TankCard/TankCardBadge | Image",
            "BagPrefabs/AuctionSearchRow | SelectItemFind | m_MidPrice_Acet>SearchRowAcet m_MidPrice_Gold>SearchRowGold",
            "AuctionSearchRow/SearchRowAcet | Text",
            "AuctionSearchRow/SearchRowGold | Text",
            "BagPrefabs/AuctionMyRow | Image GetAuctionByIndex | m_AuctionCtl=MySell m_NameText>MyRowName m_Num>MyRowNum m_RemainTime>MyRowTime m_SellName>MyRowSeller m_UpPrice>MyRowPrice m_OutPrice>MyRowBuyOut",
            "AuctionMyRow/MyRowName | Text",
            "AuctionMyRow/MyRowNum | Text",
            "AuctionMyRow/MyRowTime | Text",
            "AuctionMyRow/MyRowSeller | Text",
            "AuctionMyRow/MyRowPrice | Text",
            "AuctionMyRow/MyRowBuyOut | Text",
            // the bag button (BagInter) and the bag: tabs items/tanks, the item tip and the tank detail with their sell buttons
            "Bag#BagInter | BagMove BagMoveAnim BagMoveCtl GetBagRequest | m_Bag>BagFrame m_KP>Knapsack",
            "-Knapsack#KnapsackPanel | KnapsackPanel GetCurID | childList>BagFrame",
            "Knapsack/BagFrame | CanvasGroup BagPanelManager | BagClose>Bag m_Toggle>BagTab0,BagTab1 Item>BagItems,BagTanks Pre_Slot>BagSlot Goods>BagItems DetilesPan>BagItemTip,DetailTank m_BackPre>BagBackPre m_NoItemTips>BagEmpty",
            "BagFrame/BagTab0 | Toggle",
            "BagTab0/BagTab0Bg | Image",
            "BagTab0/BagTab0Label | Text",
            "BagFrame/BagTab1 | Toggle",
            "BagTab1/BagTab1Bg | Image",
            "BagTab1/BagTab1Label | Text",
            "BagFrame/BagItems",
            "-BagFrame/BagTanks",
            "BagTanks/BagTankList | TankAssetManager | Pre_TankAsset>TankCard",
            "-BagFrame/BagEmpty",
            "-BagFrame/BagItemTip",
            "BagItemTip/BagTipBg",
            "BagItemTip/BagTipDesc",
            "BagTipDesc/BagTipText | Text",
            "BagItemTip/BagItemSell | BagToAuction",
            "-BagFrame/DetailTank",
            "DetailTank/DetailTankBg",
            "DetailTank/DetailTankDesc",
            "DetailTankDesc/DetailTankText | Text",
            "DetailTank/BagTankSell | BagToAuction",
            // panel 17 (back button and Escape): the owned tanks, and the tank's detail with its sell button
            "-Panels/TankAssets | BitInPanelManage EscBackMain",
            "TankAssets/TankAssetList | TankAssetManager | Pre_TankAsset>TankCard",
            "TankAssets/TankAssetData#TankAsset | TankAssetDataList | m_HopObj>TankHope",
            "-TankAssets/TankHope",
            "TankHope/TankHopeBg",
            "TankHope/TankHopeDesc",
            "TankHopeDesc/TankHopeText | Text",
            "TankHope/TankHopeSell | AssetToAuction",
            // panel 4 (back button; Escape through AuctionBack): list and my auctions tabs, search, a listing's page with the bid and buy-out windows, the sell page, the price trend
            "-Panels/Auction#AuctionManage | AuctionBack AuctionManage AuctionCtrl AuctionList AuctionHandle AuctionGuideInit BitInPanelManage | m_TextPrab:Text m_BuyPanel>AuctionBuy m_SellPanel>AuctionSell m_GoodsPriceDetail>AuctionPrice m_curListView>AuctionRow* m_curFindListView>AuctionFound* m_Obj>AuctionGuide myEvent>AuctionMine.UpdateView",
            "-Auction/AuctionGuide",
            "Auction/AuctionTabAll | Toggle MyAuctionToggle | m_MyPanel>AuctionMain m_OtherPanel>AuctionMine m_otherTog>AuctionTabMy",
            "Auction/AuctionTabMy | Toggle MyAuctionToggle | m_MyPanel>AuctionMine m_OtherPanel>AuctionMain m_otherTog>AuctionTabAll disState=true",
            "Auction/AuctionMain",
            "AuctionMain/AuctionFind | InputField FindCtrl | m_IF>AuctionFind m_HeadAuction>AuctionFindHead m_Mid>AuctionFindMid m_FindList>AuctionFoundList m_MainList>AuctionRows m_FindPanel>AuctionSearch",
            "AuctionMain/AuctionFindHead | Button SelectItem_Head",
            "AuctionMain/AuctionFindMid",
            "AuctionMain/AuctionRows",
            "-AuctionRows/AuctionRow*6 | Image GetAuctionByIndex | m_curIndex=#",
            "-AuctionMain/AuctionFoundList",
            "-AuctionFoundList/AuctionFound*4 | Image GetAuctionByIndex | m_AuctionCtl=Find m_curIndex=#",
            "-Auction/AuctionSearch | AuctionPeek",
            "AuctionSearch/AuctionSearchInput | InputField SearchCtrl | m_IF>AuctionSearchInput m_Prefabs>AuctionSearchRow m_Par>AuctionSearchRows m_Obj>AuctionNothing",
            "AuctionSearch/AuctionSearchRows",
            "-AuctionSearch/AuctionNothing",
            "-Auction/AuctionMine | MyAuctionList | m_MyPrefab>AuctionMyRow m_SellPar>AuctionMySell m_BuyPar>AuctionMyBuy",
            "AuctionMine/AuctionMySell",
            "AuctionMine/AuctionMyBuy",
            "-Auction/AuctionBuy | GoodsDetailManage AuctionPeek | m_Seletct=new m_HeadItem>AuctionBuyHead m_AuctionWin>AuctionBid m_FixedAuctionWin>AuctionBuyOut m_Par>AuctionMain m_curBt>AuctionBidBt m_maxBt>AuctionBuyOutBt",
            "AuctionBuy/AuctionBuyHead | SelectItem",
            "AuctionBuy/AuctionBidBt | Image Button",
            "AuctionBuy/AuctionBuyOutBt | Image Button",
            "-AuctionBuy/AuctionBid | Text MinPriceSetTxt AuctionPeek | m_Txt>AuctionBid",
            "-AuctionBuy/AuctionBuyOut | Text SetInfoStr AuctionPeek | m_Text>AuctionBuyOut",
            "-Auction/AuctionSell | SetAuction AuctionPeek | m_curAgu=new m_TankItemObj>AuctionSellTank m_GoodsItem>AuctionSellGoods",
            "-AuctionSell/AuctionSellTank | GetAssetDataByNumber",
            "-AuctionSell/AuctionSellGoods | GetAssetDataByNumber",
            "AuctionSell/AuctionSellNum | InputField SetSellNum | m_IF>AuctionSellNum",
            "-AuctionSell/AuctionSellConfirm | Text SetYesText AuctionPeek | m_Text>AuctionSellConfirm",
            "-Auction/AuctionPrice | SetDetailPrice AuctionPeek | m_AllText:10 m_Goods>AuctionPriceGoods m_Tank>AuctionPriceTank m_Line_Acet>AuctionLineAcet m_Line_Gold>AuctionLineGold",
            "-AuctionPrice/AuctionPriceGoods | SetItemDetail | m_AT=Goods",
            "-AuctionPrice/AuctionPriceTank | SetItemDetail | m_AT=Assets",
            "AuctionChart#OverlapCamera | Camera OverlapCamCtrl | m_Line_Acet>AuctionLineAcet m_Line_Gold>AuctionLineGold",
            "AuctionChart/AuctionLineAcet | LineRenderer",
            "AuctionChart/AuctionLineGold | LineRenderer",

            // panel 8 garages, panel 16 missions
            "-Panels/Garages | ESCGameToMain",
            "Garages/TankManage#TankManage | TankManage TankDataHandle | m_Garages>Garage* m_SuccessObj>GarageOpened*",
            "Garages/Garage*5 | GarageManage GaragebtFig | m_curIndex=# m_GarageIndex=# m_Anim:4 m_other>Mechanic# m_curBt>GarageCollect# m_End2>GarageAssetCard m_Tank>G#Tank0,G#Tank1,G#Tank2,G#Tank3,G#Tank4 m_Msg>GarageNoCoin m_JixieControl>MechTimer#",
            "-Garages/GarageOpened*5",
            "-Garages/GarageCollect*5 | Image PhotoTxt | m_garage=# m_spr:5",
            "Garages/MechTimer*5 | Image Button TimeTick | m_GarageIndex=# index=# m_Bt>MechTimer# m_spr:2 m_obj>Mechanic#",
            "Garages/GarageState*2 | Image GarageStateImage LibMaskCtrl | m_SprInt=# m_GarageIndex=# m_TextStateSpr:5 m_Mask>GarageLocked#",
            "Garages/GarageVirtual*2 | StartCloseVirtal | m_GarageIndex=#",
            "Garages/GarageBuilding | TxtTM | obj>GarageBuildingMark",
            "Garages/G0Car*5 | Button Image ButtonUnClick TickTextByTank | m_garageIndex=0 m_GarageIndex=0 m_curIndex=# m_index=# ImageLoad:5 m_obj>G0Picked#",
            "Garages/G1Car*5 | Button Image ButtonUnClick TickTextByTank | m_garageIndex=1 m_GarageIndex=1 m_curIndex=# m_index=# ImageLoad:5 m_obj>G1Picked#",
            "-Garages/G0Tank*5 | AssembleTank | m_curGarage=0 m_index=# m_obj:4",
            "-Garages/G1Tank*5 | AssembleTank | m_curGarage=1 m_index=# m_obj:4",
            "-Garages/CarDetail | DataGet CarConfiSet | m_Par>CarDetail m_System_Open>CarConfirm",
            "-Garages/CarConfirm | Image CloseHander | Obj>CarConfirm m_Anim>CarConfirm",
            "-Garages/GarageNoCoin | Image CloseHander | Obj>GarageNoCoin m_Anim>GarageNoCoin",
            "-Garages/GarageAssetCard | Image EndImage CloseHander | Obj>GarageAssetCard m_Anim>GarageAssetCard",
            "-Garages/GarageCoins | GoldPsMove",
            "Garages/GarageMove | GarageMoveControl ClickSpedd | m_UI_Pos:5 m_Msg>GarageEdgeTip m_Anims:2",
            "-Panels/Missions | ESCGameToMain",
            "Missions/KRManage | KRManage KRDataHandle KRSceneCtrl KRAudioCtrl | m_CCtrl>KRCar* m_Base>KRBase m_Ruins>KRRuins m_UpText>KRUpText m_KR_Camera>KRCamera m_NoCoin_Obj>KRNoCoin m_NoAcet_obj>KRNoAcet m_Click_Clip:5 m_Play_Clip:5",
            "Missions/KRCar*5 | CarControl | m_curState=STATIC_IN_LIBRARY m_KR_Camera>KRCamera m_Frame>KRFrame# m_Base_Light>KRLight# m_EndWin>KRShock",
            "Missions/KRPick*5 | Button Image BtShowCar | m_curIndex=# m_CarObj>KRPicked# m_Spr:3",
            "Missions/KRTime*5 | Image KR_Timetick | m_curIndex=#",
            "-Missions/KRCarDetail | CarMsgDataGet | m_Msg_Cost>KRCost",
            "-Missions/KRCost | SystemCostSet",
            "-Missions/KREndWin | Animator EndImaAnim | m_Anim>KREndWin m_SysCost>KRCost",
            "Missions/KRShock | Animator AnimEvent | m_Obj>KREndWin clip>CarShock.OpenEndWin",
            "Missions/KRIdle | HangUp | m_Obj>KRIdleSum",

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
            "Mail/MailList#Email | OpenEmail shaco.ListView | m_List>MailList itemPrefab>MailRow content>MailList EDel>MailDetail EAcc>MailAttach tip2>MailNone m_MsgPrefabs>MailTip",
            "-Mail/MailNone",
            "-Mail/MailDetail | GetEmialDetail | m_IndexID=new m_Detail>MailDetailText", "MailDetail/MailDetailText | Text",
            "-Mail/MailAttach | GetEmialDetail | m_IndexID=new m_Detail>MailAttachText m_Accessory>MailAttachList", "MailAttach/MailAttachText | Text", "MailAttach/MailAttachList | Text",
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
            "Lottery/LotteryAudio | AudioSource DR_AudioCtrl | m_AS>LotteryAudio m_AC:3",
            "-OtherPanel/CdkWin | CDK_Msg CDK_WindowManager CDK_ReciveMsg | obj_>MailTipLine m_Text>CdkFailText CDKErrorTip>CdkFailText Win>CdkInput,CdkSuccess,CdkFailure",
            "CdkWin/CdkInput", "-CdkWin/CdkSuccess", "-CdkWin/CdkFailure", "CdkFailure/CdkFailText | Text",
            "-OtherPanel/RenameWin | ID_Change IDChangeBTN | Tip>MailTipLine CHANG_Fee>RenameFee PAY_Fee>RenamePayFee FeeTip>RenameFeeTip",
            "RenameWin/RenameInput | ID_ChangeMsg | Tip>MailTipLine NewID_UPDATE>RenameNewName", "RenameInput/RenameNewName | Text", "RenameInput/RenameFee | Text",
            "-RenameWin/RenamePay", "RenamePay/RenamePayFee | Text",
            "-RenameWin/RenameRecharge", "RenameRecharge/RenameFeeTip | Text",

            // panel 9 wallet and the home's QR code, 7 recharge, 11 trade password, 18 real name; their windows
            // home: the wallet's QR code; the real-name gate, whose buttons call GetResultType 1 real name,
            // 2 tank assets, 3 wallet, 5 auction; m_Pass is the trade-password button it greys out until verified
            "Home/HomeQR | MainQRCode | m_Text>HomeQRShort m_RawImage>HomeQRImage m_QRText>HomeQRText",
            "-HomeQR/HomeQRShort | Text",
            "HomeQR/HomeQRImage | RawImage",
            "HomeQR/HomeQRText | Text",
            "Home/RealNameBt | RealNameType Image Button | m_Pass>WalletPassBt",
            "RealNameBt/RealNameBtMark",
            // the tip the wallet, trade-password and real-name scripts clone under WalletTips
            "WalletTip | Text",
            "WalletSmsTimer | SendCodeTimer | m_BackTime:3",
            // panel 9: page 0 (address, QR window, log slide-in), page 1 (transfer out: card, address, amount); the windows
            "-Panels/Wallet | WalletMSG WalletRecieveMsg WalletPanelManager TransPassJudge WalletClear WalletQR BitInPanelManage | Tips>WalletTip Tip>WalletTip m_Toggle>WalletAgreeBt M_Toggle>WalletAgree WalletPanel>WalletMain,WalletOut FirstPass>WalletFirstPass OpenWalletWin>WalletOpenWin NoMoney>WalletNoMoney SafeTip>WalletSafeTip TradePass>WalletTradePass MyCard>WalletCards MyCardPan>WalletCardPan Suc>WalletSuc MyQRCode>WalletQRWin QuaryMyTransPan>WalletHandled QuartMyTransPanAgain>WalletConfirm OpenItem>WalletCardBt m_Amount>WalletAmount m_Fee>WalletFee m_AllAmount>WalletTotal m_AmountTip>WalletRange TransOUTTips>WalletConfirmText QR_RawImage>WalletQRImage QRLoacation>WalletTarget MyLoacation>WalletAddress S_MyLoacation>WalletAddressFull",
            "Wallet/WalletMain | WalletWindowsSet ESC_WalletBackMain | SafeTips>WalletSafeTip FirstSet>WalletFirstPass TransAccTipInside>WalletTipIn TransAccTipOutside>WalletTipOut TransOut>WalletTradePass Mask>WalletMask Mask_>WalletMaskSet TransLog>WalletLogs TradeSucess>WalletSuc",
            "WalletMain/WalletAddress | Text",
            "WalletMain/WalletCopy | CopyLocation",
            "WalletMain/WalletPassBt | Query_Pass Image Button | HasPass>NoTradePassword",
            "-WalletMain/WalletQRWin | ESC_CurPan | Mask>WalletMask",
            "WalletQRWin/WalletQRImage | RawImage",
            "WalletQRWin/WalletAddressFull | Text",
            "-WalletMain/WalletLogs | WalletLogs ESC_TransLog",
            "-WalletLogs/WalletLog0 | GetAllDetiles",
            "WalletLog0/WalletLog0Icon | Image",
            "WalletLog0/WalletLog0Text*4 | Text",
            "-WalletLogs/WalletLog1 | GetAllDetiles",
            "WalletLog1/WalletLog1Icon | Image",
            "WalletLog1/WalletLog1Text*4 | Text",
            "-WalletLogs/WalletLog2 | GetAllDetiles",
            "WalletLog2/WalletLog2Icon | Image",
            "WalletLog2/WalletLog2Text*4 | Text",
            "-Wallet/WalletOut | S_WalletManager | m_Pass>WalletTradePass",
            "WalletOut/WalletTarget | InputField | m_TextComponent>WalletTargetText",
            "WalletTarget/WalletTargetText | Text",
            "WalletOut/WalletAmount | InputField | m_Placeholder>WalletAmountHint m_TextComponent>WalletAmountText",
            "WalletAmount/WalletAmountHint | Text",
            "WalletAmount/WalletAmountText | Text",
            "WalletOut/WalletRange | Text",
            "WalletOut/WalletFee | Text",
            "WalletOut/WalletTotal | Text",
            "WalletOut/WalletFeeRule | WalletDataRead Text | MinTrans>WalletAmount FeeTrans>WalletFeeRule",
            "WalletOut/WalletScan | ScanQRCoder",
            "WalletOut/WalletAlbum | AvatarSample",
            "WalletOut/WalletCardBt | Button",
            "WalletOut/WalletCardPan",
            "-WalletCardPan/WalletCards | WalletGetCard | m_Pre>WalletCard m_BackPre>WalletCardBack m_NoItemTips>WalletNoCard",
            "-WalletCards/WalletCard | GoodsUI",
            "WalletCard/WalletCardIcon | Image",
            "WalletCard/WalletCardText*2 | Text",
            "-WalletCard/WalletCardMark",
            "-WalletCards/WalletCardBack",
            "WalletOut/WalletSendBt | Button ButtonClick WalletClick",
            "-WalletOut/WalletTradePass",
            "WalletTradePass/WalletSms1 | PhoneCodeTimer PhoneCode Image Button | PhoneCodeExist=true m_PhoneCode>WalletSms1 m_CodeType=WalletTrans m_UnClick=1 m_backTime=60 m_curBt>WalletSms1 m_nText>WalletSms1Text m_spr:2",
            "WalletTradePass/WalletSms1Text | Text",
            "-WalletOut/WalletConfirm",
            "WalletConfirm/WalletConfirmText | Text",
            "-WalletOut/WalletHandled",
            "-WalletOut/WalletSuc",
            "-Wallet/WalletSafeTip",
            "WalletSafeTip/WalletAgree | Toggle ToggleStart | SafeTipConfirmBtn>WalletAgreeBt",
            "WalletSafeTip/WalletAgreeBt | Image Button",
            "-Wallet/WalletFirstPass",
            "WalletFirstPass/WalletSms0 | PhoneCodeTimer PhoneCode Image Button | PhoneCodeExist=true m_PhoneCode>WalletSms0 m_CodeType=WalletFirst m_UnClick=1 m_backTime=60 m_curBt>WalletSms0 m_nText>WalletSms0Text m_spr:2",
            "WalletFirstPass/WalletSms0Text | Text",
            "-Wallet/WalletOpenWin",
            "WalletOpenWin/WalletOpenBox",
            "WalletOpenBox/WalletOpenText*2 | Text",
            // panel 7: the coupon packages of the GetCoin table, the pay button (Coin) and the campaign badge
            "-Panels/Recharge | Coin Campaign BitInPanelManage | m_curObj>RechargeBadge",
            "Recharge/RechargeBadge | Image",
            "Recharge/Coupon*6 | GetCoinByJson Image | m_index=# m_Sprs=acet m_UpText>CouponCount# m_DownText>CouponPrice# m_66Image>Coupon66#",
            "Recharge/CouponCount*6 | Text",
            "Recharge/CouponPrice*6 | Text",
            // panel 11: the trade password reset with an SMS code
            "-Panels/TradePassword | PassChange BitInPanelManage | m_Pre>WalletTip",
            "TradePassword/TradePassSms | PhoneCodeTimer PhoneCode Image Button | PhoneCodeExist=true m_PhoneCode>TradePassSms m_CodeType=ForgetTrans m_UnClick=1 m_backTime=60 m_curBt>TradePassSms m_nText>TradePassSmsText m_spr:2",
            "TradePassword/TradePassSmsText | Text",
            // panel 18: the real-name form, the ID photos' picker, the uploading/result window
            "-Panels/RealName | RealNameWriteEnd HttpMsgBack RealNameClickLimit Button BitInPanelManage | Msg>WalletTip m_Loading>RealNameLoading SucPan>RealNameLoading",
            "-RealName/RealNameLoading",
            "RealNameLoading/RealNameLoadingIcon",
            "RealNameLoading/RealNameLoadingText | Text",
            "RealName/RealNamePhotos | AvatarSample",
            // OtherPanel windows 1 (no trade password) and 4 (real-name state: 0 verified, 1 not yet, 2 under review,
            // 3 rejected); window 0, unused, keeps RealNameWin at OtherPanel's child 4, where RealNameType finds it
            "-OtherPanel/OtherWin0",
            "-OtherPanel/NoTradePassword",
            "-OtherPanel/RealNameWin | RealNamePanelManager",
            "-RealNameWin/RealNameTip*4",

        },
        ["ReLoad"] = new[] {
            "ReLoad | MainSceneReload CloseBattle | m_LoadPanel:-GameManage",
        },
    };

    /// <summary>
    /// Where FindType looks for component types: the game scripts' assembly is found through
    /// VersionCode, the engine's through GameObject and the UI components' through Text. Wire and
    /// AddWatch also use GameAsm to stop walking a script's base classes once they reach engine
    /// types.
    /// </summary>
    static readonly Assembly GameAsm = typeof(VersionCode).Assembly, EngineAsm = typeof(GameObject).Assembly, UiAsm = typeof(Text).Assembly;
    /// <summary>
    /// Instance fields of any visibility. The walkers add DeclaredOnly and climb the base classes
    /// themselves, because a type's GetField does not return private fields declared in its base
    /// classes.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The objects the scene's scripts hold (GameObject fields and arrays: panels, tips, windows), by "Script.field", with the state they had once the scene was on.</summary>
    public static readonly List<Watched> Watch = new List<Watched>();
    /// <summary>
    /// Label is "Script.field", or "Script.field[i]" for an array element. Script is the
    /// component's own type even when a base class declares the field. On is the object's own
    /// active flag at the moment it was recorded, so later states can be compared against it.
    /// </summary>
    public sealed class Watched { public string Label; public GameObject Go; public bool On; }

    /// <summary>Makes the scene's entry objects: all of them first (inactive), then turns them on in table order.</summary>
    public static void Build(string scene)
    {
        // A scene with no lines only logs a warning: nothing is made and Watch is left as it is.
        if (!Table.TryGetValue(scene, out var lines)) { Debug.LogWarning("Player: scene " + scene + " has no entry objects"); return; }
        // Every object this build makes, in creation order, with the active state it should end
        // with. Objects made for ':' settings and blank objects for unknown names are added here
        // too, so they are wired and turned on with the rest.
        var made = new List<(GameObject go, bool on)>();
        // Maps names to this scene's objects, for parent lookups and references. Starred lines add
        // name0, name1..., so the flat names must be unique within a scene; a later line with the
        // same name replaces the entry.
        var named = new Dictionary<string, GameObject>();
        // Settings with '>' wait here until every line has been made, so a line may refer to one
        // that comes after it, as VersionCode refers to VersionError.
        var refs = new List<(GameObject go, string set)>();
        foreach (var line in lines)
        {
            // part[0] is the name with its marks, part[1] the components and part[2] the settings;
            // the last two may be missing.
            var part = line.Split('|').Select(s => s.Trim()).ToArray();
            var nameTag = part[0].Split('#');
            // A tagged line whose tag an existing object already carries, such as the Socket kept
            // through scene loads, is skipped whole: nothing is made and its name never enters
            // named.
            if (nameTag.Length > 1 && GameObject.FindGameObjectWithTag(nameTag[1]) != null) continue;
            // The leading '-' only decides the final active state, which is read again below from
            // nameTag[0]; the name itself is kept without it.
            string name = nameTag[0].TrimStart('-');
            int slash = name.LastIndexOf('/'), star = name.IndexOf('*');
            // The parent is looked up by the text before the last slash, so it must be an earlier
            // line of the same scene. "Home/Points" takes the object made for "Home"; a parent not
            // yet made makes the indexer throw.
            GameObject parent = slash < 0 ? null : named[name.Substring(0, slash)];
            name = name.Substring(slash + 1);
            // For "Garages/Garage*5" the name is now "Garage*5" and count is 5. star was measured
            // on the full name, so only whether it is negative is used here, and the star's
            // position is found again on the shortened name.
            int count = star < 0 ? 1 : int.Parse(name.Substring(name.IndexOf('*') + 1));
            for (int k = 0; k < count; k++)
            {
                // Copies get the index appended to the base name: Garage0 to Garage4.
                string n = star < 0 ? name : name.Substring(0, name.IndexOf('*')) + k;
                // Every object is made inactive. The wanted state (true unless the line starts
                // with '-') is stored in made and applied only after all wiring is done.
                var go = Make(n, part.Length > 1 ? part[1].Split(' ') : new string[0], made, !nameTag[0].StartsWith("-"));
                // Copies are registered under their indexed names; the starred name itself is
                // never a key.
                named[n] = go;
                // Every copy of a line goes under the same parent. With false as the second
                // argument, the child keeps its local position values rather than its world
                // position.
                if (parent != null) go.transform.SetParent(parent.transform, false);
                // Every copy of a starred line gets the same tag.
                if (nameTag.Length > 1) go.tag = nameTag[1];
                // Each setting has '#' replaced by the copy's index before use. On Garage*5,
                // "m_curIndex=#" becomes 0 to 4, "m_other>Mechanic#" names Mechanic0 to Mechanic4,
                // and "G#Tank0" in copy 2 becomes G2Tank0. On a line without a star, k is 0.
                // Settings with '>' are deferred; all others are written at once.
                foreach (var set in part.Length > 2 ? part[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0])
                    if (set.Contains('>')) refs.Add((go, set.Replace("#", k.ToString())));
                    else Set(go, set.Replace("#", k.ToString()), made);
            }
        }
        // References resolve in line order. A name with no line of its own is made blank by its
        // first mention, and later mentions share that object.
        foreach (var (go, set) in refs) Refer(go, set, named, made);
        // Every MonoBehaviour, including those on objects made for ':' settings, gets its
        // remaining engine references filled before Wire runs. All of this happens while every
        // object is still inactive.
        foreach (var (go, _) in made) foreach (var c in go.GetComponents<MonoBehaviour>()) { Engine.FillBlankReferences(c); Wire(c, made); }
        // Objects are turned on in creation order, which follows the table. A parent line comes
        // before its children, and an object made for one of a line's ':' settings comes right
        // after that line's object. Objects from lines marked '-' stay off.
        foreach (var (go, on) in made) if (on) go.SetActive(true);
        // Recording happens after activation, so On holds each object's state once the scene has
        // been turned on, including whatever changed while that happened.
        foreach (var (go, _) in made) foreach (var c in go.GetComponents<MonoBehaviour>()) AddWatch(c);
    }

    /// <summary>
    /// Records each GameObject one component holds in the fields its game classes declare. Build
    /// calls it once for every MonoBehaviour it made.
    /// </summary>
    static void AddWatch(Component c)
    {
        // Drops entries whose object now compares equal to null before adding new ones. It runs
        // for every component, so the list is pruned many times in one build.
        Watch.RemoveAll(w => w.Go == null);
        // Null fields and null array elements are not recorded. An object held by several fields
        // gets one entry per field.
        void Add(string label, GameObject g) { if (g != null) Watch.Add(new Watched { Label = label, Go = g, On = g.activeSelf }); }
        // Walks the script's own class and its base classes only while they belong to the game
        // assembly, so fields declared by engine base classes are never listed.
        for (var t = c.GetType(); t != null && t.Assembly == GameAsm; t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                string label = c.GetType().Name + "." + f.Name;
                // The check is on the field's current value: only a GameObject or a GameObject[]
                // is watched, so a List of objects or a component field is not.
                if (f.GetValue(c) is GameObject g) Add(label, g);
                else if (f.GetValue(c) is GameObject[] a) for (int i = 0; i < a.Length; i++) Add(label + "[" + i + "]", a[i]);
            }
    }

    /// <summary>
    /// Creates the object inactive and adds the components while it is off. The wanted state goes
    /// into made, and Build turns the object on later. An empty component list gives a plain
    /// object.
    /// </summary>
    static GameObject Make(string name, IEnumerable<string> comps, List<(GameObject, bool)> made, bool on)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        // Empty entries come from doubled spaces in the component column and are skipped.
        // Components are added in the order written.
        foreach (var n in comps.Where(n => n != "")) go.AddComponent(FindType(n));
        made.Add((go, on));
        return go;
    }

    /// <summary>
    /// Search order: the game assembly by the exact name (so a namespaced script is written in
    /// full, as shaco.ListView), then shaco.ListView's assembly, then UnityEngine.UI.name, then
    /// UnityEngine.name. "Text" reaches UnityEngine.UI.Text and "Camera" UnityEngine.Camera unless
    /// a game type of that name exists. A name found nowhere throws.
    /// </summary>
    static Type FindType(string n) =>
        GameAsm.GetType(n) ?? typeof(shaco.ListView).Assembly.GetType(n) ?? UiAsm.GetType("UnityEngine.UI." + n) ?? EngineAsm.GetType("UnityEngine." + n) ?? throw new ArgumentException("Player: no script " + n);

    /// <summary>
    /// Writes one '=' or ':' setting into the first component, in GetComponents order, that has the
    /// field. Other components with a field of the same name are left alone, unlike in Refer.
    /// </summary>
    static void Set(GameObject go, string set, List<(GameObject, bool)> made)
    {
        int i = set.IndexOfAny(new[] { '=', ':' });
        string name = set.Substring(0, i), val = set.Substring(i + 1);
        FieldInfo f = null; Component owner = null;
        foreach (var c in go.GetComponents<Component>())
            if ((f = FieldOf(c.GetType(), name)) != null) { owner = c; break; }
        // A field named in the table that no component on the object has stops the build with an
        // exception.
        if (f == null) throw new ArgumentException("Player: no field " + name + " on " + go.name);
        object v;
        // For '=' values: "@Transaction" loads that TextAsset through AssetLoad.ABXmlFile; "new"
        // calls the field type's parameterless constructor; enum fields parse the member name, as
        // in m_AT=Goods. Anything else converts with the invariant culture, so "MaxTime=3" becomes
        // 3 in the field's type and "m_RegiBt=true" becomes a bool.
        if (set[i] == '=')
            v = val.StartsWith("@") ? AssetLoad.ABXmlFile.LoadAsset<TextAsset>(val.Substring(1))
              : val == "new" ? Activator.CreateInstance(f.FieldType)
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
            // Otherwise the value lists components: "m_XmlLoad:-XmlDownload" makes an inactive
            // object named m_XmlLoad holding XmlDownload. That object gets no parent and no entry
            // in named, so only this field reaches it.
            bool on = !val.StartsWith("-");
            var obj = Make(name, val.TrimStart('-').Split('+'), made, on);
            // A GameObject field takes the object itself. Any other field takes the object's
            // component of the field's type, which is null if none of the listed components has
            // that type.
            v = f.FieldType == typeof(GameObject) ? obj : (object)obj.GetComponent(f.FieldType);
        }
        f.SetValue(owner, v);
    }

    /// <summary>field>A,B*: the table's objects by name (B* is B0, B1..), or blank inactive ones for names with no line; set on
    /// every component of the object that has the field.</summary>
    static void Refer(GameObject go, string set, Dictionary<string, GameObject> named, List<(GameObject, bool)> made)
    {
        // The field name is the text before '>'; everything after it is the target list.
        string name = set.Substring(0, set.IndexOf('>'));
        // "clip>CarShock.OpenEndWin" adds the pair (CarShock, OpenEndWin) to the object's Animator
        // events; the 5 skips "clip>". The object must carry an Animator.
        if (name == "clip") { go.GetComponent<Animator>().events.Add(new KeyValuePair<string, string>(set.Substring(5, set.IndexOf('.') - 5), set.Substring(set.IndexOf('.') + 1))); return; }
        // Every component with a field of that name is an owner and receives the value, so one
        // reference line can fill the same field on several scripts of one object.
        var owners = go.GetComponents<Component>().Select(c => (c, FieldOf(c.GetType(), name))).Where(x => x.Item2 != null).ToList();
        if (owners.Count == 0) throw new ArgumentException("Player: no field " + name + " on " + go.name);
        // When the first owner's field is a UnityEvent, the targets are methods and Listen handles
        // them; no other owner is written in that case.
        if (owners[0].Item2.FieldType == typeof(UnityEngine.Events.UnityEvent)) { Listen(owners[0].c, owners[0].Item2, set.Substring(name.Length + 1), named); return; }
        var objs = new List<GameObject>();
        foreach (var n in set.Substring(name.Length + 1).Split(','))
            if (n.EndsWith("*")) for (int k = 0; named.TryGetValue(n.TrimEnd('*') + k, out var o); k++) objs.Add(o);
            else objs.Add(named.TryGetValue(n, out var o) ? o : (named[n] = Make(n, new string[0], made, false)));
        foreach (var (owner, f) in owners)
        {
            // t is the type each target is converted to: the element type for an array or List<T>,
            // otherwise the field's own type.
            bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
            var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : list ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
            // A GameObject field takes the object, a Transform-typed field its transform, and any
            // other type its component of that type, or null where the object has none.
            var vals = objs.Select(o => t == typeof(GameObject) ? o : typeof(Transform).IsAssignableFrom(t) ? o.transform : (object)o.GetComponent(t)).ToArray();
            // A single field takes only the first target; "m_Dp>ServerList" sets the Dropdown on
            // ServerList.
            if (!f.FieldType.IsArray && !list) { f.SetValue(owner, vals[0]); continue; }
            var a = Array.CreateInstance(t, vals.Length);
            Array.Copy(vals, a, vals.Length);
            // A List<T> is built from the array through List's constructor that takes a
            // collection; an array field gets the array itself. Either replaces any earlier value
            // of the field.
            f.SetValue(owner, list ? Activator.CreateInstance(f.FieldType, a) : a);
        }
    }

    /// <summary>event>A.Method,B.Method: the event calls those methods of the table's objects A, B (as the Inspector wires it).</summary>
    static void Listen(Component owner, FieldInfo f, string targets, Dictionary<string, GameObject> named)
    {
        // An event already on the field is kept and the new listeners are added to it; a null
        // field gets a new event.
        var ev = (UnityEngine.Events.UnityEvent)f.GetValue(owner) ?? new UnityEngine.Events.UnityEvent();
        foreach (var t in targets.Split(','))
        {
            // Each target is Object.Method. The object part is looked up in named, so it must be
            // one of this scene's names.
            int dot = t.IndexOf('.');
            // Uses the first MonoBehaviour on that object, in component order, with a public
            // parameterless method of that name. First throws when none has one.
            var m = named[t.Substring(0, dot)].GetComponents<MonoBehaviour>()
                .Select(c => (c, c.GetType().GetMethod(t.Substring(dot + 1), Type.EmptyTypes))).First(x => x.Item2 != null);
            // m is declared inside the loop, so each listener keeps its own component and method;
            // the call passes no arguments.
            ev.AddListener(() => m.Item2.Invoke(m.c, null));
        }
        f.SetValue(owner, ev);
    }

    static FieldInfo FieldOf(Type t, string name)
    {
        // Searches the type and then its base classes one at a time, with DeclaredOnly so private
        // fields of base classes are found too, and stops before MonoBehaviour or Component. The
        // most derived declaration of a name wins.
        for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            var f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        // A null result makes Set and Refer throw when no component has the field; Refer also uses
        // it to drop components that lack it.
        return null;
    }

    static object Blank(Type t, string name)
    {
        // Value types get their default: zero, false or an all-default struct.
        if (t.IsValueType) return Activator.CreateInstance(t);
        // A blank GameObject is made inactive. None of the blanks made here go into made, so Build
        // neither wires them nor turns them on.
        if (t == typeof(GameObject)) { var g = new GameObject(name); g.SetActive(false); return g; }
        // A Transform comes from a new object; its active state is whatever the engine gives a new
        // GameObject.
        if (typeof(Transform).IsAssignableFrom(t)) return new GameObject(name).transform;
        // Any other component type gets its own new object holding only that component.
        if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name).AddComponent(t);
        // A Sprite is cut from a new 4x4 texture, covering all of it, with its pivot at the
        // origin, and named after the array slot.
        if (t == typeof(Sprite)) { var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); s.name = name; return s; }
        if (t == typeof(string)) return "";
        if (t == typeof(AudioClip)) return new AudioClip { name = name };
        // A ':N' array whose element type is none of the above stops the build.
        throw new ArgumentException("Player: can't make a blank " + t.Name);
    }

    /// <summary>Null serialized references to game scripts get the scene's (or a kept) object holding that script.</summary>
    static void Wire(Component c, List<(GameObject go, bool)> made)
    {
        // Walks the fields declared by the script's game-assembly classes, the same way AddWatch
        // does.
        for (var t = c.GetType(); t != null && t.Assembly == GameAsm; t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                // Only serialized fields (public or [SerializeField]) that are writable and still
                // null are touched. Values written by the table or by FillBlankReferences are
                // kept.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null) continue;
                // Only fields whose type is a component from the game assembly are wired here; all
                // other fields are skipped.
                if (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.Assembly != GameAsm) continue;
                // First choice is this build's objects in made order, found even while they are
                // still inactive. Otherwise the first matching component from FindObjectsOfType is
                // used, which is the only source for a script that no object of this build
                // carries. On Main, a null SocketManage field gets the component on the
                // SocketManage line.
                var v = made.Select(m => m.go.GetComponent(f.FieldType)).FirstOrDefault(x => x != null)
                        ?? UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(x => f.FieldType.IsInstanceOfType(x));
                // When neither source has one, the field stays null.
                if (v != null) f.SetValue(c, v);
            }
    }
}
