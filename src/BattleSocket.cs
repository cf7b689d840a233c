/*
 * Maintains one TCP connection to the game gateway and moves messages across it in both
 * directions. StartConnect opens the socket with a five-second wait and, if the wait succeeds,
 * keys the send encoder and starts a background thread running ReceiveSocket. That thread reads
 * raw chunks, RecevicePackage cuts them into length-prefixed frames and carries any incomplete
 * tail in m_Bytes to the next read, and CreatePackage decodes each frame and routes it by message
 * ID into shared singletons and queues. SendMessage serialises, encodes and frames outgoing
 * objects on the caller's thread. Closed tears the connection down and clears cached game data,
 * and ReSet replaces the receive decoder and drops any leftover partial frame.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using CellEncryptTemp.Tools;
using UnityEngine;
using System.Net;

public class BattleSocket
{
    /// <summary>
    /// Used by both the receive thread and SendMessage; Closed sets it to null, so SendMessage
    /// copies it to a local first.
    /// </summary>
    public Socket clientSocket = null;
    private Converter m_converter = null;
    /// <summary>
    /// Set to true as soon as the connect wait returns, whether the connection succeeded or timed
    /// out.
    /// </summary>
    public bool m_GoEnd = false;
    public Thread m_thread = null;
    /// <summary>
    /// Static, so every instance shares it; each constructor overwrites it with
    /// Application.persistentDataPath.
    /// </summary>
    static public string m_Path = null;
    /// <summary>
    /// Async result of the most recent BeginConnect, kept after StartConnect returns.
    /// </summary>
    public IAsyncResult result;
    /// <summary>
    /// The send encoder is only created in StartConnect after a successful connect wait, while the
    /// receive decoder below is created in the constructor and again in ReSet.
    /// </summary>
    public PacketSecurity m_ATSend = null;
    public PacketSecurity m_ATRece = null;

    //接收数据报文的拼接
    public byte[] m_bys;
    /// <summary>
    /// Count of leftover bytes copied into m_Bytes at the end of the last RecevicePackage call.
    /// </summary>
    private int m_Index = 0;//剩余的下标
    private ushort m_Length = 0;
    /// <summary>
    /// Incomplete frame tail from the previous chunk, prepended to the next chunk; null when the
    /// last chunk ended exactly on a frame boundary.
    /// </summary>
    private byte[] m_Bytes = null;

    public BattleSocket()
    {
        m_Path = Application.persistentDataPath;
        m_converter = new Converter();
        // The receive decoder exists from construction, so frames can be decoded as soon as a
        // receive thread starts.
        m_ATRece = new PacketSecurity();
        m_ATRece.SetSecurityKey(256, SecurityCode.szSecurityRecvKey);
    }
    /// <summary>
    /// Swaps in a freshly keyed receive decoder and discards any half frame held from an earlier
    /// connection, so the next connection's first frame is not joined to old bytes.
    /// </summary>
    public void ReSet()
    {
        m_ATRece = new PacketSecurity();
        m_ATRece.SetSecurityKey(256, SecurityCode.szSecurityRecvKey);
        m_Bytes = null;//上次连接剩下的半个报文
    }
    public void StartConnect()
    {
        IPEndPoint iP;
        // Server types 1 and 5 resolve a host name, and every other type connects to the literal
        // IP string from the login result.
        if (JFSocket.m_serverType == 1)
        {
            IPAddress[] iPA = Dns.GetHostAddresses("game-gateway.example");
            iP = new IPEndPoint(iPA[0], JFSocketInfo.Ins.m_LReInfo.m_nGWPort);
            // The socket family follows the first resolved address, so an IPv6 result gets an IPv6
            // socket; only iPA[0] is ever tried.
            if (iPA[0].AddressFamily == AddressFamily.InterNetwork)
            {
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            else
            {
                clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }
        }else if (JFSocket.m_serverType == 5)
        {
 
            IPAddress[] iPA = Dns.GetHostAddresses("ipv6-gateway.example");
            iP = new IPEndPoint(iPA[0], JFSocketInfo.Ins.m_LReInfo.m_nGWPort);
            if (iPA[0].AddressFamily == AddressFamily.InterNetwork)
            {
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            else
            {
                clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }
        }
        else
        {
            // This branch is IPv4 only, and IPAddress.Parse throws on a malformed address string
            // before any socket call is made.
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPAddress ip = IPAddress.Parse(JFSocketInfo.Ins.m_LReInfo.m_strGWIP);
            iP = new IPEndPoint(ip, JFSocketInfo.Ins.m_LReInfo.m_nGWPort);
        }
        
        // ConnectCallback is empty; completion is observed only through the wait handle on the
        // next line.
        result = clientSocket.BeginConnect(iP, ConnectCallback, clientSocket);//创建连接
        // Blocks the caller for up to 5000 ms. True only means the attempt finished, not that it
        // connected: a refused connect still takes the else branch, and the receive thread then
        // finds Connected false and raises EVENTID_NETWORK_ERROR.
        bool ok = result.AsyncWaitHandle.WaitOne(5000, true);
        m_GoEnd = true;
        if (!ok)
        {
            Closed();
            Debug.Log("connect Time Out");
        }
        else
        {
            // The thread is marked background so it does not keep the process alive, and the send
            // encoder is keyed before the thread starts.
            m_thread = new Thread(ReceiveSocket);
            m_ATSend = new PacketSecurity();
            m_ATSend.SetSecurityKey(256, SecurityCode.szSecuritySendKey);
            m_thread.IsBackground = true;
            m_thread.Start();
        }
    }
    private void ConnectCallback(IAsyncResult asyncConnect)
    {
    }
    //接受数据
    void ReceiveSocket()
    {
        Socket UseSocket = clientSocket;
        bool bContinue;
        if (UseSocket != null)
            bContinue = true;
        else
            bContinue = false;        
        // Each pass blocks in Receive. The loop ends on a closed peer, an exception or a lost
        // connection, and every exit reaches Closed on this same thread, which is why Closed skips
        // aborting the current thread.
        while (bContinue)
        {
            // When the connection is gone, the error event is raised and the socket is closed
            // here, and Closed after the loop runs as well.
            if (!clientSocket.Connected)
            {
                Debug.Log("Failed to clientSocket server");
                StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_NETWORK_ERROR, 0));
                clientSocket.Close();
                break;
            }
            try
            {
                // A fresh 4096-byte buffer on each pass; only the first read bytes hold data,
                // which is why read is passed on as the length.
                byte[] bytes = new byte[4096];
                //阻塞接受消息
                int read = clientSocket.Receive(bytes);

                // Receive returns 0 when the peer has shut the connection down, so a zero read
                // ends the loop.
                if (read <= 0)
                {
                    //不接收空包
                    Debug.Log("i < 0  " + bytes.Length);
                    break;
                }
                if (bytes.Length > 2)
                {
                    RecevicePackage(bytes, read);
                }
                else
                {
                    Debug.Log("length is not > 2");
                    break;
                }
            }
            catch (Exception e)
            {
                Debug.Log("Failed to clientSocket error" + e.ToString());
                break;
            }
        }
        Closed();
    }
    #region 报文拼接
    /// <summary>
    /// Each frame is a 2-byte length that counts the header itself, followed by the encoded body.
    /// For example, a 10-byte chunk holding one 6-byte frame and the start of a 9-byte frame
    /// dispatches the first 4-byte body, then keeps the remaining 4 bytes in m_Bytes because 9 &gt;
    /// 4.
    /// </summary>
    void RecevicePackage(byte[] bytes,int readLength)
    {
        int Count;//文长度 
        int Now_Index = 0;//计算当前下标

        byte[] JoinedBytes;//拼接的数组
        // Leftover bytes go first, so a frame split across two Receive calls is rebuilt in order
        // before any parsing.
        if (m_Bytes != null)//处理拼接
        {
            int len = m_Bytes.Length;
            JoinedBytes = new byte[len + readLength];
            Array.Copy(m_Bytes, 0, JoinedBytes, 0, len);
            Array.Copy(bytes, 0, JoinedBytes, len, readLength);
            m_Bytes = null;
        }
        else
        {
            JoinedBytes = new byte[readLength];
            Array.Copy(bytes, 0, JoinedBytes, 0, readLength);
        }
        
        //拿到总消息最大长度
        Count = JoinedBytes.Length;
        while(true)
        {
            // With fewer than 2 bytes left even the length header is incomplete, so the bytes are
            // saved for the next read. Zero remaining bytes produces an empty array.
            if (Count - Now_Index < 2)
            {
                m_Index = Count - Now_Index;
                m_Bytes = new byte[m_Index];
                Array.Copy(JoinedBytes, Now_Index, m_Bytes, 0, m_Index);
                break;
            }
            byte[] LengthBytes = new byte[2];
            Array.Copy(JoinedBytes, Now_Index, LengthBytes, 0,2);
            // BitConverter reads the header in the host's byte order, and SendMessage writes it
            // the same way.
            ushort Lenth = BitConverter.ToUInt16(LengthBytes, 0);
            // The whole frame has not arrived yet, so the rest, header included, is kept and
            // re-parsed once more data is prepended.
            if(Lenth > (Count-Now_Index))
            {
                m_Index = Count - Now_Index;
                m_Bytes = new byte[m_Index];
                Array.Copy(JoinedBytes, Now_Index, m_Bytes, 0, m_Index);
                break;
            }
            else
            {
                // The body excludes the 2 header bytes; Lenth is still passed because
                // CreatePackage derives the body size as length - 2.
                byte[] Pare_Bytes = new byte[Lenth-2];
                Array.Copy(JoinedBytes, Now_Index + 2,Pare_Bytes, 0, Lenth - 2);
                Now_Index += Lenth;
                CreatePackage(Pare_Bytes, Lenth);
                // When the chunk ends exactly on a frame boundary, the loop stops with m_Bytes
                // still null and nothing is carried over.
                if (Now_Index >= Count)
                    break;
            }         
        }
    }


    #endregion

    #region 解析报文信息
    /// <summary>
    /// Runs on the receive thread. It decodes one frame body and stores the parsed object in the
    /// singleton, static field or queue that matches its message ID, for other code to pick up.
    /// </summary>
    void CreatePackage(byte[] bytes,int length)
    {
        //对报文进行解码
        byte[] destMsgData = new byte[length - 2];
        // Decodes length - 2 bytes, which is the full body handed over by RecevicePackage.
        m_ATRece.Decode(bytes, (uint)(length - 2), destMsgData);
        // The first two decoded bytes hold the message ID, read as signed and then cast to ushort
        // so IDs above 32767 compare correctly.
        ushort packageID = (ushort)BitConverter.ToInt16(destMsgData, 0);//拿到消息ID
        PrintSocketLog("CP2", "" + packageID + " ");
        if (packageID == 42001)
        {
            BattleSocketMsg.Ins.m_BRL = m_converter.ByteToBatLogin(destMsgData, destMsgData.Length);
            BattleSocketMsg.Ins.m_BRL.m_usPacketSize = (ushort)length;
            BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.LOGIN_ROLE);
        }
        else if (packageID == 42003)
        {
            BattleSocketMsg.Ins.m_BRCI = m_converter.ByteToBatBRC(destMsgData);
            BattleSocketMsg.Ins.m_BRCI.m_usPacketSize = (ushort)length;
            BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.CREATE_ACCOUNT);
        }
        else if (packageID == 42004)
        {
            BattleReceviceAttribute tmp = m_converter.ByteToBatBRA(destMsgData);
            // Attribute changes are appended to the accumulated list instead of replacing it.
            for (int i = 0; i < tmp.m_listAttr.Count; ++i)
            {
                BattleSocketMsg.Ins.m_BRA.m_listAttr.Add(tmp.m_listAttr[i]);
            }
            BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.ATTRCHANGE);
        }
        else if (packageID == 42017)
        {
            BattleReceviceAuctionGoods AuctionResult = m_converter.ByteToBRAG(destMsgData);
            AuctionMessage.GetIns().m_queBRAG.Enqueue(AuctionResult);
        }
        else if (packageID == 42018)
        {
            BattleReceviceAuctionList AuctionResult = m_converter.ByteToBRAGL(destMsgData);
            // Handle type 4 only refreshes the locked amounts on PeopleData; every other type is
            // queued for the auction code.
            if (AuctionResult.m_btHandleType == 4)
            {
                PeopleData.GetInstance().m_LockedAcet_U = AuctionResult.m_dwAcetLock;
                PeopleData.GetInstance().m_LockedAcet_Point = AuctionResult.m_dwAcetLockPoint;
                PeopleData.GetInstance().m_LockedGold = AuctionResult.m_dwGoldLock;
            }
            else
            {
                AuctionMessage.GetIns().m_queBRAL.Enqueue(AuctionResult);
            }
        }
        else if (packageID == 42005)
        {
            BattleSocketMsg.Ins.m_BREL = m_converter.ByteToBatBREL(destMsgData);
            BattleSocketMsg.Ins.m_BREL.m_usPacketSize = (ushort)length;
            BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.ENTER_LOBBY);
        }
        else if (packageID == 42011)//系统公告
        {
            BattleReceviceSystemMsg tmp = m_converter.ByteToBRSM(destMsgData);
            // Announcements are appended at the end, while chat from 42014 is inserted at the
            // front.
            SystemIns.GetInstance().m_queMsg.Add(tmp);
        }
        else if (packageID == 42006)
        {
            ReceviceGameInfo tmp = m_converter.ByteToBGI(destMsgData);
            tmp.m_usPacketSize = (ushort)length;


            
            // Types 0–6 go to m_queRGI, 7–10 to m_krRGI, 11, 12 and 14 add vehicles, 13 removes
            // them, and 100 and above go to the error queue; types 15–99 are dropped.
            if (tmp.m_btUpdateType >= 0 && tmp.m_btUpdateType <= 6)
                TankData.GetInstance().m_queRGI.Enqueue(tmp);
            else if (tmp.m_btUpdateType >= 7 && tmp.m_btUpdateType <= 10)
                TankData.GetInstance().m_krRGI.Enqueue(tmp);

            else if (tmp.m_btUpdateType == 12 || tmp.m_btUpdateType == 11 ||
                tmp.m_btUpdateType == 14)
            {
                for (int i = 0; i < tmp.m_Len_VehicleList; i++)
                {
                    // Each vehicle value is split in decimal: the last four digits give the tank
                    // number and the rest the academy ID. For example, 1230042 gives academy 123
                    // and tank 42, and the full value is kept as the asset id.
                    string tempstr = "" + tmp.m_VehicleList[i] + "";
                    uint id;
                    uint.TryParse(tempstr,out id);
                    string tempacademyIDstr = tempstr.Substring(0, tempstr.Length - 4);
                    string temptankstr = tempstr.Substring(tempstr.Length - 4, 4);
                    int tempacademyIDint;
                    int.TryParse(tempacademyIDstr, out tempacademyIDint);
                    int temptankint;
                    int.TryParse(temptankstr, out temptankint);
                    sAsset tempAsset = new sAsset(id, tempacademyIDint, temptankint);
                    PeopleData.GetInstance().m_VehicleList.AddAsset(tempAsset);
                }
            }
            else if(tmp.m_btUpdateType == 13)
            {
                // Same decoding as the add branch, but each asset is removed from the vehicle
                // list.
                for (int i = 0; i < tmp.m_Len_VehicleList; i++)
                {
                    string tempstr = "" + tmp.m_VehicleList[i] + "";
                    uint id;
                    uint.TryParse(tempstr, out id);
                    string tempacademyIDstr = tempstr.Substring(0, tempstr.Length - 4);
                    string temptankstr = tempstr.Substring(tempstr.Length - 4, 4);
                    int tempacademyIDint;
                    int.TryParse(tempacademyIDstr, out tempacademyIDint);
                    int temptankint;
                    int.TryParse(temptankstr, out temptankint);
                    sAsset tempAsset = new sAsset(id, tempacademyIDint, temptankint);
                    PeopleData.GetInstance().m_VehicleList.DeleteAsset(tempAsset);
                }
            }
            else if (tmp.m_btUpdateType >= 100)
                TankData.GetInstance().m_errorRGI.Enqueue(tmp);
        }
        else if (packageID == 42007)
        {
            BattleSocketMsg.Ins.m_BRAL = m_converter.ByteToBRAL(destMsgData);
            BattleSocketMsg.Ins.m_BRAL.m_usPacketSize = (ushort)length;
            // Only handle types 100 and 101 are copied into PeopleData, as the role log and the
            // day log; the full result stays in BattleSocketMsg either way.
            if (BattleSocketMsg.Ins.m_BRAL.m_btHandleType == 100)
            {
                PeopleData.GetInstance().m_BRAL.m_Len_RoleLog = BattleSocketMsg.Ins.m_BRAL.m_Len_RoleLog;
                PeopleData.GetInstance().m_BRAL.m_vecRoleLog = BattleSocketMsg.Ins.m_BRAL.m_vecRoleLog;
            }
            else if (BattleSocketMsg.Ins.m_BRAL.m_btHandleType == 101)
            {
                PeopleData.GetInstance().m_BRAL.m_Len_DayLog = BattleSocketMsg.Ins.m_BRAL.m_Len_DayLog;
                PeopleData.GetInstance().m_BRAL.m_vecDayLog = BattleSocketMsg.Ins.m_BRAL.m_vecDayLog;
            }
        }
        else if (packageID == 42008)
        {
            BattleRecevicePing tmp = m_converter.ByteToBRP(destMsgData);
            // Type 0 only records the time value for the client's own latency figure; any other
            // type is queued as a PING event.
            if (tmp.m_btHandleType == 0)
            {
                PanelManage.m_PingCode = tmp.m_dwTime;//客户端自己的延迟计算
            }
            else
                BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.PING);
        }
        else if (packageID == 42009)
        {
            BattleReceviceMail tmp = m_converter.ByteToBRM(destMsgData);
            if (tmp.m_btByte == 2)
            {
                lock (PeopleData.GetInstance().m_BRM.m_vecEmail)   // OpenEmail sorts this list on the main thread
                for (int i = 0; i < tmp.m_vecEmail.Count; ++i)
                {
                    bool have = false;
                    // Linear scan: a received mail counts as already present only when both its ID
                    // and its type match. Types 1 and 2 are merged the same way.
                    foreach (var onetmp in PeopleData.GetInstance().m_BRM.m_vecEmail)
                    {
                        if (onetmp.m_objID.m_dwID == tmp.m_vecEmail[i].m_objID.m_dwID && onetmp.m_objID.m_btType == tmp.m_vecEmail[i].m_objID.m_btType)
                        {
                            have = true;
                        }
                    }
                    if (!have)
                    {
                        PeopleData.GetInstance().m_BRM.m_vecEmail.Add(tmp.m_vecEmail[i]);
                    }
                }
            }
            else if (tmp.m_btByte == 1)
            {
                lock (PeopleData.GetInstance().m_BRM.m_vecEmail)
                for (int i = 0; i < tmp.m_vecEmail.Count; ++i)
                {
                    bool have = false;
                    foreach (var onetmp in PeopleData.GetInstance().m_BRM.m_vecEmail)
                    {
                        if (onetmp.m_objID.m_dwID == tmp.m_vecEmail[i].m_objID.m_dwID && onetmp.m_objID.m_btType == tmp.m_vecEmail[i].m_objID.m_btType)
                        {
                            have = true;
                        }
                    }
                    if (!have)
                    {
                        PeopleData.GetInstance().m_BRM.m_vecEmail.Add(tmp.m_vecEmail[i]);
                    }
                }
            }
            else if (tmp.m_btByte == 3)
            lock (PeopleData.GetInstance().m_BRM.m_vecEmail)   // GetEmialDetail reads the detail under it: the id is written before the content
            {
                PeopleData.GetInstance().m_BRM.m_btStatus = tmp.m_btStatus;
                PeopleData.GetInstance().m_BRM.m_dwResult = tmp.m_dwResult;
                PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_objID = tmp.m_sttEmailInfo.m_objID;
                // Capped at 12 because mm_objAccess has 12 slots, so the copy loop below stays in
                // range.
                PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_btAccessorySize =
                    tmp.m_sttEmailInfo.m_btAccessorySize > 12 ? (byte)12 : tmp.m_sttEmailInfo.m_btAccessorySize;
                PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_dwAccessoryShowBox = tmp.m_sttEmailInfo.m_dwAccessoryShowBox;
                PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_dwTime = tmp.m_sttEmailInfo.m_dwTime;
                PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_strContent = tmp.m_sttEmailInfo.m_strContent;
                for (int i = 0; i < PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_btAccessorySize; ++i)
                {
                    PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[i] = tmp.m_sttEmailInfo.mm_objAccess[i];
                }
                // Marks the matching list entry with the returned status after the detail fields
                // have been written.
                PeopleData.GetInstance().SetEmailToOpen(tmp.m_sttEmailInfo.m_objID, tmp.m_btStatus);
            }
            else if (tmp.m_btByte == 4)
            {

                PeopleData.GetInstance().m_BRM.m_btStatus = tmp.m_btStatus;
                PeopleData.GetInstance().m_BRM.m_dwResult = tmp.m_dwResult;
                PeopleData.GetInstance().m_BRM.m_objEmailID = tmp.m_objEmailID;
                PeopleData.GetInstance().SetEmailToOpen(tmp.m_objEmailID, tmp.m_btStatus);
                OpenEmail.m_AccessoryResult = tmp.m_dwResult;
                OpenEmail.m_AccessoryEmailID = tmp.m_objEmailID;
                // Result and email ID are stored in statics before the queue entry is added, so a
                // reader of the entry sees both.
                OpenEmail.m_EmailInfoQueue.Enqueue(EmailStatus.EmailAccessory);
            }
        }

        else if (packageID == 42010)
        {
            BattleSocketMsg.Ins.m_BRTM = m_converter.ByteToBRTM(destMsgData);
            // The wallet handle type is cast directly to RecieveWalletInfo and queued.
            BattleSocketMsg.Ins.m_Msg_RWI.Enqueue(
                (RecieveWalletInfo)BattleSocketMsg.Ins.m_BRTM.m_btHandleType);
        }
        else if (packageID == 42012)
        {
            BattleReceviceGift GiftCDK = m_converter.ByteToBRGC(destMsgData);
            // Values 0–6 are queued as gift-code results, 7, 8 and 12 block the lottery, 15 checks
            // every code state, and anything else opens the lottery and queues the message.
            if (GiftCDK.m_btValue >= 0 && GiftCDK.m_btValue <= 6)
                SetGifeCode.m_GetValue.Enqueue((GifeCodeReceType)GiftCDK.m_btValue);
            else if ((GiftCDK.m_btValue == 7) ||
            (GiftCDK.m_btValue == 8) || (GiftCDK.m_btValue == 12))
            {
                StartDrawReward.m_StartOpen = false;//不能开启抽奖
                Debug.Log("Lottert False");
            }
            else if (GiftCDK.m_btValue == 15)
            {
                // With type 15, one code in state 7, 8 or 12 keeps the lottery closed and the
                // message is not queued.
                bool itrue = true;
                for (int i = 0; i < GiftCDK.m_ListGiftCodeState.Count; ++i)
                {
                    if (GiftCDK.m_ListGiftCodeState[i].dwGiftCodeState == 7u ||
                    GiftCDK.m_ListGiftCodeState[i].dwGiftCodeState == 8u || GiftCDK.m_ListGiftCodeState[i].dwGiftCodeState == 12u)
                    {
                        StartDrawReward.m_StartOpen = false;//全开的开启中有不能开启的 不能开启抽奖
                        itrue = false;
                    }
                }
                if (itrue)
                {
                    StartDrawReward.m_StartOpen = true;
                    StartDrawReward.m_QueGift.Enqueue(GiftCDK);
                }
                
            }
            else
            {
                Debug.Log("Lottert True");
                StartDrawReward.m_StartOpen = true;
                StartDrawReward.m_QueGift.Enqueue(GiftCDK);
            }

        }
        else if (packageID == 42013)
        {
            PrintSocketLog("ReceviceRepeated", "" + packageID + "");
            BattleSocketMsg.Ins.m_BRCIM = m_converter.ByteToBRCIM(destMsgData);
            // The result byte is cast straight to the ID-change enum and overwrites any earlier
            // value.
            BattleSocketMsg.Ins.m_Msg_IC = (ID_Change.ChangeIDMsg)BattleSocketMsg.Ins.m_BRCIM.m_bResult;
           
            PrintSocketLog("ByteToClass", "" + BattleSocketMsg.Ins.m_BRCIM.m_bResult + "");
        }
        else if(packageID == 42015)
        {
            BattleRecieveCDKMsg tmp = m_converter.ByteToBCDK(destMsgData);
            // Result 0 marks the player as activated; the message is queued whatever the result.
            if(tmp.m_bResult == 0)
            {
                PeopleData.GetInstance().m_isActive = true;
            }
            CDK_ReciveMsg.m_QueenCDK.Enqueue(tmp);
        }
        else if(packageID == 42014)
        {
            BattleReceviceChat tmp = m_converter.ByteToBRC(destMsgData);
            // Chat is wrapped as a system message with event type 100, carrying the chat text in
            // the role-name field.
            BattleReceviceSystemMsg Nomal = new BattleReceviceSystemMsg();
            Nomal.m_btEventType = 100;
            Nomal.m_strEventRoleName = tmp.m_strChatMsg;
            SystemIns.GetInstance().m_queMsg.Insert(0, Nomal);
        }
        else if(packageID == 42016)
        {
            RecieveBagMsg tmp = m_converter.ByteToRBM(destMsgData);
            PeopleData.GetInstance().m_BagItem.AddSlotByMsg(tmp);
            Debug.Log("背包卡种类" + tmp.map_length);
        }
        else if (packageID == 42019)
        {
            RecieveUpdateBagMsg tmp = m_converter.ByteToRUBM(destMsgData);
            // Only result 4 changes the bag; any other result is discarded.
            if(tmp.dwResult == 4u)
            {
                PeopleData.GetInstance().m_BagItem.UpdateSlotByMsg(tmp);
            }
        }

        else
        {
            // Unknown IDs are logged and the frame is discarded.
            Debug.Log("ID Error");
        }
    }
    #endregion
    //发送数据-敏感
    public void SendMessage(object obj, BattleSockeInfo type)
    {
        Socket clientSocket = this.clientSocket;//接收线程的Closed会同时置空字段,用本地引用
        if (clientSocket == null || !clientSocket.Connected)
        {
            Debug.Log("Send Error Connected is end");
            if (clientSocket != null)
                clientSocket.Close();
            return;
        }
        try
        {
            // The converter's output starts with a 2-byte slot that is dropped here. Only the
            // bytes after it are encoded, and a new length header is written in front.
            byte[] bytes = m_converter.BattleObjectToByte(obj, type);
            ushort Length = (ushort)bytes.Length;
            byte[] srcMsgDatas = new byte[Length - 2];
            Array.Copy(bytes, 2, srcMsgDatas, 0, srcMsgDatas.Length);
            byte[] destMsgDatas = new byte[Length - 2];
            m_ATSend.Encode(srcMsgDatas, (uint)srcMsgDatas.Length, ref destMsgDatas);//加密数据
            // Length counts the header too, matching what RecevicePackage expects. For example, a
            // 10-byte serialised message sends a header of 10 plus 8 encoded bytes.
            byte[] lengthBytes = BitConverter.GetBytes(Length);
            byte[] dataAll = new byte[lengthBytes.Length + destMsgDatas.Length];
            Array.Copy(lengthBytes, 0, dataAll, 0, lengthBytes.Length);
            Array.Copy(destMsgDatas, 0, dataAll, lengthBytes.Length, destMsgDatas.Length);
            IAsyncResult result = clientSocket.BeginSend(dataAll, 0, Length, SocketFlags.None, sendCallback, clientSocket);
            // Waits up to 5000 ms for the send. A timeout closes only the socket, not Closed, so
            // cached game data stays until the receive thread exits.
            bool ok = result.AsyncWaitHandle.WaitOne(5000, true);
            if (!ok)
            {
                clientSocket.Close();
                Debug.Log("Time Out!");
            }
            else
            { }
        }
        catch (Exception msg)
        {
            // Errors are logged and swallowed, so the caller gets no sign that the message was not
            // sent.
            Debug.Log("Send message error" + msg);
        }
    }
    private void sendCallback(IAsyncResult asyncResult)
    {
    }


    /// <summary>
    /// Can be called from the receive thread, from StartConnect on timeout, or by other code.
    /// Cached vehicle, tank and message data are cleared first, and it still runs when clientSocket
    /// is already null.
    /// </summary>
    public void Closed()
    {
        Debug.Log("BattleSocket Closed");
        PrintSocketLog("BattleSokcet Closed", "Closed");
        TankData.GetInstance().QueueClear();
        PeopleData.GetInstance().m_VehicleList.m_VehicleList.Clear();
        BattleSocketMsg.Ins.ClearMsg();
        // A graceful shutdown is tried only on a connected socket; an unconnected one is just
        // closed.
        if (clientSocket != null && clientSocket.Connected)
        {
            try
            {
                clientSocket.Shutdown(SocketShutdown.Both);
                clientSocket.Disconnect(true);
                clientSocket.Close();
            }catch(Exception ex)
            {
                Debug.Log(ex);
            }
        }
        else if (clientSocket != null)
            clientSocket.Close();//未连上的也要释放
        // Nulling the field makes later SendMessage calls stop at their null check.
        clientSocket = null;
        // the receive thread ends by itself when it calls this; aborting it from two threads at once crashes Mono
        if (m_thread != null && m_thread != Thread.CurrentThread)
        {
            m_thread.Abort();
        }
    }

    #region 打印报文到本地
    /// <summary>
    /// Builds a "DD-HH:MM:SS:mmm" stamp; day 5 at 14:03:09.042 gives "05-14:03:09:042".
    /// </summary>
    public static string GetSystemTime()
    {

        int H = DateTime.Now.Hour;//具体时间
        int M = DateTime.Now.Minute;
        int S = DateTime.Now.Second;
        int D = DateTime.Now.Day;//具体时间
        int MS =  DateTime.Now.Millisecond;
        return string.Format("{0:D2}-{1:D2}:{2:D2}:{3:D2}:{4:D3}",D,H,M,S,MS);
    }
    public static void PrintSocketLog(string names, string content)
    {
    }
    /// <summary>
    /// Maps game-info update types 0–6 to Chinese log labels; any other code gets the error label.
    /// </summary>
    public static string ReturnGameInfoType(int code)
    {
        switch (code)
        {
            case 0:
                return ("-登陆游戏消息状态刷新-");
            case 1:
                return ("-开启仓库消息-");
            case 2:
                return ("-物品机械臂开启消息-");
            case 3:
                return ("-购买车辆成功-");
            case 4:
                return ("-道具时间到达-");
            case 5:
                return ("-载具创建成功-");
            case 6:
                return ("-领取奖励成功-");
            default:
                return ("-错误的游戏消息类型-");
        }
    }

    #endregion


}
