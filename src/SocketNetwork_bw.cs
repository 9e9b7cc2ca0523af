/*
 * Keeps one TCP connection to a game server and moves framed messages over it with asynchronous
 * socket calls. Connect or ConnectByIP starts a connect whose callback marks the state working,
 * runs the one-shot connected handler and arms Receive. Each receive callback then feeds bytes to
 * the stream reader and re-arms itself. SendMessage frames a message with the stream writer and
 * sends it, backed by a queue that OnSendSuccess drains one buffer per completed send. Failures go
 * through DidConnectError, which closes the socket via SocketClose and raises
 * OnSocketDidConnectError; state listeners hear of changes only while event processing is not
 * suppressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Net;
using System.Net.Sockets;
/**
 * Socket 连接器
 */

public class SocketNetWork_bw
{
	/// <summary>
	/// Zero means no timeout for the socket's synchronous calls; the asynchronous Begin calls used
	/// here are not governed by these values.
	/// </summary>
	private const int _SendTimeout = 0;
	private const int _ReceiveTimeout = 0;
  
    /// <summary>
    /// The current connection, or null when there is none. Connect refuses while it is set,
    /// SocketClose nulls it before shutting the old socket, and receive callbacks compare their own
    /// socket against it to tell a stale completion from a live one.
    /// </summary>
    private Socket _socket;
	
	private ushort _UshortSocketPort;
	
	private string _StrSocketIP = string.Empty;
	
    /// <summary>
    /// Pending receive, send and connect operations. Their wait handles are closed both by
    /// SocketClose and by the matching completion callback, which also clears its field.
    /// </summary>
    private IAsyncResult _AsyncReceiveResult = null;
	private IAsyncResult _AsyncSendResult = null;
	private IAsyncResult _AsyncConnectResult = null;
	
    /// <summary>
    /// Goes from ENOT_CONNECT to ECONNECTING in Connect and ConnectByIP, to ECONNECT_WORKING in the
    /// connect callback, and to EDISCONNECT in DidConnectError. It returns to ENOT_CONNECT at the
    /// end of SocketClose. Receive and Send act only in ECONNECT_WORKING.
    /// </summary>
    private ESocketState_bw _SocketState = ESocketState_bw.ENOT_CONNECT;

    public ESocketState_bw SocketState
    {
        get { return _SocketState; }
    }
	
    /// <summary>
    /// Listener chain for state changes, called with the state as an int plus the server IP and
    /// port.
    /// </summary>
    private SocketStateHandler_bw _SocketStateHandler;
	
	/// <summary>
	/// Called once after a successful connect and then cleared, so a later reconnect runs only the
	/// handler passed to that call.
	/// </summary>
	private ConnectedHandler_bw _ConnectedHander;
    
    SocketStreamReader_bw _streamReader = new SocketStreamReader_bw();
    SocketStreamWriter_bw _StreamWriter = new SocketStreamWriter_bw(); 
    #region 接收缓冲
    
    private const int RECEIVE_BUFFER_SIZE = 128;    // Receive buffer size
	
	#endregion
	#region 发送队列
	/// <summary>
	/// Framed buffers waiting behind earlier ones; access is guarded by locking the queue itself in
	/// SendMessage and OnSendSuccess.
	/// </summary>
	Queue<byte[]> m_SendQueue = new Queue<byte[]>();
	#endregion
	
	private IPEndPoint _MyEndPoint = null;//自己的本地端口
	
	#region IP属性
	
    public string SocketIp
    {
        get
        {
            return _StrSocketIP;
        }
    }
	#endregion
	
	#region 端口属性
	
	public ushort SocketPort
    {
        get
        {
            return _UshortSocketPort;
        }
    }
	#endregion
	
	#region 连接状态
    public bool Connected
    {
        get
        {
            // Socket.Connected reflects the last send or receive rather than a live check, so it
            // can stay true after the peer has gone until an I/O call fails.
            return null == _socket ? false: _socket.Connected;
        }
    }
	#endregion

	/**
	 * 收到的包需要解析
	 * */
    public void ProcessMsg()
    {
        // Delivers messages that DidReadData pushed into the reader's message manager; parsing
        // happens in the receive callback, delivery wherever this is called.
        _streamReader.ProcessMsgHandle.ProcessMsg();
    }
    
    // 数据流处理
    private void ProcessAndPushMsg(byte[] data ,int bytesRead)
    {
        GameDebug.Log("ProcessAndPushMsg...... data : " + data.Length  + "    size : " + bytesRead);
        // Runs on the receive callback's thread; the lock on the reader serializes concurrent
        // DidReadData calls.
        lock(_streamReader)
        {
            if(data!=null && data.Length>0)
               _streamReader.DidReadData(data, bytesRead);
        }

        object stateLock = _SocketState;
        lock(stateLock)
        {
            // If the state has moved past ECONNECT_WORKING in the enum's numeric order while a
            // socket still exists, the connection is closed, the error event raised and listeners
            // told. Because DidConnectError ends in SocketClose, the state the listeners receive
            // is ENOT_CONNECT.
            if(_SocketState>ESocketState_bw.ECONNECT_WORKING && null != _socket)
            {
                SocketClose();
                DidConnectError(" socket error state : " + _SocketState);
                SocketStatehandler((int)_SocketState);
            }
        }
    }
    
    #region SocketStateHandler
    public void RegisterSocketStateLister(SocketStateHandler_bw handler)
    {
        // The first listener is wrapped in a new delegate; later ones are chained onto it with +=.
        if(_SocketStateHandler == null)
        {
            _SocketStateHandler = new SocketStateHandler_bw(handler.Invoke);
        }else
        {
            _SocketStateHandler += handler;
        }
    }
    
    public void UnRegisterSocketStateLister(SocketStateHandler_bw handler)
    {
        if(_SocketStateHandler != null)
        {
            _SocketStateHandler -= handler;
        }
    }
    #endregion
    
	/// <summary>
	/// SocketAsyncEventArgs-style completion: on success it repeats what ConnectCallback does after
	/// EndConnect, while a failed SocketError is only logged and leaves the state untouched.
	/// </summary>
	private void ConnectCallbackAsyn(object sender, SocketAsyncEventArgs e)
	{
		try
		{
			if (e != null && e.SocketError == SocketError.Success)
				{
	                _SocketState = ESocketState_bw.ECONNECT_WORKING;
					SetEventProcessState(false);
					
	                if (_ConnectedHander != null)
	                {
	                    _ConnectedHander();
	
	                    _ConnectedHander = null;
	                }
	                
	                // 藏在收线程 读数据
					Receive();
					
				}
				else
				{
					GameDebug.Log("ConnectCallbackAsyn FAIL..." + e.SocketError);
				}
		}
		catch (Exception ex)
		{
			GameDebug.Log("ConnectCallbackAsyn ERROR..." + ex);
			DidConnectError(ex.ToString());
		}
	}
	
    private void ConnectCallback(IAsyncResult ar)
    {
        // Without the socket passed as state the connect cannot be finished, so it is reported as
        // a connection error.
        if (ar == null || ar.AsyncState == null)
        {
            DidConnectError("connect call back null....");
            return;
        }

        try
        {

            // The socket comes back from the state object passed to BeginConnect.
            _socket = (Socket)ar.AsyncState;
			if (_AsyncConnectResult != null)
			{
				_AsyncConnectResult.AsyncWaitHandle.Close();
				_AsyncConnectResult = null;
			}


            if (_socket != null)
            {
                _socket.SendTimeout = _SendTimeout;
                _socket.ReceiveTimeout = _ReceiveTimeout;
                // EndConnect throws if the connect failed, which lands in the catch and
                // DidConnectError.
                _socket.EndConnect(ar);

                _socket.Blocking = true;

                if(_socket.LocalEndPoint != null)
                {
                    IPEndPoint iep = (IPEndPoint)_socket.LocalEndPoint;
                    if(iep != null)
                    {
                        // The local port the system picked is published on the Game singleton.
                        Singleton< Game>.Instance.SocketPort = iep.Port;
                    }
                    
                    GameDebug.Log("========================point : " + Singleton< Game>.Instance.SocketPort);
                }
            }


            _SocketState = ESocketState_bw.ECONNECT_WORKING;
			// Clearing the flag lets SocketStatehandler reach listeners again.
			SetEventProcessState(false);

            if (_ConnectedHander != null)
            {
                _ConnectedHander();

                _ConnectedHander = null;
            }

			   // Receiving starts only after the state is ECONNECT_WORKING, because Receive
			   // returns at once in any other state.
			   Receive();
        }
        catch (Exception e)
        {
            DidConnectError(e.ToString());
        }
    }


    /// <summary>
    /// 判断域名解析出的首个地址是否为IPv6
    /// </summary>
    public bool JudgeIsIpv6(string yuMing)
    {
        // Resolves synchronously and looks only at the first address returned, so a host with both
        // families answers by whichever the resolver lists first; resolution errors throw to the
        // caller.
        if (string.IsNullOrEmpty(yuMing)) return false;
        IPAddress[] data = Dns.GetHostAddresses(yuMing);
        if (data == null || data.Length < 1)
        {
            return false;
        }
        else if (data[0].AddressFamily == AddressFamily.InterNetworkV6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取域名对应的CDN外网的IP地址，域名验证大区做(单向的)
    /// </summary>
    public string GetCDNIP(string yuMing)
    {
        // Yields the first resolved address as text, or an empty string for a null or empty name
        // or an empty result.
        if (string.IsNullOrEmpty(yuMing)) return string.Empty;
        IPAddress[] data = Dns.GetHostAddresses(yuMing);
        if (data == null || data.Length < 1)
        {
            return string.Empty;
        }
        return data[0].ToString();
    }


	#region connect
    public bool ConnectByIP(string ip, ushort port, ConnectedHandler_bw connectedHander)
    {
        try
        {
            // One connection at a time: an existing, not yet closed socket makes this return false
            // without touching it.
            if (_socket != null)
            {
                return false;
            }

            // IPAddress.Parse throws on text that is not an IP literal; the catch reports it
            // through DidConnectError and returns false.
            IPAddress ipAdr = IPAddress.Parse(ip);
            IPEndPoint remoteEP = new IPEndPoint(ipAdr, port);
            // The address family follows the endpoint, so an IPv6 address gets an IPv6 socket.
            _socket = new Socket(remoteEP.AddressFamily,SocketType.Stream,ProtocolType.Tcp);
			GUIDebugger.AddDebugString("............socket connect ip : " + ip + "   prot : " + port);
			Singleton< Game>.Instance.CurrUrl = ip + ":" + port;
            _StrSocketIP = ip;
            _UshortSocketPort = port;
            _SocketState = ESocketState_bw.ECONNECTING;
            _ConnectedHander = connectedHander;

            _socket.SendTimeout = _SendTimeout;
            _socket.ReceiveTimeout = _ReceiveTimeout;

			// The socket itself is the async state so ConnectCallback can recover it; returning
			// true means the attempt started, not that it succeeded.
			_AsyncConnectResult = _socket.BeginConnect(remoteEP,new AsyncCallback(ConnectCallback),_socket);
        }
        catch (Exception e)
        {
            DidConnectError(e.ToString());
            Debug.Log("socket connect error : " +e);
            return false;
        }
        return true;
    }

    public bool Connect(string ip, ushort port, ConnectedHandler_bw connectedHander)
    {
        try
        {
            if (_socket != null)
            {
                return false;
            }

            // Unlike ConnectByIP, the host is resolved first and only the first address is tried;
            // an empty result returns false without raising an error.
            IPAddress[] data = Dns.GetHostAddresses(ip);
            if (data == null || data.Length < 1)
            {
                return false;
            }
            IPAddress ipAdr = data[0];
            IPEndPoint remoteEP = new IPEndPoint(ipAdr, port);
            _socket = new Socket(remoteEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            GUIDebugger.AddDebugString("............socket connect ip : " + ip + "   prot : " + port);
            Singleton<Game>.Instance.CurrUrl = ip + ":" + port;
            _StrSocketIP = ip;
            _UshortSocketPort = port;
            _SocketState = ESocketState_bw.ECONNECTING;
            _ConnectedHander = connectedHander;

            _socket.SendTimeout = _SendTimeout;
            _socket.ReceiveTimeout = _ReceiveTimeout;

            _AsyncConnectResult = _socket.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), _socket);
        }
        catch (Exception e)
        {
            DidConnectError(e.ToString());
            Debug.Log("socket connect error : " + e);
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Closes whatever is open and connects again to the stored host and port through Connect. A
    /// host from ConnectByIP therefore goes through DNS resolution, which returns an IP literal as
    /// that address. The result is Connect's.
    /// </summary>
    public bool ReConnect(ConnectedHandler_bw connectedHander = null)
    {
        if(_StrSocketIP != null)
        {
            SocketClose();
            _SocketState = ESocketState_bw.ENOT_CONNECT;
            return Connect(_StrSocketIP,_UshortSocketPort,connectedHander);
        }
        
        return false;
    }
    
	#endregion
	
	#region net
    public bool SendMessage(int msgID, MemoryStream data)
    {
        // Framing happens before the lock; only the queue decision is serialized.
        byte[] buffer = _StreamWriter.MakeStream(msgID, data);

        lock (m_SendQueue)
        {
            // With nothing queued the buffer is sent at once and Send's result returned, which is
            // false when not connected. Otherwise it is appended behind the queued buffers to keep
            // order, and true is returned.
            if (m_SendQueue.Count == 0)
            {
                if (msgID == C2S_ActionEnumEnum.C2S_LOGIN || msgID == C2S_ActionEnumEnum.C2S_AUTH)
                {
                    // Login and auth requests record the send time in milliseconds (Ticks / 10000)
                    // and the request size on the Game singleton. They also record a target
                    // string: the login server's address for auth, the local server's for login,
                    // each followed by the message code.
                    Singleton< Game>.Instance.CurrTime = System.DateTime.Now.Ticks / 10000;
                    if (msgID == C2S_ActionEnumEnum.C2S_AUTH)
                    {
                        Singleton< Game>.Instance.CurrUrl = GameIpConfig.LoginServerIp + ":" + GameIpConfig.LoginServerPort + " msg code : " + msgID;
                    }
                    else
                    {
                        Singleton< Game>.Instance.CurrUrl = GameIpConfig.LocalServerIp + ":" + GameIpConfig.LocalPort + " msg code : " + msgID;
                    }
                    Singleton<Game>.Instance.RequestInt = buffer.Length;
                }

                return Send(buffer);
            }
            else
            {
                m_SendQueue.Enqueue(buffer);
            }
        }

        return true;
    }
    
    public bool SendMessage(int msgID, int dataType, byte[] data)
    {
        if (_StreamWriter != null)
        { 
            // The payload is first wrapped with its data type by MakeDataStream, then framed with
            // the message id like the other overload.
            byte[] byData = _StreamWriter.MakeDataStream(dataType, data);
            MemoryStream mData = new MemoryStream();
            mData.Write(byData, 0, byData.Length);

            byte[] buffer = _StreamWriter.MakeStream(msgID, mData);

            lock (m_SendQueue)
            {
                if (m_SendQueue.Count == 0)
                {
                    return Send(buffer);
                }
                else
                {
                    m_SendQueue.Enqueue(buffer);
                }
            }
            // False only when there is no stream writer; a refused immediate send still returns
            // Send's false.
            return true;
        }
        return false;
    }

    public void StreamReset()
    {
        if(_streamReader != null)
        {
            _streamReader.Reset();
        }
    }
    #endregion 

    #region Close
    public void SocketClose()
    {
        // each read once: the socket's callbacks clear them on their own threads
        IAsyncResult receive = _AsyncReceiveResult, send = _AsyncSendResult, connect = _AsyncConnectResult;
        if (receive != null && receive.AsyncWaitHandle != null)
        {
            receive.AsyncWaitHandle.Close();
        }
        if (send != null && send.AsyncWaitHandle != null)
        {
            send.AsyncWaitHandle.Close();
        }
        if (connect != null && connect.AsyncWaitHandle != null)
        {
            connect.AsyncWaitHandle.Close();
        }

        if (_socket != null)
        {
            // No longer the current socket before it is shut: its callbacks ending from here on
            // know they belong to a closed socket.
            Socket socket = _socket;
            _socket = null;
            try
            {
                // Shutdown is skipped for an unconnected socket and its exceptions are only
                // printed; Close runs in finally regardless.
                if (socket.Connected) socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception ex)
            {
                MonoBehaviour.print(ex);
            }
            finally
            {
                socket.Close();
            }

        }
        // Resetting the reader drops partly received bytes and resets the message manager's cache
        // list, so nothing from the old connection is parsed into the next.
        if (_streamReader != null)
        {
            _streamReader.Reset();
        }

        if (_StreamWriter != null)
        {
            _StreamWriter.Reset();
        }

		_SocketState = ESocketState_bw.ENOT_CONNECT;
    }
    
    private void SocketStatehandler(int state)
    {
		// While the flag is set, state changes are not forwarded; the connect callbacks clear it.
		if (this._EventProcessState)
		{
			return;
		}
        try
        {
            // A throwing listener is logged and stops the rest of the chain for this call.
            if(_SocketStateHandler != null)
            {
                _SocketStateHandler(state,_StrSocketIP,_UshortSocketPort);
            }
        }
        catch(Exception e)
        {
            GameDebug.Log("SocketStatehandler e : " + e);
        }
    }
    
    public delegate void OnDidConnectError(string error);
    public event OnDidConnectError OnSocketDidConnectError;

    /// <summary>
    /// Forces the error path, then tells listeners, who receive ENOT_CONNECT, the state left by the
    /// SocketClose inside DidConnectError.
    /// </summary>
    public void DisConnectSocket(string error)
    {
        DidConnectError(error);
        SocketStatehandler((int)_SocketState);
    }

	private bool _EventProcessState = false;

    public void SetEventProcessState(bool state)
    {
        _EventProcessState = state;
    }

    public void SetSocketSendNoDeley(bool nodelay)
    {
        if (_socket != null)
        {
            // True turns Nagle's algorithm off so small writes go out at once; without a socket
            // this does nothing.
            _socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, nodelay ? 1 : 0);
        }
    }

    public void DidConnectError(string error)
    {
        GameDebug.Log("===========did connect error : " + error);
        object stateLock = _SocketState;
        lock (stateLock)
        {
            // EDISCONNECT is set first, but SocketClose below overwrites it with ENOT_CONNECT
            // before the event fires.
            _SocketState = ESocketState_bw.EDISCONNECT;
        }
       
        SocketClose();

        // The event is raised without a null check, so a subscriber must be attached before any
        // connection error can occur.
        OnSocketDidConnectError(error);
    }
	#endregion

	#region 接收数据
	// Begin to receive packet
    private void Receive()
    {
        try
        {
            // No receive is armed before the connect callback sets ECONNECT_WORKING, nor after
            // SocketClose has reset the state.
            if (_SocketState != ESocketState_bw.ECONNECT_WORKING)
                return;

            // Each connection gets its own state object carrying its socket and buffer;
            // ReceiveCallback reuses it for every later receive on that socket.
            StateObjectForRecvData newSingleSO = new StateObjectForRecvData();
            newSingleSO._Socket = _socket;

			_AsyncReceiveResult = _socket.BeginReceive(newSingleSO._Buffer, 0, 4096, SocketFlags.None, new AsyncCallback(ReceiveCallback), newSingleSO);
			   
        }
        catch (Exception e)
        {
			GameDebug.Log("Receive... ERROR..." + e);
			DidConnectError(e.ToString());
        }
    }
	
	/**
	 * 处理数据
	 * */
	private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            if (ar == null)
                return;
			// The wait handle is closed and the field cleared first, so SocketClose does not touch
			// this finished operation.
			ar.AsyncWaitHandle.Close();
			_AsyncReceiveResult = null;
			
            StateObjectForRecvData recvData = (StateObjectForRecvData)ar.AsyncState;
			GameDebug.Log("socket count = " + recvData._Buffer.Length + "   state : " + recvData);
			if (recvData == null)
            {
                return;
            }

			Socket clientSocket = recvData._Socket;
			GameDebug.Log("socket count = " + recvData._Buffer.Length + "   state : " + recvData + "    client socket : " + clientSocket);

            if (clientSocket == null)
            {
                DidConnectError("socket is null.");
                return;
            }

            // A result of 0 is the server's close: reported as a failed receive is, with no new receive.
            int bytesRead = clientSocket.EndReceive(ar);

			if (bytesRead > 0)
            {

                // Bytes are parsed here on the callback thread before the next receive is armed,
                // so chunks reach the reader in arrival order.
                ProcessAndPushMsg(recvData._Buffer, bytesRead);
            }
            else
            {
                if (clientSocket == _socket) DidConnectError("socket closed by the server.");
                return;
            }
			// The same state object and buffer are reused; parsing of the previous bytes has
			// finished by this point.
			_AsyncReceiveResult = clientSocket.BeginReceive(recvData._Buffer, 0, 4096, SocketFlags.None, new AsyncCallback(ReceiveCallback), recvData);
			
        }
        catch (Exception exp)
        {
            // A receive still pending on a socket that SocketClose closed also ends here, possibly
            // after the next connect began: only the current socket's failure is reported.
            if (((StateObjectForRecvData)ar.AsyncState)._Socket == _socket)
            {
                DidConnectError(exp.ToString());
            }
        }
    }
	#endregion

	#region 发送数据
    private bool Send(byte[] byteData)
    {
        // Outside ECONNECT_WORKING the caller gets false and the buffer is not queued.
        if (_SocketState != ESocketState_bw.ECONNECT_WORKING)
        {
            return false;
        }

        try
        {
            // The socket is passed as state so SendCallback ends the operation on the same socket.
            _AsyncSendResult = _socket.BeginSend(byteData, 0, byteData.Length, SocketFlags.None, new AsyncCallback(SendCallback) ,_socket);
            return true;
        }
        catch (SocketException e)
        {
            // Socket and disposal errors become connection errors; any other exception propagates
            // to the caller.
            DidConnectError(e.ToString());
        }
        catch (ObjectDisposedException e)
        {
            DidConnectError(e.ToString());
        }
	
        return false;
    }
    
    /// <summary>
    /// SocketAsyncEventArgs-style completion: a successful send moves the queue on, while a failed
    /// SocketError is only logged.
    /// </summary>
    private void SendCallbackAsyn(object sender, SocketAsyncEventArgs e)
	{
		try
		{
			if (e.SocketError == SocketError.Success)
			{
				try
				{
					OnSendSuccess();
				}
				catch (Exception exp)
				{
					DidConnectError(exp.ToString());
				}
			}
			else
			{
				GameDebug.Log("SendCallbackAsyn FAIL ..." + e.SocketError);
			}
		}
		catch (Exception ex)
		{
			GameDebug.Log("SendCallbackAsyn... ERROR..." + ex);
			DidConnectError(ex.ToString());
		}
	}

    private void SendCallback(IAsyncResult ar)
    {
        try
        {
			// Any failure here, including EndSend throwing for a failed send, is reported through
			// DidConnectError.
			ar.AsyncWaitHandle.Close();
			_AsyncSendResult = null;
            Socket clientSocket = (Socket)ar.AsyncState;
            clientSocket.EndSend(ar);

            OnSendSuccess();
        }
        catch (Exception e)
        {
            DidConnectError(e.ToString());
        }
    }

    private void OnSendSuccess()
    {
        lock (m_SendQueue)
        {
            // Each completed send starts at most the next queued buffer, so the queue drains one
            // buffer at a time, in order.
            if (m_SendQueue.Count > 0)
            {
                Send(m_SendQueue.Dequeue());
            }
        }
    }

    public void SetGameProcessMsgHandle(IGameProcess_bw handle)
    {
        // Sets the receiver of parsed messages on the reader's message manager.
        _streamReader.ProcessMsgHandle.SetGameProcess(handle);
    }
    #endregion
    public void DestoryAll()
    {
        // The handler is detached before the reader is dropped. Afterwards ProcessMsg,
        // SetGameProcessMsgHandle and newly received data would dereference a null reader, so this
        // belongs after the connection is closed.
        _streamReader.ProcessMsgHandle.SetGameProcess(null);
        _streamReader = null;
    }
}
