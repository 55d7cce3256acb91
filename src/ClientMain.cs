/*
 * ClientMain is a Unity component that boots the client once and then drives it every frame. Awake
 * runs InitClientMain, which loads data, starts the local server and network, registers the scenes
 * in a shared static SceneMgr, picks the UI language and adds handlers to the global packet and
 * update managers. Update pumps the network, then the scene manager, then the global update list,
 * and OnGUI forwards to the scene manager. Incoming packets go to the scene manager first and fall
 * back to the global packet processor. Static helpers expose the shared managers, pause through
 * Time.timeScale, log only when DISPLAY_LOG is set, and show message boxes looked up by string
 * key.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class ClientMain : MonoBehaviour{
	/// <summary>
	/// Stays null until RegisterScene runs from Awake, so static calls that use it before then,
	/// such as PushTransitScene or ReceiveProcess, dereference null; only GetScene checks for it.
	/// </summary>
	private static SceneMgr						m_SceneMgr;
	private static MessengerMng					m_MsgMng					= new MessengerMng();
	/// <summary>
	/// Fallback for packets no scene claims; InitClientMain adds the messenger's receive handler to
	/// it.
	/// </summary>
	private static GlobalPacketProc				m_GPacketProc				= new GlobalPacketProc();
	private static GlobalUpdateMng				m_GUpdateMng				= new GlobalUpdateMng();
	
	public static ushort GAME_VERSION			= 0;
	/// <summary>
	/// InitClientMain sets this to PLAY_RUNNING; ExitClientMain skips the return to home while it
	/// is PLAY_QUICKRACE.
	/// </summary>
	public static _PlayMode_ PLAYMODE			= _PlayMode_.PLAY_NONE;
	/// <summary>
	/// While false, DebugMsg, WarningMsg and ErrorMsg print nothing, including the exceptions
	/// caught in Update, OnGUI and ReceiveProcess.
	/// </summary>
	public static bool DISPLAY_LOG				= false;
	public static bool LOCALSERVER				= true;
	public static _LANGUAGETYPE_ LANGUAGETYPE	= _LANGUAGETYPE_.en;

	public static bool m_bAutoStart				= false;
	public static string				m_LastDebugStr				= string.Empty;

	~ClientMain(){
	}

	//------------------------------------------------------
	//-- SceneManager Process
	//------------------------------------------------------
	private void OnDestroy(){
		AssetBundleMng.DestroyAllBundle();
	}

	public EFLocalServer m_LocalServer;

	public static void PushTransitScene( ESceneID eSceneID ){
		m_SceneMgr.PushTransitScene(eSceneID);
	}
	
	/// <summary>
	/// Returns true when a handler claims the packet. An exception from the scene path is logged
	/// and the packet then goes on to the global processor, so a throwing scene handler does not
	/// drop it; an exception from the global processor is not caught here.
	/// </summary>
	public static bool ReceiveProcess( byte btType, byte[] bData, EPacketOrder PacketOrder ){
		try {
			if( m_SceneMgr.ReceiveProcess(btType, bData, PacketOrder) == true ) return true;
		} catch(System.Exception e) {
			WarningMsg (e.ToString());
		}
		
		return m_GPacketProc.ReceiveProcess(btType, bData, PacketOrder);
	}
	
	public static void ExitClientMain(){
		// GetScene returns null when the home scene is missing or the scene manager is not built
		// yet, so the disconnect notice is skipped in that case.
		SceneHome HomeScene = GetScene(ESceneID.EScene_Home) as SceneHome;
		if( null != HomeScene ) HomeScene.OnDisconnectNetwork();
		
		if( PLAYMODE != _PlayMode_.PLAY_QUICKRACE )
			PushTransitScene( ESceneID.EScene_Home );
	}
	public static void DisconnectNetWork(){
		m_SceneMgr.OnDisconnectNetwork();
		// ExitClientMain is passed as the OK callback, so the return to home waits until the
		// player dismisses the message.
		ClientMain.ShowMessageOK("IPHONE_COMMON_MSG_0", ClientMain.ExitClientMain );
	}
	
	//------------------------------------------------------
	//-- GetScene
	//------------------------------------------------------
	public static SceneRoot GetScene( ESceneID eSceneID ){
		if( m_SceneMgr != null ) return m_SceneMgr.GetSceneByID( eSceneID );
		else return null;
	}

	public static SceneMgr GetSceneMgr(){
		return m_SceneMgr;
	}
	
	public static MessengerMng GetMsgMng(){
		return m_MsgMng;
	}
	
	public static GlobalUpdateMng GetGUpdateMng(){
		return m_GUpdateMng;
	}
	
	public static void PauseClient(){
		Time.timeScale = 0;
	}
	
	public static void UnPauseClient(){
		Time.timeScale = 1.0f;
	}
	
	public static bool IsPauseClient(){
		// Any timeScale at or below zero counts as paused, not only the exact 0 set by
		// PauseClient.
		if( Time.timeScale <= 0.0f ) return true;
		else return false;
	}

	//------------------------------------------------------
	//-- MonoBehaviour
	//------------------------------------------------------
	public void Awake(){
		// Keeping this object across scene loads keeps its Update and OnGUI driving the scene
		// manager for the whole session.
		DontDestroyOnLoad(this);
		
		InitClientMain();
		Application.runInBackground = true;
	}
	
	public void Start(){
		// Start runs after Awake, so for a first user this forces LOCALSERVER on after
		// InitClientMain has already run.
		if(LocalDataMng.m_bFirstUser == true)
			LOCALSERVER = true;
	}

	public static void EnableAds ()
	{
		// The editor has no Android activity, so it returns before any JNI call.
		if(Application.isEditor == true)
		{
			return;
		}
		// Reads UnityPlayer's static currentActivity field and calls the no-argument EnableAds
		// method only if that activity is an instance of the named Java class; otherwise nothing
		// happens.
		JavaVM.AttachCurrentThread();
		IntPtr unityPlayer = JNI.FindClass("com/unity3d/player/UnityPlayer");
		int currentActivityField = JNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
		IntPtr currentActivity = JNI.GetStaticObjectField(unityPlayer, currentActivityField);
		IntPtr adMobActivityClass = JNI.FindClass ("com/MELVARO/EFAndroid/AdMobTestActivity");
		int enableMethodID = JNI.GetMethodID (adMobActivityClass, "EnableAds", "()V");
		if (JNI.IsInstanceOf (currentActivity, adMobActivityClass) != 0) {
			JNI.CallVoidMethod (currentActivity, enableMethodID);
		}
	}

	public static void DisableAds ()
	{
		if(Application.isEditor == true)
		{
			return;
		}
		// Same lookup as EnableAds, but it calls the activity's DisableAds method.
		JavaVM.AttachCurrentThread();
		IntPtr unityPlayer = JNI.FindClass("com/unity3d/player/UnityPlayer");
		int currentActivityField = JNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
		IntPtr currentActivity = JNI.GetStaticObjectField(unityPlayer, currentActivityField);
		IntPtr adMobActivityClass = JNI.FindClass ("com/MELVARO/EFAndroid/AdMobTestActivity");
		int disableMethodID = JNI.GetMethodID (adMobActivityClass, "DisableAds", "()V");
		if (JNI.IsInstanceOf (currentActivity, adMobActivityClass) != 0) {
			JNI.CallVoidMethod (currentActivity, disableMethodID);
		}
	}

	//システム地域設定を取得
	public string GetLocale ()
	{
		// In the editor the Unity system language maps to a locale code; any language not listed,
		// such as Portuguese, falls out of the switch to the "en" return at the end.
		if(Application.isEditor == true)
		{
			//Editor
			SystemLanguage language = Application.systemLanguage;
			Debug.Log("GetLocale = " + language.ToString());
			switch(language)
			{
			case SystemLanguage.Japanese:
				return "ja";
			case SystemLanguage.Chinese:
				return "zh-Hans";
			case SystemLanguage.German:
				return "de";
			case SystemLanguage.Korean:
				return "ko";
			case SystemLanguage.Italian:
				return "it";
			case SystemLanguage.English:
				return "en";
			case SystemLanguage.Spanish:
				return "es";
			case SystemLanguage.French:
				return "fr";
			case SystemLanguage.Russian:
				return "ru";
			}
		}
		else
		{
			JavaVM.AttachCurrentThread();
			IntPtr unityPlayer = JNI.FindClass("com/unity3d/player/UnityPlayer");
			int currentActivityField = JNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
			IntPtr currentActivity = JNI.GetStaticObjectField(unityPlayer, currentActivityField);
			IntPtr adMobActivityClass = JNI.FindClass ("com/MELVARO/EFAndroid/AdMobTestActivity");
			int GetLocaleMethodID = JNI.GetMethodID (adMobActivityClass, "GetLocale", "()Ljava/lang/String;");
			if (JNI.IsInstanceOf (currentActivity, adMobActivityClass) != 0) {
				//native側からのロケール取得
				IntPtr value = JNI.CallObjectMethod (currentActivity, GetLocaleMethodID);
				// The Java string returned by the activity is read as UTF chars and turned into a
				// managed string with PtrToStringAnsi before the chars are released.
				IntPtr strptr = JNI.GetStringUTFChars (value, 0);
				string locale = Marshal.PtrToStringAnsi (strptr);
				JNI.ReleaseStringUTFChars(value,strptr);//メモリを開放しないと後でコケる
				return locale;
			}
		}
		// Reached for editor languages not in the switch and on a device whose activity is not the
		// expected class.
		return "en";
	}

	public void InitClientMain(){
		if( Application.platform == RuntimePlatform.OSXPlayer ){
			// The macOS standalone player gets a fixed 960x640 window.
			Screen.SetResolution(960, 640, false);
		}
		
		PLAYMODE = _PlayMode_.PLAY_RUNNING;
		
		// DataMng must be ready before RegisterScene and before the stored LanguageType is read
		// below.
		DataMng.Init();
		
		//サーバ情報初期化
		EFLocalServer.Init();
		NetMng.Init();
		
		RegisterScene();

		//言語フラグチェック

		if( DataMng.m_GameOption.m_OptionData.LanguageType == -1 ){
			//システム言語設定を取得
			string strlocale = GetLocale();
			
			// A stored LanguageType of -1 means no language was chosen yet. The locale code maps
			// to the enum, both Chinese codes go to cn, and any other code goes to en, so "pt"
			// ends up as en.
			switch(strlocale)
			{
			case "en":
				LANGUAGETYPE = _LANGUAGETYPE_.en;
				break;
			case "ja":
				LANGUAGETYPE = _LANGUAGETYPE_.jp;
				break;
			case "ko":
				LANGUAGETYPE = _LANGUAGETYPE_.kr;
				break;
			case "ru":
				LANGUAGETYPE = _LANGUAGETYPE_.ru;
				break;
			case "zh-Hans":
				LANGUAGETYPE = _LANGUAGETYPE_.cn;
				break;
			case "zh-Hant":
				LANGUAGETYPE = _LANGUAGETYPE_.cn;
				break;
			case "de":
				LANGUAGETYPE = _LANGUAGETYPE_.de;
				break;
			case "es":
				LANGUAGETYPE = _LANGUAGETYPE_.es;
				break;
			case "fr":
				LANGUAGETYPE = _LANGUAGETYPE_.fr;
				break;
			case "it":
				LANGUAGETYPE = _LANGUAGETYPE_.it;
				break;
			default:
				LANGUAGETYPE = _LANGUAGETYPE_.en;
				break;
			}
			// Saving the choice makes later launches take the else branch and skip locale
			// detection.
			DataMng.m_GameOption.m_OptionData.LanguageType = (int)LANGUAGETYPE;
			DataMng.m_GameOption.WriteOption();
			
			MngGUI.ChangeLanguage(LANGUAGETYPE);
		}
		else {
			// The stored integer is cast straight to the enum and applied.
			MngGUI.ChangeLanguage((_LANGUAGETYPE_)DataMng.m_GameOption.m_OptionData.LanguageType);
		}
		
		// Packets no scene claims reach the messenger through the global packet processor.
		m_GPacketProc.AddDelegateFunc( m_MsgMng.MsgReceiveProcess );

		// These run every frame from m_GUpdateMng.Update, after the scene manager's update.
		m_GUpdateMng.AddDelegateFunc( DataMng.GetAchiveMng().UpdateAchive );
		m_GUpdateMng.AddDelegateFunc( EFLocalServer.Update );

		//アセットバンドルマネージャ初期化
		BoResourceManager.Initialize( false );
		BoVisualEntityManager.Initialize();
		
		//画面をランドスケープ
		Screen.orientation = ScreenOrientation.Landscape;
		//画面がスリープしないように
		iPhoneSettings.screenCanDarken = false;
		//画面を回転しないように
		iPhoneKeyboard.autorotateToPortrait = false;
		// With portrait and right-landscape autorotation turned off, the screen stays in the
		// landscape orientation set above.
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
	}

	private void RegisterScene(){
		// m_SceneMgr is static, so this check makes scene registration and the first transition
		// happen only once per process, even if Awake runs again.
		if( m_SceneMgr == null ){
			m_SceneMgr = new SceneMgr();
			
			m_SceneMgr.RegisterScene( new SceneInit( ESceneID.EScene_Init ) );
			m_SceneMgr.RegisterScene( new SceneLogo( ESceneID.EScene_Logo ) );
			m_SceneMgr.RegisterScene( new SceneHome( ESceneID.EScene_Home ) );
			m_SceneMgr.RegisterScene( new SceneMatchPlay( ESceneID.EScene_MatchPlay ) );
			m_SceneMgr.RegisterScene( new SceneGarage( ESceneID.EScene_Garage ) );
			m_SceneMgr.RegisterScene( new SceneWait( ESceneID.EScene_Wait) );
			m_SceneMgr.RegisterScene( new SceneReady( ESceneID.EScene_Ready) );
			m_SceneMgr.RegisterScene( new SceneLoading( ESceneID.EScene_Loading) );
			m_SceneMgr.RegisterScene( new SceneGame( ESceneID.EScene_Game) );
			m_SceneMgr.RegisterScene( new SceneResult( ESceneID.EScene_Result) );
			m_SceneMgr.RegisterScene( new SceneShop ( ESceneID.EScene_Shop) );
			m_SceneMgr.RegisterScene( new SceneCareer( ESceneID.EScene_Career) );
			m_SceneMgr.RegisterScene( new SceneNewUser( ESceneID.EScene_NewUser) );
			m_SceneMgr.RegisterScene( new SceneQuickRace( ESceneID.EScene_QuickRace) );
			m_SceneMgr.RegisterScene( new SceneTimeAttack( ESceneID.EScene_TimeAttack) );
			m_SceneMgr.RegisterScene( new SceneAchivement( ESceneID.EScene_Achivement) );
			m_SceneMgr.RegisterScene( new SceneOption( ESceneID.EScene_Option) );
			m_SceneMgr.RegisterScene( new SceneProfile( ESceneID.EScene_Profile) );
			m_SceneMgr.RegisterScene( new SceneProRace( ESceneID.EScene_ProRace) );
			m_SceneMgr.RegisterScene( new ScenePremium( ESceneID.EScene_Premium));

			// The init scene is queued as the first transition, so the client starts there.
			m_SceneMgr.PushTransitScene( ESceneID.EScene_Init );
		}
	}
	
	private void Update(){
		try {
			// Order per frame: network input first, then the scenes, then the global update list.
			NetMng.UpdateProcess();
			m_SceneMgr.Update();

			m_GUpdateMng.Update();
		} catch(System.Exception e) {
			// An exception in any step skips the steps after it for that frame and is only logged.
			WarningMsg (e.ToString());
		}
	}
	
	private void OnGUI(){
		try {
			m_SceneMgr.OnGUI();
		} catch(Exception e) {
			WarningMsg (e.ToString());
		}
	}
	
	void OnApplicationPause(bool pause){
	}
	
	void OnApplicationFocus( bool bFocus ){
	}
	
	void OnApplicationQuit(){
		NetMng.DebugMsg("OnApplicationQuit");
		// The network is disconnected when the application quits.
		NetMng.DisConnectNet();
	}

	private static Dictionary<string, int> cr = null;
	
	//------------------------------------------------------
	//-- デバック
	//------------------------------------------------------
	public static void DebugMsg (object strMsg){
		if( DISPLAY_LOG ) Debug.Log( strMsg );
	}
	
	public static void WarningMsg(object strMsg){
		if( DISPLAY_LOG ) Debug.LogWarning( strMsg );
	}
	
	public static void ErrorMsg(object strMsg){
		if( DISPLAY_LOG ) Debug.LogError( strMsg );
	}
	
	public static void Break (){
	}
	
	public static void Assert(bool bRet, string strMsg){
	}
	
	//------------------------------------------------------
	//-- GUI
	//------------------------------------------------------
	public static void ShowMessage( string strTypeString ){
		// Callers pass a string table key, such as "IPHONE_COMMON_MSG_0", not display text; the
		// localized text is looked up here.
		MngGUI.MessageBox( DataMng.m_StringTable.GetMsgString( strTypeString ) );
	}
	
	public static void ShowMessageTimeClose( string strTypeString, float fTime ){
		// fTime is passed along to MngGUI.MessageBox with the localized text.
		MngGUI.MessageBox( DataMng.m_StringTable.GetMsgString( strTypeString ), fTime );
	}
	
	protected void FixedUpdate(){
	}

	public static void ShowMessageYesNo( string strTypeString, MngGUI.dele Func_Yes, MngGUI.dele Func_NO ){		//はい/いいえ
		// Func_Yes and Func_NO are handed to the message box as the callbacks for its two answers.
		MngGUI.MessageBox( DataMng.m_StringTable.GetMsgString( strTypeString ), Func_Yes, Func_NO );
	}
	
	public static void ShowMessageOK( string strTypeString, MngGUI.dele Func_OK ){			//OK
		MngGUI.MessageBox( DataMng.m_StringTable.GetMsgString( strTypeString ), Func_OK );
	}
}
