using UnityEngine;

// The message box: one at a time, a new one replaces it.
public static class MngGUI {
	public delegate void dele();

	private static string	m_strText;		// null while no box is open
	private static float	m_fCloseTime;	// in Time.time
	private static string[]	m_strButtons;
	private static dele[]	m_Funcs;

	public static void ChangeLanguage( _LANGUAGETYPE_ eLanguage ){
		ClientMain.LANGUAGETYPE = eLanguage;
	}

	public static void MessageBox( string strText ){
		MessageBox( strText, null );
	}

	// No button: the box closes itself after fTime seconds of game time.
	public static void MessageBox( string strText, float fTime ){
		Open( strText, Time.time + fTime, new string[0], new dele[0] );
	}

	public static void MessageBox( string strText, dele Func_OK ){
		Open( strText, float.MaxValue, new string[]{ "OK" }, new dele[]{ Func_OK } );
	}

	public static void MessageBox( string strText, dele Func_Yes, dele Func_No ){
		Open( strText, float.MaxValue, new string[]{ "Yes", "No" }, new dele[]{ Func_Yes, Func_No } );
	}

	private static void Open( string strText, float fCloseTime, string[] strButtons, dele[] Funcs ){
		m_strText = strText;
		m_fCloseTime = fCloseTime;
		m_strButtons = strButtons;
		m_Funcs = Funcs;
	}

	public static void OnGUI(){
		if( m_strText != null && Time.time >= m_fCloseTime ) m_strText = null;
		if( m_strText == null ) return;

		GUI.Box( new Rect( 80, 60, 320, 200 ), m_strText );
		for( int i = 0; i < m_strButtons.Length; i++ ){
			if( GUI.Button( new Rect( 100 + i * 150, 200, 130, 40 ), m_strButtons[i] ) ){
				// Closed first, so that the button's function may open another box.
				dele Func = m_Funcs[i];
				m_strText = null;
				if( Func != null ) Func();
				return;
			}
		}
	}
}
