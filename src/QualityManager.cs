/*
 * Picks a graphics quality tier from device memory the first time CurrentQuality is read, then
 * applies the matching anti-aliasing and skin blend weights once.
 */
using UnityEngine;

public class QualityManager {
	private static Quality currentQuality = Quality.Low;
	public static bool hasInit = false ;
	/// <summary>
	/// The first read runs detection and applies the settings. hasInit is set inside DetectQuality,
	/// so later reads only return the stored tier.
	/// </summary>
	public static Quality CurrentQuality { 
		get{
			if(!hasInit){
				DetectQuality();
				SetQuality();
				
			}
			return currentQuality;
		}
	}
	
	private static void SetQuality(){
		switch(currentQuality){
		// Low keeps the current QualitySettings unchanged.
		case Quality.Low:
			break;
		case Quality.Medium:
			QualitySettings.antiAliasing = 2 ;
			QualitySettings.blendWeights = BlendWeights.TwoBones ;
			break;
		case Quality.High:
			QualitySettings.blendWeights = BlendWeights.TwoBones ;
			QualitySettings.antiAliasing = 4 ;
			break;
		}
	}
	
	private static void DetectQuality(){
		hasInit = true ;
		Quality memoryQuality = GetMemoryQuality();
		Quality graphicsQuality = GetGMemoryQuality();
		
		// When the graphics memory tier ranks below the system memory tier, the tier becomes the
		// memory tier's value minus 100; otherwise the memory tier is used as is.
		if(graphicsQuality < memoryQuality){
			currentQuality = memoryQuality-100;
		}
		else{
			currentQuality = memoryQuality;
		}
	}

	/// <summary>
	/// systemMemorySize is in megabytes: 700 gives Medium and 1024 gives High.
	/// </summary>
	public static Quality GetMemoryQuality(){
		int memorySize = SystemInfo.systemMemorySize;
		if (memorySize < 500) {
			return Quality.Low;
		}			
		else if (memorySize < 900){
			return Quality.Medium;
		}
		else {
			return Quality.High;
		}
	}

	public static Quality GetGMemoryQuality(){
		int graphicsSize = SystemInfo.graphicsMemorySize;
		if (graphicsSize < 130) {
			return Quality.Low;
		}			
		else if (graphicsSize < 300){
			return Quality.Medium;
		}
		else {
			return Quality.High;
		}	
	}

	/// <summary>
	/// Overwrites the stored tier from screen width (900 gives Medium) without applying settings or
	/// setting hasInit. If this is called before the first CurrentQuality read, detection will
	/// replace the value.
	/// </summary>
	public static void SetQualityByScreenWidth(){
		if(Screen.width<800){
			currentQuality = Quality.Low ;
		}
		else if(Screen.width<1000){
			currentQuality = Quality.Medium ;
		}
		else{
			currentQuality = Quality.High ;
		}
	}
}
