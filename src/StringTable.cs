using System.Collections.Generic;

// The client's messages, one for each _LANGUAGETYPE_ in its order.
public class StringTable {
	private Dictionary<string, string[]> m_Table = new Dictionary<string, string[]>(){
		{ "IPHONE_COMMON_MSG_0", new string[]{
			"The network connection was lost.",
			"ネットワーク接続が切断されました。",
			"네트워크 연결이 끊어졌습니다.",
			"Сетевое соединение потеряно.",
			"网络连接已断开。",
			"Die Netzwerkverbindung wurde getrennt.",
			"Se ha perdido la conexión de red.",
			"La connexion réseau a été perdue.",
			"La connessione di rete è stata persa.",
		} },
	};

	// The key itself where the table lacks it.
	public string GetMsgString( string strKey ){
		string[] strMsgs;
		if( m_Table.TryGetValue( strKey, out strMsgs ) == false ) return strKey;
		return strMsgs[(int)ClientMain.LANGUAGETYPE];
	}
}
