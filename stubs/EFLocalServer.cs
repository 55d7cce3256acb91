// Stand-in for the game's local server: what its logic sends reaches the client on the
// server's next frame.
using System.Collections.Generic;

public class EFLocalServer {
	private static List<(byte, byte[], EPacketOrder)> m_SendList = new List<(byte, byte[], EPacketOrder)>();

	public static void Init(){
		m_SendList.Clear();
	}

	public static void SendPacket( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		m_SendList.Add( ( btType, bData, PacketOrder ) );
	}

	public static void Update(){
		foreach( var Send in m_SendList ) NetMng.ReceivePacket( Send.Item1, Send.Item2, Send.Item3 );
		m_SendList.Clear();
	}
}
