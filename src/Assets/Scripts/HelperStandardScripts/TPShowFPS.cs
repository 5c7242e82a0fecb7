using UnityEngine;

[ExecuteInEditMode]
public class TPShowFPS : MonoBehaviour
{
 // It calculates frames/second over each updateInterval,
 // so the display does not keep changing wildly.
  GUIText gui;
  float lastInterval; // Last interval end time
  int frames = 0; // Frames over current interval
  float updateInterval = 1; // How often should the number update?
  
 
  void Start()
  {
  	lastInterval = Time.realtimeSinceStartup;
  	frames = 0;
  }
  
  /// <summary>
  /// The display is HideAndDontSave, so it is destroyed here. The first interval after re-enabling
  /// creates a new one.
  /// </summary>
  void OnDisable()
  {
  	if(gui)
  	{
  		UnityEngine.Object.DestroyImmediate(gui.gameObject);
  	}
  }

 void  Update(){
  ++frames;
  // Unscaled real time, so a game paused through timeScale still reports the real rate.
  float timeNow = Time.realtimeSinceStartup;
  
  if (timeNow > lastInterval + updateInterval)
  {
	  if(gui == null)
	  {
		  GameObject go = new GameObject("FPS Display", typeof(GUIText));
		  go.hideFlags = HideFlags.HideAndDontSave;
		  go.transform.position = new Vector3(0,0,0);
		  this.gui = go.guiText;
		  this.gui.pixelOffset = new Vector2(Screen.width - 110, Screen.height - 5);
	  }
	  
   // Average over the last interval: 45 frames in 1.5 s give 30 FPS and 33.3 ms.
   float fps = frames/(timeNow - lastInterval);
   // Max keeps ms finite even when fps is 0.
   float ms = 1000f/Mathf.Max(fps, 0.00001f);
   
   gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
   frames = 0;
   lastInterval = timeNow;
  }
 }
}
