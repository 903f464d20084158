using System.Net.Sockets;
using System.Net;
using System;
using ConsoleApplication1;

/// <summary>
/// One blocking TCP connection; every reply packet starts with a 4-byte length that counts itself.
/// </summary>
public class UnitySocket
{

    public Socket socket;

    IPEndPoint ep;

    public bool isClosed = false;

    /// <summary>
    /// Set by Route once this connection has been taken in use (and, after the first, re-logged in).
    /// </summary>
    public bool isReconnected = false;

    /// <summary>
    /// Connects in the constructor; any parse or connect failure comes out as
    /// ServerConnectionException.
    /// </summary>
    public UnitySocket(string address, int port)
    {
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            IPAddress ip = IPAddress.Parse(address);
            ep = new IPEndPoint(ip, port);
            socket.Connect(ep);
        }
        catch (Exception)
        {
            throw new ServerConnectionException();
        }
    }
    /// <summary>
    /// Connection errors are only logged here, so after Reconnect the caller must check IsConnect.
    /// </summary>
    private void DoConnect()
    {
        try
        {
            socket.Connect(ep);
        }
        catch (Exception e)
        {
            Log.e(e.ToString());
        }
    }
	
	public void Reconnect()
	{
        socket.Disconnect(true);
        DoConnect();
	}

    public void Send(Message msg)
    {
        byte[] data = msg.Format();
        Log.d("SEND:");
        Log.dl(data);
        socket.Send(data);
    }

    /// <summary>
    /// Sets socket to null, so after Close only IsConnect can be called without a
    /// NullReferenceException.
    /// </summary>
    public void Close()
    {
        socket.Close(0);
        socket = null;
    }

    public bool IsConnect()
    {
        return socket != null && socket.Connected;
    }

    /// <summary>
    /// Reads one whole packet and returns its body without the length prefix.
    /// </summary>
    public ReceiveMsg ReadAll()
    {
        int length = ReceiveInt();
        // A length of 0 is taken as a broken connection.
        if (length == 0)
        {
            throw new SocketConnectionReadException();
        }
        Log.w("totallength:" + length);
        // A length of 4 MiB or more cannot be skipped safely, so the connection is reset before
        // the throw.
        if (length >= 4 * 1024 * 1024)
        {
            Reconnect();//进行重连，否则读流错乱
            throw new MinaPackageSizeException();
        }
        // The length counts its own 4 bytes; a value of 20 leaves a 16-byte body.
        length -= 4;

        byte[] receiveArr = new byte[length];

        int i = socket.Receive(receiveArr, length, SocketFlags.None);
        // Receive may return fewer bytes than asked for, so this loops until the whole body is in;
        // it returns 0 once the peer has closed.
        while (i < length)
        {
            int n = socket.Receive(receiveArr, i, length - i, SocketFlags.None);
            if (n == 0) throw new SocketConnectionReadException();
            i += n;
        }
		
        return new ReceiveMsg(receiveArr);
    }

    /// <summary>
    /// Reads the 4-byte length prefix, which may come in pieces.
    /// </summary>
    private int ReceiveInt()
    {
        byte[] receiveArr = new byte[4];
        int i = 0;
        while (i < 4)
        {
            int n = socket.Receive(receiveArr, i, 4 - i, SocketFlags.None);
            // Receive returns 0 once the peer has closed.
            if (n == 0) throw new SocketConnectionReadException();
            i += n;
        }

        return TypeConvert.getInt(receiveArr, false);
    }
}
