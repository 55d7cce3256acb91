using System;
using System.Collections.Generic;

// Offers a packet to its functions in the order added, until one takes it.
public class GlobalPacketProc {
	private List<Func<byte, byte[], EPacketOrder, bool>> m_Funcs = new List<Func<byte, byte[], EPacketOrder, bool>>();

	public void AddDelegateFunc( Func<byte, byte[], EPacketOrder, bool> Func ){
		m_Funcs.Add( Func );
	}

	public bool ReceiveProcess( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		foreach( var Func in m_Funcs ){
			if( Func( btType, bData, PacketOrder ) == true ) return true;
		}
		return false;
	}
}
