using System.Collections.Generic;

// The client's connection: the server it is connected to hands it packets, which reach
// ClientMain.ReceiveProcess in order on the next UpdateProcess.
public static class NetMng {
	// null while disconnected.
	private static Queue<(byte, byte[], EPacketOrder)> m_RecvQueue;

	public static void Init(){
		m_RecvQueue = new Queue<(byte, byte[], EPacketOrder)>();
	}

	public static void ReceivePacket( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		if( m_RecvQueue != null ) m_RecvQueue.Enqueue( ( btType, bData, PacketOrder ) );
	}

	public static void UpdateProcess(){
		while( m_RecvQueue != null && m_RecvQueue.Count > 0 ){
			var Recv = m_RecvQueue.Dequeue();
			ClientMain.ReceiveProcess( Recv.Item1, Recv.Item2, Recv.Item3 );
		}
	}

	public static void DisConnectNet(){
		m_RecvQueue = null;
	}

	public static void DebugMsg( object strMsg ){
		ClientMain.DebugMsg( strMsg );
	}
}
