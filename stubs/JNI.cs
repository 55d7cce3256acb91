// Stand-in for an Android device reached through JNI: classes, fields, methods, objects and
// strings are handles to their names. The current activity is an AdMobTestActivity while
// m_bAdActivity holds; its EnableAds, DisableAds and GetLocale act on the fields below.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static class JavaVM {
	public static void AttachCurrentThread(){
	}
}

public static class JNI {
	public static bool		m_bAdActivity	= true;
	public static bool		m_bAdsOn		= false;
	public static string	m_Locale		= "en";

	private static List<string> m_Names = new List<string>();

	private static int Handle( string strName ){
		if( m_Names.Contains( strName ) == false ) m_Names.Add( strName );
		return m_Names.IndexOf( strName ) + 1;
	}

	private static string Name( IntPtr handle ){
		return m_Names[(int)handle - 1];
	}

	public static IntPtr FindClass( string name ){ return Handle( name ); }
	public static int GetStaticFieldID( IntPtr clazz, string name, string sig ){ return Handle( name ); }
	public static int GetMethodID( IntPtr clazz, string name, string sig ){ return Handle( name ); }
	public static IntPtr GetStaticObjectField( IntPtr clazz, int fieldID ){ return Handle( "the current activity" ); }

	public static int IsInstanceOf( IntPtr obj, IntPtr clazz ){
		return ( m_bAdActivity && Name( clazz ).EndsWith( "/AdMobTestActivity" ) ) ? 1 : 0;
	}

	public static void CallVoidMethod( IntPtr obj, int methodID ){
		m_bAdsOn = ( Name( methodID ) == "EnableAds" );
	}

	// GetLocale: a Java string of the device's locale.
	public static IntPtr CallObjectMethod( IntPtr obj, int methodID ){
		return Handle( m_Locale );
	}

	public static IntPtr GetStringUTFChars( IntPtr str, int isCopy ){
		return Marshal.StringToCoTaskMemUTF8( Name( str ) );
	}

	public static void ReleaseStringUTFChars( IntPtr str, IntPtr chars ){
		Marshal.FreeCoTaskMem( chars );
	}
}
