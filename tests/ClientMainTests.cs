/*
 * Drives ClientMain as Player does: Launch clears the static scene manager, picks the options
 * folder and sends Awake and Start, and Frame runs one Update and OnGUI while capturing the
 * console, where GUI prints boxes and buttons. Tests read that drawn text to see what reached the
 * player.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

// ClientMain driven as the player drives it. Its state is static, so the tests run one at a time.
public class ClientMainTests {
	class TestScene() : SceneRoot( ESceneID.EScene_Game ) {
		public bool m_bTake, m_bThrow;
		public int m_nDisconnects;
		/// <summary>
		/// Throws on one Update only, since the flag clears itself first.
		/// </summary>
		public override void Update(){ if( m_bThrow ){ m_bThrow = false; throw new Exception( "scene" ); } }
		public override bool ReceiveProcess( byte btType, byte[] bData, EPacketOrder PacketOrder ){ return m_bTake; }
		public override void OnDisconnectNetwork(){ m_nDisconnects++; }
	}

	// As in a new process, before Awake.
	static void NewProcess(){
		// A null scene manager is the state before Awake, so GetScene then returns null.
		typeof( ClientMain ).GetField( "m_SceneMgr", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, null );
	}

	// A new process's launch, with a new options folder unless one is given.
	static ClientMain Launch( SystemLanguage eLanguage, string strDataPath = null ){
		NewProcess();
		// A fresh folder has no GameOption.txt, so the launch counts as a first user; an earlier
		// folder keeps its saved language.
		Application.persistentDataPath = strDataPath ?? Directory.CreateTempSubdirectory().FullName;
		Application.systemLanguage = eLanguage;
		// Reset because the ads and locale tests leave isEditor false.
		Application.isEditor = true;
		ClientMain Client = new ClientMain();
		Client.SendMessage( "Awake" );
		Client.SendMessage( "Start" );
		return Client;
	}

	static StringWriter m_Drawn = new StringWriter();

	// One frame; returns what the GUI drew.
	static string Frame( ClientMain Client, string strClicked = "" ){
		Console.SetOut( m_Drawn );
		m_Drawn.GetStringBuilder().Clear();
		Player.Frame( Client, strClicked );
		return m_Drawn.ToString();
	}

	static TestScene EnterTestScene( ClientMain Client ){
		TestScene Scene = new TestScene();
		ClientMain.GetSceneMgr().RegisterScene( Scene );
		ClientMain.PushTransitScene( ESceneID.EScene_Game );
		Frame( Client );
		return Scene;
	}

	// The local server sends a text; returns what the GUI drew in the frame after the server's.
	static string Deliver( ClientMain Client, string strText ){
		EFLocalServer.SendPacket( 1, Encoding.UTF8.GetBytes( strText ), default );
		Frame( Client );
		return Frame( Client );
	}

	[Fact]
	public void FirstLaunchSavesTheSystemLanguageAndALaterLaunchKeepsIt(){
		ClientMain.LOCALSERVER = false;
		// German maps to de and is saved, so the relaunch keeps de over Korean, and only the first
		// launch switches LOCALSERVER on.
		ClientMain Client = Launch( SystemLanguage.German );
		Assert.Equal( _LANGUAGETYPE_.de, ClientMain.LANGUAGETYPE );
		Assert.True( ClientMain.LOCALSERVER );
		Frame( Client );
		Assert.IsType<SceneInit>( ClientMain.GetSceneMgr().GetCurScene() );

		ClientMain.LOCALSERVER = false;
		Launch( SystemLanguage.Korean, Application.persistentDataPath );
		Assert.Equal( _LANGUAGETYPE_.de, ClientMain.LANGUAGETYPE );
		Assert.False( ClientMain.LOCALSERVER );
	}

	[Fact]
	public void AnExceptionEndsOnlyItsFrame(){
		ClientMain Client = Launch( SystemLanguage.English );
		TestScene Scene = EnterTestScene( Client );
		// The throw delays the text to the frame after Deliver's, and later frames still run.
		Scene.m_bThrow = true;
		Assert.DoesNotContain( "first", Deliver( Client, "first" ) );
		Assert.Contains( "[ first ]", Frame( Client ) );
	}

	[Fact]
	public void PushedSceneBecomesActiveOnTheNextFrame(){
		NewProcess();
		Assert.Null( ClientMain.GetScene( ESceneID.EScene_Shop ) );
		ClientMain Client = Launch( SystemLanguage.English );
		// Pushed before any frame, Shop overrides the pending SceneInit, since SceneMgr keeps only
		// the latest push.
		ClientMain.PushTransitScene( ESceneID.EScene_Shop );
		Assert.Null( ClientMain.GetSceneMgr().GetCurScene() );
		Frame( Client );
		Assert.Same( ClientMain.GetScene( ESceneID.EScene_Shop ), ClientMain.GetSceneMgr().GetCurScene() );
	}

	[Fact]
	public void ServerPacketGoesToTheSceneFirstThenToTheMessenger(){
		ClientMain Client = Launch( SystemLanguage.English );
		TestScene Scene = EnterTestScene( Client );
		// A taken packet stops at the scene and never opens a box.
		Scene.m_bTake = true;
		Assert.DoesNotContain( "taken", Deliver( Client, "taken" ) );
		Scene.m_bTake = false;
		Assert.Contains( "[ Привет ]", Deliver( Client, "Привет" ) );
	}

	[Fact]
	public void LostConnectionReturnsHomeOnOKExceptInQuickRace(){
		ClientMain Client = Launch( SystemLanguage.Japanese );
		TestScene Scene = EnterTestScene( Client );
		ClientMain.DisconnectNetWork();
		Assert.Equal( 1, Scene.m_nDisconnects );
		// OK is pressed in the frame drawing the Japanese text; SceneHome becomes active one frame
		// later.
		Assert.Contains( "[ ネットワーク接続が切断されました。 ]", Frame( Client, "OK" ) );
		Frame( Client );
		Assert.IsType<SceneHome>( ClientMain.GetSceneMgr().GetCurScene() );

		Scene = EnterTestScene( Client );
		ClientMain.PLAYMODE = _PlayMode_.PLAY_QUICKRACE;
		ClientMain.DisconnectNetWork();
		Frame( Client, "OK" );
		Frame( Client );
		Assert.Same( Scene, ClientMain.GetSceneMgr().GetCurScene() );
	}

	[Fact]
	public void TimedMessageBoxStaysOpenWhilePaused(){
		ClientMain Client = Launch( SystemLanguage.English );
		ClientMain.PauseClient();
		Assert.True( ClientMain.IsPauseClient() );
		// Each frame adds 0.02 times timeScale to Time.time; while paused the box outlasts five
		// frames, 0.1 s at full speed, and after unpausing the time since opening reaches 0.02,
		// 0.04, then 0.06, passing the 0.05 close time on the third frame.
		ClientMain.ShowMessageTimeClose( "TIMED", 0.05f );
		for( int i = 0; i < 5; i++ ) Assert.Equal( "[ TIMED ]\n", Frame( Client ) );
		ClientMain.UnPauseClient();
		Frame( Client );
		Frame( Client );
		Assert.Equal( "", Frame( Client ) );
	}

	[Fact]
	public void MessageBoxesShowTheTableTextAndCallTheClickedButton(){
		ClientMain Client = Launch( SystemLanguage.French );
		ClientMain.ShowMessage( "IPHONE_COMMON_MSG_0" );
		// Button returns true when its label matches the clicked one, so OK is drawn and pressed
		// in one frame.
		Assert.Equal( "[ La connexion réseau a été perdue. ]\n< OK >\n", Frame( Client, "OK" ) );
		Assert.Equal( "", Frame( Client ) );

		string strCalled = "";
		ClientMain.ShowMessageYesNo( "ASK", () => strCalled += "Yes", () => strCalled += "No" );
		Assert.Equal( "[ ASK ]\n< Yes >\n< No >\n", Frame( Client, "No" ) );
		// The box closes before the Yes function runs, so the OK box it opens survives and gives
		// NoOK.
		ClientMain.ShowMessageYesNo( "ASK", () => ClientMain.ShowMessageOK( "NEXT", () => strCalled += "OK" ), null );
		Frame( Client, "Yes" );
		Assert.Contains( "[ NEXT ]", Frame( Client, "OK" ) );
		Assert.Equal( "NoOK", strCalled );
	}

	[Fact]
	public void AdsSwitchOnTheDeviceAndNotInTheEditor(){
		Application.isEditor = true;
		// In the editor m_bAdsOn stays false; on the device the called method's name sets it.
		ClientMain.EnableAds();
		Assert.False( JNI.m_bAdsOn );
		Application.isEditor = false;
		ClientMain.EnableAds();
		Assert.True( JNI.m_bAdsOn );
		ClientMain.DisableAds();
		Assert.False( JNI.m_bAdsOn );
	}

	[Fact]
	public void LocaleComesFromTheEditorLanguageOrTheDevice(){
		// Built without Awake: the editor locale follows systemLanguage, the device's comes from
		// the activity, and any other activity gives en.
		ClientMain Client = new ClientMain();
		Application.isEditor = true;
		Application.systemLanguage = SystemLanguage.German;
		Assert.Equal( "de", Client.GetLocale() );
		Application.isEditor = false;
		JNI.m_Locale = "zh-Hant";
		Assert.Equal( "zh-Hant", Client.GetLocale() );
		JNI.m_bAdActivity = false;
		Assert.Equal( "en", Client.GetLocale() );
		JNI.m_bAdActivity = true;
	}

	[Fact]
	public void NothingSentAfterQuitReachesTheClient(){
		ClientMain Client = Launch( SystemLanguage.English );
		Client.SendMessage( "OnApplicationQuit" );
		// Even two frames on, the packet never shows.
		Assert.DoesNotContain( "late", Deliver( Client, "late" ) );
		Client.SendMessage( "OnDestroy" );
	}
}
