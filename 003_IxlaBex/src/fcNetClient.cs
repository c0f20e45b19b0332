/*
 * Keeps one TCP connection to the game server using the .NET asynchronous Begin/End calls. Open
 * resolves the host and starts a connect. ConnectCallback then starts a read loop, and
 * ReadCallback cuts incoming bytes into framed packets and queues them under a lock, since it runs
 * on a callback thread. Dispatch, called from the main thread, hands one queued packet per call to
 * the message system. Failures go through Disconnect, which records an error step, a reconnect
 * flag and a message for fcNetManager to act on; Close resets all of these.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

// 수신 시 분배처리
public class fcNetReceiveResult
{
	/// <summary>
	/// Pairs a packet type with its body bytes on the way from ReadCallback to Dispatch.
	/// </summary>
	public fcNetReceiveResult(int t, byte[] d)
	{
		m_iType = t;
		m_Data = d;
	}
	public int m_iType = 0;
	public byte[] m_Data = null;
};

public class fcNetClient
{
	//----------------------------- Network Variable -----------------------------//
	private IPAddress[] addresses;
	private Int32 port;
	private WaitHandle addressesSet;
	private TcpClient _ClientSocket = null;
	private NetworkStream _NetworkStream = null;
	private int failedConnectionCount = 0;

	/// <summary>
	/// Holds bytes that have been received but not yet cut into packets. Its capacity of 24576 is
	/// twice buffSize, the size of one read.
	/// </summary>
	private IxlaBex.CircularBuffer receiveQueue = new IxlaBex.CircularBuffer(24576);
	const int buffSize = 0x3000; // Block size
	const int headerSize = 5;

	// 현재 네트워크 Queue
	private Queue<fcNetReceiveResult> _ResultQueue = new Queue<fcNetReceiveResult>();
	private object _LockResult = new object();

	private bool _bIsConnected = false;
	public bool p_IsConnected {
		get { return _bIsConnected; }
	}

	public System.Text.Encoding Encoding { get; set; }

	public fcNetClient()
	{

	}

	~fcNetClient()
	{
		Close();
	}

	/// <summary>
	/// 서버와 연결하는 함수
	/// </summary>
	/// <param name="hostNameOrAddress">IPv4 도메인 주소.</param>
	/// <param name="port">Port no.</param>
	public bool Open(String hostNameOrAddress, Int32 port)
	{
		// Closing first drops any earlier socket, queued packets and error flags.
		Close();
		this.port = port;

		try 
		{
			// isIPv6NetWork and Connect wait on this event, so Open blocks until
			// GetHostAddressesCallback has stored the addresses.
			addressesSet = new ManualResetEvent(false);
			Dns.BeginGetHostAddresses(hostNameOrAddress, GetHostAddressesCallback, null);
		}
		catch (Exception e) 
		{
			fcDebug.LogError("Failed to Open : " + e.Message + " address(" + hostNameOrAddress + ")");
			Disconnect(1, true, e.Message);
			return false;
		}
		bool bResult = false;
		if( isIPv6NetWork() )
			bResult = ConnectIPV6();
		else
			bResult = Connect();

		// True means a connect was started, not that it succeeded; ConnectCallback sets
		// p_IsConnected later. A failed lookup leaves an empty address list, which isIPv6NetWork
		// treats as IPv4, so Connect returns false.
		return bResult;
	}
	// 서버와 연결끊기.
	public void Disconnect(int iErrorStep, bool bReconnect, string strErrorString = "")
	{
		if (null != _ClientSocket) 
		{
			_ClientSocket.Close();
			_ClientSocket = null;
			_bIsConnected = false;
		}
		// fcNetManager reads these three values on its next update to decide which prompt to show.
		m_iErrorStep = iErrorStep;
		m_bReConnect = bReconnect;
		m_strErrorMessage = strErrorString;

		if(strErrorString.Length > 0)
			fcDebug.LogError("disconnect error : " + strErrorString );
	}
	#region IP Address stuff
	private bool isIPv6NetWork()
	{
		if( null != addressesSet )
			addressesSet.WaitOne();

		foreach (IPAddress p in addresses )
		{
			if(p.AddressFamily == AddressFamily.InterNetworkV6)
				return true;
		}
		return false;
	}
	private bool ConnectIPV6()
	{
		if( null == _ClientSocket )
			_ClientSocket = new TcpClient(AddressFamily.InterNetworkV6);

		if( null != addressesSet )
			addressesSet.WaitOne();
		
		// The count is changed with Interlocked because ConnectCallback also updates it from a
		// callback thread.
		Interlocked.Exchange(ref failedConnectionCount, 0);
		UnityEngine.Security.PrefetchSocketPolicy(addresses[0].ToString(), 843);
		_ClientSocket.BeginConnect(addresses, port, ConnectCallback, null);

		return true;
	}

	private bool Connect()
	{
		if (null == _ClientSocket )
			_ClientSocket = new TcpClient();

		if( null != addressesSet )
			addressesSet.WaitOne();
		if (addresses.Length == 0)
			return false;
		
		Interlocked.Exchange(ref failedConnectionCount, 0);
		UnityEngine.Security.PrefetchSocketPolicy(addresses[0].ToString(), 843);
		_ClientSocket.BeginConnect(addresses, port, ConnectCallback, null);

		return true;
	}
	#endregion

	// 강제종료
	public void Close()
	{
		Debug.Log("================================Net Close");
		m_bReConnect = false;
		m_bConnectFailed = false;
		m_iErrorStep = 0;
		_bIsConnected = false;

		try
		{
			if (null != _ClientSocket)
			{
				if (null != _NetworkStream)
				{
					_NetworkStream.Close();
				}

				_ClientSocket.Close();
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Net Error - Close : " + e.Message);
		}

		_ResultQueue.Clear();

		_ClientSocket = null;
	}
	public void Send( string data )
	{
		byte[] msg = Encoding.GetBytes( data );
		Send( msg );
	}
	
	public void Send(byte[] bytes)
	{
		if (!p_IsConnected) 
		{
			Disconnect(10, true, string.Empty);
			return;
		}
		
		SendPacket(bytes);
	}
	
	protected void SendPacket(byte[] packet)
	{
		// The caller's buffer must reserve a five-byte header. Bytes 0-1 get the total length as a
		// 16-bit value, and a length above 65535 keeps only its low 16 bits. Byte 4 gets a random
		// key from 1 to 254, and every byte from index 5 on is XORed with that key. Bytes 2-3 are
		// left untouched.
		int packet_size = (int)packet.Length;
		byte[] size_data = BitConverter.GetBytes((UInt16)packet_size);
		Array.Copy(size_data, 0, packet, 0, size_data.Length);
		
		System.Random rand = new System.Random();
		byte magic_number = Convert.ToByte(rand.Next(1, 255));
		
		byte[] inValue = BitConverter.GetBytes((Int16)magic_number);
		Array.Copy(inValue, 0, packet, 4, 1);
		
		for( int i = 5; i < packet_size; i++ ) 
		{
			packet[i] ^= magic_number;
		}
		
		try 
		{			
			// Errors from the finished write are reported later by WriteCallback as step 3.
			_NetworkStream.BeginWrite(packet, 0, packet.Length, WriteCallback, null);
		}
		catch (System.ObjectDisposedException)
		{
			return;
		}
		catch (Exception e) 
		{
			Disconnect(2, true, e.Message);
		}
		
	}
	
	private void WriteCallback(IAsyncResult result)
	{
		try
		{
			if (null == _NetworkStream) return;
			_NetworkStream.EndWrite(result);
		}
		catch (ObjectDisposedException)
		{
			return;
		}
		catch (Exception e)
		{
			Disconnect(3, true, e.Message);
		}
	}
	
	private void ConnectCallback(IAsyncResult result)
	{
		// A null socket means Close ran before the connect finished, so the result is dropped.
		if (null == _ClientSocket) return;
		
		try 
		{
			_ClientSocket.EndConnect(result);
		}
		catch (ObjectDisposedException)
		{
			Debug.Log("=======================ObjectDisposedException : " + result.ToString());
			return;
		}
		catch (Exception e) 
		{
			Interlocked.Increment(ref failedConnectionCount);
			Disconnect(4, true, e.Message);
			return;
		}
		
		_ClientSocket.ReceiveBufferSize = buffSize;
		_NetworkStream = _ClientSocket.GetStream();
		// The buffer is passed as the async state so that ReadCallback can reuse it for every
		// following read.
		byte[] buffer = new byte[_ClientSocket.ReceiveBufferSize];
		// Begin asynchronous receiving
		_NetworkStream.BeginRead(buffer, 0, buffer.Length, ReadCallback, buffer);
		_bIsConnected = true;
		Debug.Log("================================_bIsConnected");
	}
	
	private void ReadCallback(IAsyncResult result)
	{
		int size = 0;
		try
		{
			if( null == _NetworkStream ) return;
			size = _NetworkStream.EndRead(result);
		}
		catch (ObjectDisposedException)
		{
			Debug.Log("=======================ObjectDisposedException : " + size.ToString());
			return;
		}
		catch (System.IO.IOException e) when ((e.InnerException as SocketException)?.SocketErrorCode == SocketError.OperationAborted) { return; }
		catch (Exception e)
		{
			Disconnect(5, true, e.Message);
			return;
		}
		
		// An IOException wrapping OperationAborted is ignored, which is what happens when the
		// socket is closed while a read is pending. A zero-byte read means the peer closed the
		// connection, and Disconnect runs only if the connected flag is still set.
		if (size == 0)
		{
			if( p_IsConnected ) 
			{
				Disconnect(7, true, string.Empty);
			}
			Debug.Log("=======================Net read = 0");
			
			return;
		}
		
		byte[] buffer = result.AsyncState as byte[];
		
		try 
		{
			receiveQueue.Write(buffer, size);

			// The loop lets one read yield several packets. The five-byte header gives body_size,
			// and a packet is taken only once that many bytes are buffered. For example, with 20
			// bytes buffered and a body_size of 30, the loop stops until at least 30 are buffered.
			while (true) 
			{
				if (receiveQueue.Size < headerSize) 
					break;
				byte[] header = new byte[headerSize];
				receiveQueue.ReadOnly(header, headerSize);
				IxlaBex.PacketBase packetBase = new IxlaBex.PacketBase();
				packetBase.Deserialize(header);
				if (receiveQueue.Size < packetBase.body_size) 
					break;
				byte[] body = new byte[(int)packetBase.body_size];
				receiveQueue.Read(body, (int)packetBase.body_size);

				fcNetReceiveResult _result = new fcNetReceiveResult(packetBase.type, body);
				Debug.Log("_NET_RECV_ : type(" + packetBase.type.ToString() + ") size(" + packetBase.body_size.ToString() + ")");

				lock(_LockResult ) {

					_ResultQueue.Enqueue(_result);
				}
			}
		}
		catch (Exception e)
		{
			Disconnect(6, true, e.Message);
			return;
		}
		
		// This is reached only when framing succeeded, so each error path above ends the read
		// loop.
		_NetworkStream.BeginRead(buffer, 0, buffer.Length, ReadCallback, buffer);
	}
	
	private void GetHostAddressesCallback(IAsyncResult result)
	{
		try
		{
			addresses = Dns.EndGetHostAddresses(result);
		}
		catch (Exception e)
		{
			// The event is set on both paths, so Open does not wait forever on a failed lookup and
			// then sees an empty list.
			addresses = new IPAddress[0];
			Disconnect(1, true, e.Message);
		}
		((EventWaitHandle)addressesSet).Set();
	}

	public bool Dispatch() {

		// Returns true on every path, and with no socket the queue is left as it is. At most one
		// packet is handled per call, so a burst of packets is spread over several frames.
		if( null == _ClientSocket ) return true;

		fcNetReceiveResult sResult = null;

		lock( _LockResult ) {
			if( _ResultQueue.Count > 0 ) 
				sResult = _ResultQueue.Dequeue();
		}

		if( null != sResult ) 
		{
			fcGameMessage FoundMsg = null;
			FoundMsg = fcNetManager.FindPaketMessage( (IxlaBex.PacketType)sResult.m_iType );
			// Packet types with no matching message are dropped after FindPaketMessage logs them.
			if (FoundMsg != null)
			{
				FoundMsg.SetData(sResult.m_Data);
				fcGameMessageManager.Instance.AddMessage(FoundMsg, false);
			}
		}
		return true;
	}
	
	//----------------------------- Network Variable -----------------------------//
	public int m_iErrorStep = 0; 
	public bool m_bReConnect = false;
	public bool m_bConnectFailed = false;
	public string m_strErrorMessage = string.Empty;
}
