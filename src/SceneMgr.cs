/*
 * Keeps one scene for each ESceneID and passes each frame's update, drawing, packets and
 * disconnect to the active scene. A switch is deferred: PushTransitScene only records the target,
 * and Update swaps it in before calling the scene.
 */
using System.Collections.Generic;

public class SceneMgr {
	private Dictionary<ESceneID, SceneRoot>	m_Scenes	= new Dictionary<ESceneID, SceneRoot>();
	private SceneRoot						m_CurScene;
	private SceneRoot						m_NextScene;

	public void RegisterScene( SceneRoot Scene ){
		// A second scene with the same ID replaces the first.
		m_Scenes[Scene.GetSceneID()] = Scene;
	}

	public SceneRoot GetSceneByID( ESceneID eSceneID ){
		SceneRoot Scene;
		// An unregistered ID gives null, which makes PushTransitScene cancel any pending switch.
		m_Scenes.TryGetValue( eSceneID, out Scene );
		return Scene;
	}

	public SceneRoot GetCurScene(){
		return m_CurScene;
	}

	// The scene becomes the active one at the start of the next Update.
	public void PushTransitScene( ESceneID eSceneID ){
		m_NextScene = GetSceneByID( eSceneID );
	}

	public void Update(){
		if( m_NextScene != null ){
			m_CurScene = m_NextScene;
			m_NextScene = null;
		}
		if( m_CurScene != null ) m_CurScene.Update();
	}

	// The message box is drawn over the scene.
	public void OnGUI(){
		if( m_CurScene != null ) m_CurScene.OnGUI();
		MngGUI.OnGUI();
	}

	public bool ReceiveProcess( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		if( m_CurScene == null ) return false;
		return m_CurScene.ReceiveProcess( btType, bData, PacketOrder );
	}

	public void OnDisconnectNetwork(){
		if( m_CurScene != null ) m_CurScene.OnDisconnectNetwork();
	}
}
