using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System;
using System.Collections.Generic;

/// <summary>
/// Client of the rank server, used by GetRankList (rank type 8) and GetCoinList (rank type 9).
/// Like JFSocket, each connection carries one request and one reply and then closes. Frames are a
/// u16 length that counts itself followed by the body, with no encryption.
/// </summary>
public class RankSocket
{
	/// <summary>
	/// The rank server's port on the host chosen by JFSocket.m_serverType.
	/// </summary>
	public static int m_RankPort = 20003;

	private static RankSocket m_Ins;

	public static RankSocket Ins
	{
		get
		{
			if (m_Ins == null)
			{
				m_Ins = new RankSocket();
			}
			return m_Ins;
		}
	}

	/// <summary>
	/// The last daily points ranking (rank type 8).
	/// </summary>
	public ReceviceRank m_RR = new ReceviceRank();

	/// <summary>
	/// The last ACET wealth ranking (rank type 9).
	/// </summary>
	public ReceviceRank m_RR2 = new ReceviceRank();

	/// <summary>
	/// Which list has a new reply (RANK or COIN), NULL when none. The UI polls it and puts back
	/// NULL once it has shown the list; a second reply that arrives meanwhile waits its turn, so
	/// two lists on one page both get theirs.
	/// </summary>
	public RankInfo m_Rank
	{
		get
		{
			lock (m_Ready)
			{
				return m_Ready.Count > 0 ? m_Ready.Peek() : RankInfo.NULL;
			}
		}
		set
		{
			lock (m_Ready)
			{
				if (value == RankInfo.NULL)
				{
					if (m_Ready.Count > 0)
					{
						m_Ready.Dequeue();
					}
				}
				else if (!m_Ready.Contains(value))
				{
					m_Ready.Enqueue(value);
				}
			}
		}
	}

	readonly Queue<RankInfo> m_Ready = new Queue<RankInfo>();

	Socket m_Socket;
	Converter m_converter = new Converter();

	/// <summary>
	/// The rank server's address for the current server type: the same hosts JFSocket uses.
	/// </summary>
	static IPAddress GetAddress()
	{
		switch (JFSocket.m_serverType)
		{
			case 1: return Dns.GetHostAddresses("ace.gameserver.example")[0];
			case 5: return Dns.GetHostAddresses("ipv6test.gameserver.example")[0];
			case 2: return IPAddress.Parse("192.168.1.25");
			case 3: return IPAddress.Parse("192.168.1.19");
			case 4: return IPAddress.Parse("192.168.1.8");
			case 6: return IPAddress.Parse("192.168.1.110");
			default: return IPAddress.Parse("127.0.0.1"); //7 本机
		}
	}

	/// <summary>
	/// Opens a connection for the next request and starts its receive thread. Does nothing while
	/// an unused connection is open.
	/// </summary>
	public void StartConnect()
	{
		if (m_Socket != null)
		{
			return;
		}
		m_Socket = Connect();
	}

	Socket Connect()
	{
		Socket s = null;
		try
		{
			IPAddress ip = GetAddress();
			s = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			IAsyncResult iar = s.BeginConnect(new IPEndPoint(ip, m_RankPort), null, s);
			if (!iar.AsyncWaitHandle.WaitOne(5000, true) || !s.Connected)
			{
				Debug.Log("Rank connect failed");
				s.Close();
				return null;
			}
			s.EndConnect(iar);
			s.ReceiveTimeout = 10000;
			Socket mine = s;
			Thread thread = new Thread(() => ReceiveSocket(mine));
			thread.IsBackground = true;
			thread.Start();
			return s;
		}
		catch (Exception e)
		{
			Debug.Log("Rank connect error " + e.Message);
			if (s != null)
			{
				s.Close();
			}
			return null;
		}
	}

	/// <summary>
	/// Sends one rank request (14 bytes, its length already filled in by the packet) on the open
	/// connection, which then belongs to that request. A request sent while the connection is
	/// already used gets a connection of its own.
	/// </summary>
	public void SendMessage(RankSendPacket packet)
	{
		Socket s = m_Socket;
		m_Socket = null;
		if (s == null || !s.Connected)
		{
			s = Connect();
		}
		if (s == null)
		{
			return;
		}
		try
		{
			byte[] bytes = m_converter.RankSendToByte(packet);
			s.Send(bytes);
		}
		catch (Exception e)
		{
			Debug.Log("Rank send error " + e.Message);
			s.Close();
		}
	}

	/// <summary>
	/// Reads until one whole frame has arrived, stores it, then closes the connection.
	/// </summary>
	void ReceiveSocket(Socket s)
	{
		byte[] buf = new byte[65536];
		int have = 0;
		try
		{
			while (true)
			{
				int n = s.Receive(buf, have, buf.Length - have, SocketFlags.None);
				if (n <= 0)
				{
					break;
				}
				have += n;
				if (have < 2)
				{
					continue;
				}
				int size = BitConverter.ToUInt16(buf, 0);
				if (size < 4)
				{
					Debug.Log("Rank invalid packet size " + size);
					break;
				}
				if (have >= size)
				{
					byte[] body = new byte[size - 2];
					Array.Copy(buf, 2, body, 0, size - 2);
					SetRank(m_converter.ByteToRR(body));
					break;
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("Rank receive error " + e.Message);
		}
		if (m_Socket == s)
		{
			m_Socket = null;
		}
		s.Close();
	}

	/// <summary>
	/// Keeps the reply by its rank type and tells the UI which list changed.
	/// </summary>
	void SetRank(ReceviceRank rr)
	{
		if (rr.m_btRankType == 9)
		{
			m_RR2 = rr;
			PeopleData.GetInstance().m_CoinRR = rr;
			m_Rank = RankInfo.COIN;
		}
		else if (rr.m_btRankType == 8)
		{
			m_RR = rr;
			PeopleData.GetInstance().m_RR = rr;
			m_Rank = RankInfo.RANK;
		}
		else
		{
			Debug.Log("Rank type unknown " + rr.m_btRankType);
		}
	}
}
