public enum _PlayMode_ {
	PLAY_NONE,
	PLAY_RUNNING,
	PLAY_QUICKRACE,
}

// The options store the language as this enum's int, -1 while none is chosen.
public enum _LANGUAGETYPE_ {
	en, jp, kr, ru, cn, de, es, fr, it,
}

public enum ESceneID {
	EScene_Init, EScene_Logo, EScene_Home, EScene_MatchPlay, EScene_Garage,
	EScene_Wait, EScene_Ready, EScene_Loading, EScene_Game, EScene_Result,
	EScene_Shop, EScene_Career, EScene_NewUser, EScene_QuickRace, EScene_TimeAttack,
	EScene_Achivement, EScene_Option, EScene_Profile, EScene_ProRace, EScene_Premium,
}

public enum EPacketOrder {
}
