// Stand-in for the Unity engine: only the members the client uses, with the console as the
// screen. The player (Player.cs) moves Time on and sets the button clicked in each frame.
using System;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static void DontDestroyOnLoad( Object target ){}
	}

	public class MonoBehaviour : Object {
		// Calls the named method, private ones included, as the engine calls Awake, Update and the rest.
		public void SendMessage( string methodName ){
			GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( this, null );
		}
	}

	public static class Time {
		public static float timeScale = 1.0f, time = 0.0f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public enum RuntimePlatform { LinuxEditor, OSXPlayer }
	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Russian, Spanish }

	public static class Application {
		public static bool isEditor = true, runInBackground = false;
		public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = AppContext.BaseDirectory;
	}

	public enum ScreenOrientation { Landscape }

	public static class Screen {
		public static ScreenOrientation orientation;
		public static void SetResolution( int width, int height, bool fullscreen ){}
	}

	public static class iPhoneSettings {
		public static bool screenCanDarken = true;
	}

	public static class iPhoneKeyboard {
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight;
	}

	public static class Debug {
		public static void Log( object message ){ Console.WriteLine( message ); }
		public static void LogWarning( object message ){ Console.WriteLine( "Warning: " + message ); }
		public static void LogError( object message ){ Console.WriteLine( "Error: " + message ); }
	}

	public struct Rect {
		public Rect( float x, float y, float width, float height ){}
	}

	public static class GUI {
		// The label of the button that the player clicks in this frame.
		public static string clicked = "";

		public static void Box( Rect position, string text ){
			Console.WriteLine( "[ " + text + " ]" );
		}

		public static bool Button( Rect position, string text ){
			Console.WriteLine( "< " + text + " >" );
			return text == clicked;
		}
	}
}
