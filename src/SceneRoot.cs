// The base of every scene: SceneMgr calls these hooks on the active one.
public class SceneRoot {
	private ESceneID m_eSceneID;

	public SceneRoot( ESceneID eSceneID ){
		m_eSceneID = eSceneID;
	}

	public ESceneID GetSceneID(){
		return m_eSceneID;
	}

	public virtual void Update(){
	}

	public virtual void OnGUI(){
	}

	// false: the packet is not taken.
	public virtual bool ReceiveProcess( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		return false;
	}

	public virtual void OnDisconnectNetwork(){
	}
}
