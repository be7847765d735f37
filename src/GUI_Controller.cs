/*
 * Runs one level's screen flow with Unity's immediate-mode GUI: a start panel, the in-play display
 * with kill count and countdown, and the pause, mission-complete and mission-failed panels. State
 * lives in public static flags (start, pause, resume, gamegui, missioncomplete, missionfailed,
 * timerstop) plus timeCount and killedBear, shared by every instance and reachable from other
 * classes. Awake resets these flags and freezes time. OnGUI changes them when buttons are pressed,
 * and Update turns them into the countdown and the win or lose result. The highest level reached
 * is saved in PlayerPrefs under "PlayedLevels".
 */
using System.Collections;
using UnityEngine;

public class GUI_Controller : MonoBehaviour {
	public Vector3 scale;
	/// <summary>
	/// Every Rect below is laid out in this 1024x768 design space and scaled in OnGUI; on a
	/// 2048x1536 screen both scale factors are 2.
	/// </summary>
	public float originalWidth = 1024f;
	public float originalHeight = 768f;
	public AudioClip btnsound;
	public static bool gamegui =true;
	public static bool start = false;
	public static bool pause = false;
	public static bool resume = false;
	public static bool missioncomplete = false;
	public static bool missionfailed = false;
	
	public Texture starttext;
	public Texture pausebg;
	public Texture failedbg;
	public Texture completebg;
	public Texture BearCountText;
	public Texture timetextre;
	/// <summary>
	/// Countdown length in whole seconds; Update subtracts the elapsed seconds from it.
	/// </summary>
	public int time_Limit;
	public int totalanimals;

	public GUIStyle pausestyle;
	public GUIStyle resumestyle;
	public GUIStyle restartstyle;
	public GUIStyle homestyle;
	public GUIStyle nextstyle;
	public GUIStyle startstyle;
	public GUIStyle hintstyle;
	public GUIStyle empty;

	public string hint = string.Empty;
    int currentlevel;
    int levelplayed;
  
    /// <summary>
    /// Whole-second Time.time value taken while the level has not started, so elapsed time counts
    /// from the start press.
    /// </summary>
    int startTime = 0;
    public static int timeCount;
    public GUIStyle timestyle;
    public static bool timerstop = false;
    public static int killedBear;
    public GUIStyle defstyle;

    /// <summary>
    /// Once-only guards, because OnGUI runs several times per frame and the complete and failed
    /// branches would otherwise repeat their one-time work on every call.
    /// </summary>
    bool failedadsstatus = true;
    bool completeadsstatus = true;
    
	/// <summary>
	/// Statics outlive a scene load, so a restart or a new level would keep the last outcome unless
	/// every flag is reset here; timeScale 0 keeps the level frozen behind the start panel.
	/// </summary>
	void Awake () {
        startTime = 0;
        killedBear = 0;
        timerstop = false;
        gamegui = false;
		Time.timeScale = 0;
		start  = false;
		pause = false;
		resume = true;
		missioncomplete = false;
		missionfailed = false;

	}

    void Start()
    {
        failedadsstatus = true;
        completeadsstatus = true;
        currentlevel = Application.loadedLevel;
        // GetInt returns 0 when the key has never been saved.
        levelplayed = PlayerPrefs.GetInt("PlayedLevels");
        checklevel();
    }

    /// <summary>
    /// Keeps only the highest level index seen: a stored 3 becomes 5 when level 5 loads, and stays
    /// 3 when level 2 loads.
    /// </summary>
    void checklevel()
    {
        if (levelplayed < currentlevel)
        {
            PlayerPrefs.SetInt("PlayedLevels", currentlevel);
            levelplayed = currentlevel;
        }
    }
	

    void Update()
    {
        if (start)
        {
            if (gamegui && !timerstop)
            {
                // Both values are truncated before subtracting: startTime 4 and Time.time 19.7
                // give 15 seconds elapsed, so a 60-second limit shows 45.
                timeCount = (int)Time.time - startTime;
                timeCount = time_Limit - timeCount;
            }
            if (timeCount <= 0)
            {
                missionfailed = true;
            }
            // timerstop freezes timeCount so the failure check cannot fire during the two-second
            // delay before completion is declared.
            if (killedBear == totalanimals)
            {
                timerstop = true;
                StartCoroutine(Wait(2f));
            }
        }
        else
        {
            // Time.time stands still at timeScale 0, so this holds the value it will have when
            // start sets timeScale to 1.
            startTime = (int)Time.time;
        }
    }
    
    void OnGUI()
    {

		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		// The saved matrix is put back at the end so the scaling does not affect GUI drawn by
		// other scripts.
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if (!start) {
			// Start strip is anchored to the bottom 142 units of the design space, with the hint
			// and start button laid over it.
			GUI.DrawTexture(new Rect ( 0 ,	 originalHeight - 142, originalWidth, 142), starttext);
			GUI.Label(new Rect (45 ,	 originalHeight - 100, 700, 100), hint,hintstyle);
			if (GUI.Button (new Rect (originalWidth - 350, originalHeight - 108, 324, 104), string.Empty,startstyle)) {
				
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    audio.PlayOneShot(btnsound);
                }


                gamegui = true;
                start = true;
				resume = true;
                Time.timeScale = 1;

			}

		}
		if (start) {
			if (resume) {
                if (gamegui)
                {

                    GUI.DrawTexture(new Rect(130, 60, 226, 80), BearCountText);
                    GUI.Label(new Rect(230, 70, 217, 70), killedBear + "/" + totalanimals, defstyle);
                }
                GUI.DrawTexture(new Rect (originalWidth/2-115, 70, 226, 65), timetextre);
                // Pads single digits: 7 shows "00:07" and 45 shows "00:45"; a limit over 99 shows
                // three digits, such as "00:120".
                if (timeCount > 9)
                {

                    GUI.Label(new Rect(originalWidth / 2 - 25, 75, 100, 59), "00:" + timeCount, timestyle);
                }
                else
                {
                    GUI.Label(new Rect(originalWidth / 2 - 25, 75, 100, 59), "00:0" + timeCount, timestyle);
                }


				if (GUI.Button (new Rect (0, 70, 101, 70), string.Empty,pausestyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        audio.PlayOneShot(btnsound);
                    }

                    // GSSdk.Instance.ShowSequence is called with 2 on pause; the complete and
                    // failed panels call it with 0.
                    GSSdk.Instance.ShowSequence(2);

                    // With timeScale 0 Time.time stops, and with gamegui false Update stops
                    // recomputing timeCount, so the countdown holds while paused.
                    Time.timeScale = 0;
					resume = false;
                    gamegui = false;
					pause = true;

				}

			}
			
			// The pause panel covers the whole design area; resume is false here, so the count and
			// timer are not drawn under it.
			if (pause) {
				GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), pausebg);
				if (GUI.Button (new Rect (originalWidth/2-157, originalHeight/2-90, 314, 92), string.Empty,resumestyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        audio.PlayOneShot(btnsound);
                    }


					Time.timeScale =1;
                    gamegui = true;
					resume = true;
					pause = false;
				}
			
				if (GUI.Button (new Rect (originalWidth/2+2, originalHeight/2+20, 314, 92), string.Empty,homestyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                     
                    // The click-sound coroutine starts, but LoadLevel below runs in the same call,
                    // so the scene change is not held back by its wait.
                    StartCoroutine(waitforsound());
                    }



                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel("MainMenu");
				}
				if (GUI.Button (new Rect (originalWidth/2-316, originalHeight/2+20, 314, 92), string.Empty,restartstyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                      StartCoroutine(waitforsound());
                        
                    }



                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			// missioncomplete is set by the Wait coroutine once every animal is killed and the
			// level has not failed.
			if (missioncomplete) {
				resume = false;
                gamegui = false;
                    
                if (completeadsstatus)
                {
                    // Unlocks the next level only when this is the furthest level reached: stored
                    // 5 on level 5 becomes 6, while replaying level 3 leaves 5.
                    if (currentlevel == levelplayed)
                    {
                        PlayerPrefs.SetInt("PlayedLevels", currentlevel + 1);
                    }
                        GSSdk.Instance.ShowSequence(0);
                     completeadsstatus = false;
                    
                }
				GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), completebg);
				if (GUI.Button (new Rect (originalWidth/2-157, originalHeight/2-90, 314, 92), string.Empty,nextstyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(waitforsound());
                    }
					Time.timeScale = 1;


                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					// Build index 9 counts as the final level here, so Next goes back to the
					// "Levels" scene instead of loading index 10.
					if(Application.loadedLevel == 9)
					{
						Application.LoadLevel("Levels");
					}else{
                        Application.LoadLevel(Application.loadedLevel + 1);
					}
				}

				if (GUI.Button (new Rect (originalWidth/2+2, originalHeight/2+20, 314, 92), string.Empty,homestyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(waitforsound());
                    }



                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel("MainMenu");
				}
				if (GUI.Button (new Rect (originalWidth/2-316, originalHeight/2+20,314, 92), string.Empty,restartstyle)) {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(waitforsound());
                    }



                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel(Application.loadedLevel);
				}
			}
            // The failed panel offers only restart and home; unlike the complete panel, it saves
            // no progress.
            if (missionfailed)
            {
                resume = false;
                gamegui = false;
                if (failedadsstatus)
                {
                    GSSdk.Instance.ShowSequence(0);
                    failedadsstatus = false;
                }
                GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), failedbg);

                if (GUI.Button(new Rect(originalWidth / 2 - 316, originalHeight / 2 + 20, 314, 92), string.Empty, restartstyle))
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(waitforsound());
                    }



                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
                    Handheld.StartActivityIndicator();
                    Application.LoadLevel(Application.loadedLevel);
                }

                if (GUI.Button(new Rect(originalWidth / 2 + 2, originalHeight / 2 + 20, 314, 92), string.Empty, homestyle))
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(waitforsound());
                    }



                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
                    Handheld.StartActivityIndicator();
                    Application.LoadLevel("MainMenu");
                }
            }
        }
		// restore matrix before returning
		GUI.matrix = svMat; // restore matrix
	}

    /// <summary>
    /// Plays the button click; the 2.5-second wait only delays the end of this coroutine.
    /// </summary>
    IEnumerator waitforsound()
    {

        audio.PlayOneShot(btnsound);
        yield return new WaitForSeconds(2.5f);
    }
	/// <summary>
	/// Completion is granted only if the level has not failed by the end of the wait; it sets
	/// resume to false so the pause button and timer stop drawing.
	/// </summary>
	IEnumerator Wait(float waitTime)
    
    {
		yield return new WaitForSeconds(waitTime);
		if (missionfailed==false) {
			missioncomplete = true;
			resume = false;
		}

    }
    

}
