/*
 * Shows frames per second in this object's GUIText, recounted updateRate times a second.
 */
using UnityEngine; 

public class frame : MonoBehaviour 
{
	public string txt2no;
	public GUIText yourGUItext;
	public float deltaTime = 0.0f; 
	public float fps; 
	public int frameCount=0;
	
	public float nextUpdate=0; 
	public float currentFps = 0;   
	
	public float updateRate = 4.0f;
	void Start () 
	{ 
	} 
	
	void Update () 
	{          
		
		deltaTime += Time.deltaTime; 
		deltaTime /= 2.0f; 
		fps = 1.0f / deltaTime;  
		


		frameCount++; 
		if(Time.time > nextUpdate) { 
			
			nextUpdate = Time.time + 1.0f/updateRate; 
			// Frames counted in a 1/updateRate window, times updateRate; for example, 15 frames in
			// 0.25 s shows 60.
			currentFps = frameCount * updateRate; 
			frameCount = 0; 
		} 
		
		txt2no = currentFps.ToString(); 
		guiText.text = txt2no;
	} 
	
}
