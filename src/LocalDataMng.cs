/// <summary>
/// DataMng.Init sets m_bFirstUser when no saved options file exists.
/// </summary>
public class LocalDataMng {
	public static bool m_bFirstUser = false;
}
