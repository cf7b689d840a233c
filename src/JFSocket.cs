/*
 * Connects a TCP client to a game server picked by the static m_serverType and exchanges
 * length-prefixed, encoded packets with it. StartConnect blocks up to five seconds for the
 * connect. On success it starts a background thread in ReceiveSocket, which hands the bytes it
 * reads to SplitPackage. SplitPackage decodes them with m_Rece, reads the packet type and stores
 * the converted reply and a state in the shared JFSocketInfo singleton. SendMessage encodes with
 * m_Send using the framing SplitPackage reads, and failures are raised as EVENTID_NETWORK_ERROR
 * through StateEventMgr.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System;

public class JFSocket 
{
	/// <summary>
	/// Read only by StartConnect, so a change takes effect on the next connect made while no socket
	/// is held.
	/// </summary>
	public static int m_serverType=1; //1 外网
	Socket clientSocket;
	protected string m_serverIp="203.0.113.10";
	protected int m_servrtPort=20001;
	Converter  m_converter;
	public PacketSecurity m_Send;
	public PacketSecurity m_Rece;
	public Thread m_thread;
	/// <summary>
	/// Loop flag of ReceiveSocket: set true before each receive thread starts, and cleared by
	/// SplitPackage once a recognized reply is stored.
	/// </summary>
	public bool m_End;
	protected IPV4ToIPV6 m_IPV4ToIPV6;
	public JFSocket()
	{
		m_End = true;
		m_converter = new Converter ();
		m_Send = new PacketSecurity ();
		m_Send.SetSecurityKey (256, SecurityCode.szSecuritySendKeyAT);
		m_Rece = new PacketSecurity ();
		m_Rece.SetSecurityKey (256, SecurityCode.szSecurityRecvKeyAT);

		m_IPV4ToIPV6=new IPV4ToIPV6();
	}
	/// <summary>
	/// Does nothing while clientSocket is set. Types 1 and 5 resolve a host name through DNS, use
	/// the first address and create the socket in its family. Every other type connects to the
	/// address and family that GetIPType yields. All branches build the endpoint with the literal
	/// port 20001.
	/// </summary>
	public void StartConnect()
	{
		if(clientSocket==null)
		{
			AddressFamily type;
			if(m_serverType==1)
				m_serverIp="203.0.113.10";
			else if(m_serverType==2)
				m_serverIp="192.168.1.25";
			else if(m_serverType==3)
				m_serverIp="192.168.1.19";
			else if(m_serverType==4)
				m_serverIp="192.168.1.8";
			else if(m_serverType==5)
				m_serverIp="203.0.113.11";
			else if(m_serverType==6)
				m_serverIp="192.168.1.110";
			else if(m_serverType==7)
				m_serverIp="127.0.0.1"; //本机
			string ipAdress;
			m_IPV4ToIPV6.GetIPType(m_serverIp,m_servrtPort.ToString(),out ipAdress,out type);
			if(m_serverType==5)
			{
				System.Net.IPAddress[] address=System.Net.Dns.GetHostAddresses("ipv6test.gameserver.example");
				IPEndPoint iPEndPoint5=new IPEndPoint(address[0],20001);
				if(address[0].AddressFamily==AddressFamily.InterNetwork)
				{
					clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); 
				}
				else
				{
					clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp); 
				}
				// ConnectCallback is empty; the outcome is seen only through the wait below and
				// the Connected check.
				IAsyncResult iarConnect = clientSocket.BeginConnect(iPEndPoint5, ConnectCallback, clientSocket);  
				// Blocks the caller for up to 5000 ms. On timeout or a refused connect the socket is closed and
				// NETWORK_ERROR is dispatched. On success a background receive thread starts.
				bool success = iarConnect.AsyncWaitHandle.WaitOne(5000, true);   
				if (!success || !clientSocket.Connected)
				{  
					Closed();
					Debug.Log("connect Time Out");
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_NETWORK_ERROR,0));
				}
				else   
				{  
					// Re-armed here because SplitPackage clears it after a reply; without this, a
					// reconnect's thread would leave its loop at once.
					m_End=true;
					this.m_thread=new Thread(ReceiveSocket);
					m_thread.IsBackground=true;
					m_thread.Start();
				}  
			}
			else if(m_serverType==1)
			{
				System.Net.IPAddress[] address=System.Net.Dns.GetHostAddresses("ace.gameserver.example");
				IPEndPoint iPEndPoint=new IPEndPoint(address[0],20001);
				if(address[0].AddressFamily==AddressFamily.InterNetwork)
				{
					clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); 
				}
				else
				{
					clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp); 
				}
				IAsyncResult iarConnect = clientSocket.BeginConnect(iPEndPoint, ConnectCallback, clientSocket);  
				bool success = iarConnect.AsyncWaitHandle.WaitOne(5000, true);   
				if (!success || !clientSocket.Connected)
				{  
					Closed();
					Debug.Log("connect Time Out");
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_NETWORK_ERROR,0));
				}
				else   
				{  
					m_End=true;
					this.m_thread=new Thread(ReceiveSocket);
					m_thread.IsBackground=true;
					m_thread.Start();
				}  
				
			}
			else
			{
				IPAddress ipAddress=IPAddress.Parse(ipAdress);
				IPEndPoint iPEndPoint=new IPEndPoint(ipAddress,20001);
				clientSocket = new Socket(type, SocketType.Stream, ProtocolType.Tcp); 
				IAsyncResult iarConnect = clientSocket.BeginConnect(iPEndPoint, ConnectCallback, clientSocket);  
				bool success = iarConnect.AsyncWaitHandle.WaitOne(5000, true);   
				if (!success || !clientSocket.Connected)
				{  
					Closed();
					Debug.Log("connect Time Out");
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_NETWORK_ERROR,0));
				}
				else   
				{  
					m_End=true;
					this.m_thread=new Thread(ReceiveSocket);
					m_thread.IsBackground=true;
					m_thread.Start();
				}  
			}
		}
	}
	/// <summary>
	/// Left empty: StartConnect learns the outcome by blocking on the wait handle and reading
	/// Connected.
	/// </summary>
	void ConnectCallback(IAsyncResult asyncConnect)
	{   
	}
	/// <summary>
	/// Runs on the background thread. It polls Available and spins until bytes are buffered, reads
	/// once, hands the data to SplitPackage and leaves the loop. A dropped connection, a zero-byte
	/// read or an exception closes the socket and ends the loop too. Every exit runs Closed, which
	/// clears clientSocket, so SendMessage reports a network error until StartConnect runs again.
	/// </summary>
	void ReceiveSocket()
	{
		while (m_End)
		{
			if(clientSocket !=null)
			{
				if (!clientSocket.Connected)
				{
					Debug.Log("Failed to clientSocket server");
					clientSocket.Close();
					break;
				}
				try
				{
					if(clientSocket.Available <= 0)
					{
						continue;
					}
					byte[] result =new byte[4096];
					// Receive returns whatever is buffered, up to 4096 bytes, so one read may hold
					// part of a packet or more than one; SplitPackage looks only at the first.
					int i = clientSocket.Receive(result); 
					if(i <= 0)
					{
						Debug.Log("i < 0  " + result.Length);
						clientSocket.Close();
						break;
					}
					if(result.Length>2)
					{
						byte[] received = new byte[i];
						Array.Copy(result, 0, received, 0, i);
						SplitPackage(received);
						break;
					}
					else
					{
						Debug.Log("length is not > 2");
						break;
					}
				}
				catch (Exception e)
				{
					Debug.Log("Failed to clientSocket error" + e);
					clientSocket.Close();
					Debug.Log("Loop Stop2");
					break;
				}
			}
			else
				break;
		}
		Closed();

	}
	/// <summary>
	/// Splits the package.
	/// </summary>
	/// <param name="bytes">Bytes.</param>
	void SplitPackage(byte[] bytes)
	{
		// Set even when the packet is then rejected.
		JFSocketInfo.Ins.isRecevice = true;

		if (bytes == null || bytes.Length < 2)
		{
			Debug.Log("packet too short");
			return;
		}
		// Frame layout: a two-byte length in machine byte order that counts itself, then size-2
		// encoded bytes. For example, 12 bytes read with a length of 10 give an 8-byte body from
		// offsets 2 to 9, and the last 2 bytes are dropped.
		byte[] sizes = new byte[2];
		Array.Copy(bytes,0,sizes,0,2);
		ushort size=(ushort)BitConverter.ToInt16(sizes,0);
		// Below 4 the decoded body could not hold the two-byte type; above the bytes read the
		// packet is incomplete.
		if (size < 4 || size > bytes.Length)
		{
			Debug.Log("invalid packet size " + size);
			return;
		}
		byte[] receBytes=new byte[size-2];

        byte[] getRecevicebytes = new byte[size - 2];
        Array.Copy(bytes, 2, getRecevicebytes, 0,size-2);
		m_Rece.Decode(getRecevicebytes, (uint)size-2, receBytes);

		// Types other than the three below leave JFSocketInfo's reply fields and m_End untouched.
		ushort sort=(ushort)BitConverter.ToInt16(receBytes,0);

        if (sort == 23001)
        {
            JFSocketInfo.Ins.m_LReInfo = this.m_converter.ByteToLogin(receBytes, receBytes.Length);
            JFSocketInfo.Ins.m_LReInfo.m_usPacketSize = size;
            // A login-type reply while a registration is pending sets m_regTrue and keeps the
            // state at REGISTER.
            if (JFSocketInfo.Ins.m_Info == SockeInfo.REGISTER)
            {
                JFSocketInfo.Ins.m_regTrue = true;
                JFSocketInfo.Ins.m_Info = SockeInfo.REGISTER;
            }
            else
            {
                JFSocketInfo.Ins.m_Info = SockeInfo.LOGIN;
            }
            m_End = false;
        }
        else if (sort == 23002)
        {
            JFSocketInfo.Ins.m_regTrue = false;
            JFSocketInfo.Ins.m_RReInfo = this.m_converter.ByteToRegister(receBytes, receBytes.Length);
            JFSocketInfo.Ins.m_RReInfo.m_usPacketSize = size;
            JFSocketInfo.Ins.m_Info = SockeInfo.REGISTER;
            m_End = false;
        }
        else if (sort == 23003)
        {
            JFSocketInfo.Ins.m_CPaInfo = this.m_converter.ByteToCP(receBytes, receBytes.Length);
            JFSocketInfo.Ins.m_CPaInfo.m_usPacketSize = size;
            JFSocketInfo.Ins.m_Info = SockeInfo.FORGET_PASSWORD;
            m_End = false;
        }

    }
	/// <summary>
	/// Sends the message.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="type">Type.</param>
	public void SendMessage(object obj, SockeInfo type)
	{
		// A missing socket reports an error without reconnecting. A disconnected one is closed but
		// stays in the field, so StartConnect will not replace it until Closed runs.
		if(clientSocket==null)
		{
			StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_NETWORK_ERROR,0));
			return;
		}
		if (!clientSocket.Connected)  
		{
			Debug.Log("Send Error Connected is end");
			StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_NETWORK_ERROR,0));
			if(clientSocket!=null)
			{
				clientSocket.Close ();
			}
			return ;
		}
		try
		{
			// The converter's first two bytes are replaced by the real length, and only the rest
			// is encoded. A 10-byte output sends a length of 10 followed by 8 encoded bytes.
			byte[] getByte = m_converter.SomeObjetToByte(obj,type);

			if(type==SockeInfo.CHANGE_PASSWORD||type==SockeInfo.FORGET_PASSWORD)
			{ 
				Debug.Log("TrueChange");
			}
			ushort size=(ushort)getByte.Length;

            byte[] getSendbytes = new byte[(size - 2)];

            Array.Copy(getByte, 2, getSendbytes, 0, getSendbytes.Length);

			byte[] sendBytes = new byte[size-2];
            m_Send.Encode(getSendbytes, (uint)getSendbytes.Length, ref sendBytes);

            // Recording REGISTER before sending lets SplitPackage tell a login-type reply to a
            // registration apart from a plain login.
            if(type==SockeInfo.REGISTER)
			{
				JFSocketInfo.Ins.m_Info=type;
			}


			byte[] getSizes=BitConverter.GetBytes(size);

			byte[] total=new byte[getSizes.Length+sendBytes.Length];
			Array.Copy(getSizes,0,total,0,getSizes.Length);
			Array.Copy(sendBytes,0,total,getSizes.Length,sendBytes.Length);
			// Waits up to five seconds; on timeout the socket is closed but kept in the field.
			// Exceptions, including ones from the converter, are only logged.
			IAsyncResult iarSend = clientSocket.BeginSend(total, 0, size, 0, sendCallback, clientSocket);
			bool success = iarSend.AsyncWaitHandle.WaitOne(5000, true); 
			if (!success)
			{
				clientSocket.Close();
				Debug.Log("Time Out!");
			}
			else
			{
			}
		}
		catch (Exception e)
		{
			Debug.Log("Send message error" + e);
		}

	}
	void sendCallback(IAsyncResult asyncResult)
	{   
	}
	public void Closed()
	{
		// Shutdown is attempted only on a connected socket; an unconnected one is only closed. The field is
		// always cleared and the receive thread aborted.
		if(clientSocket!=null&&clientSocket.Connected)
		{
			clientSocket.Shutdown(SocketShutdown.Both);
			clientSocket.Close();
		}
		else if(clientSocket!=null)
			clientSocket.Close();
		clientSocket=null;
		// the receive thread ends by itself when it calls this; aborting it from two threads at once crashes Mono
		if(m_thread!=null&&m_thread!=Thread.CurrentThread)
		{
			m_thread.Abort();

			m_thread=null;
		}
	}
}
