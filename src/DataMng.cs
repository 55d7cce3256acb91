public static class DataMng {
	public static GameOption	m_GameOption;
	public static StringTable	m_StringTable	= new StringTable();
	private static AchiveMng	m_AchiveMng		= new AchiveMng();

	// A first user is one with no saved options.
	public static void Init(){
		m_GameOption = new GameOption();
		LocalDataMng.m_bFirstUser = ( m_GameOption.ReadOption() == false );
	}

	public static AchiveMng GetAchiveMng(){
		return m_AchiveMng;
	}
}
