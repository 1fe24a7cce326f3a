/*
 * A loading bar that survives scene loads. In LoadCity mode it loads "ParkingLots" and fills the
 * whole bar. Otherwise it loads "LightMappingScene" and fills the first half.
 * LightMappingSceneControl then supplies the level load for the second half.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour {

	public enum LoadType
	{
		LoadCity,
		LoadLightMapping,
		LoadLevel
	}
	
	public tk2dTiledSprite stripe;
	
	public Vector2 dimensionsVector2;
	
	public AsyncOperation ao;
	
	public static LoadingWidgetControl Instance;
	
	public static LoadType currentType = LoadType.LoadCity;
	
	void Start () 
	{
		Instance = this;
		
		if(currentType == LoadType.LoadCity)
		{
			ao = Application.LoadLevelAsync("ParkingLots");
			DontDestroyOnLoad(gameObject);

			TimeReduceControl.InitResources();
		}
		else
		{
			ao = Application.LoadLevelAsync("LightMappingScene");
			DontDestroyOnLoad(gameObject);
		}

		if(currentType == LoadType.LoadLevel)
		{
			AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
			AdmobAd.Instance().LoadInterstitialAd();
		}
		
		// Later widgets start in light-mapping mode instead of the city load.
		currentType = LoadType.LoadLightMapping;
		
		dimensionsVector2 = stripe.dimensions;
		// The bar starts at zero width and keeps its height.
		stripe.dimensions = new Vector2(0,dimensionsVector2.y);
	}
	
	void Update () 
	{
		float dx = 0.0f;
		if(currentType == LoadType.LoadCity)
		{
			dx = dimensionsVector2.x * ao.progress;
		}
		else if(currentType == LoadType.LoadLightMapping)
		{
			dx = dimensionsVector2.x * ao.progress/2;
		}
		else
		{
			// Example: width 10 and progress 0.5 give 2.5 + 5 = 7.5.
			dx = dimensionsVector2.x * ao.progress/2 + dimensionsVector2.x/2;
		}
		
		stripe.dimensions = new Vector2(dx,dimensionsVector2.y);
	}
}
