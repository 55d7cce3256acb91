using System.IO;
using UnityEngine;

// The options, saved as one line of text in Application.persistentDataPath.
public class GameOption {
	public class OptionData {
		public int LanguageType = -1;
	}

	public OptionData m_OptionData = new OptionData();

	private static string GetFilePath(){
		return Path.Combine( Application.persistentDataPath, "GameOption.txt" );
	}

	// false: no options were saved.
	public bool ReadOption(){
		if( File.Exists( GetFilePath() ) == false ) return false;
		m_OptionData.LanguageType = int.Parse( File.ReadAllText( GetFilePath() ) );
		return true;
	}

	public void WriteOption(){
		File.WriteAllText( GetFilePath(), m_OptionData.LanguageType.ToString() );
	}
}
