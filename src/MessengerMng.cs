using System.Text;

public class MessengerMng {
	// A packet that no scene took is a message for the player: its data is UTF-8 text.
	public bool MsgReceiveProcess( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		MngGUI.MessageBox( Encoding.UTF8.GetString( bData ) );
		return true;
	}
}
