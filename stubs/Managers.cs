// Stand-ins for the achievement, asset bundle, resource and visual entity parts, which this
// source holds nothing of.
public class AchiveMng {
	public void UpdateAchive(){
	}
}

public static class AssetBundleMng {
	public static void DestroyAllBundle(){
	}
}

public static class BoResourceManager {
	public static void Initialize( bool bUseAssetBundle ){
	}
}

public static class BoVisualEntityManager {
	public static void Initialize(){
	}
}
