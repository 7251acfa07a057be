/*
 * Scales coordinates laid out for an 800 by 480 reference screen to the current screen; getX(400)
 * returns half of Screen.width.
 */
using UnityEngine;

public class Utils {

	public static float getX(float valX)
	{
		float ratioX = ((valX/800f) * 100) ;
		return (ratioX /100) * Screen.width ;
	}
	
	public static float getY(float valY)
	{
		float ratioY = ((valY/480f) * 100) ;
		return (ratioY /100) * Screen.height ;
	}
	
	public bool isBackKeyPressed()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			return true ;
		}
		return false;
	}
}
