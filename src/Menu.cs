/*
 * Runs both the menu and the in-game HUD. It lays out buttons, the slider and texts from the
 * screen size, switches between menu and play through HideUnhide, and adds to the score each frame
 * while unpaused. Settings and a seven-entry high-score table live in PlayerPrefs; they are read
 * in Start and written when a setting changes or a round ends. isPaused, isSound, sensitivityKoef
 * and score are public statics, shared by every instance and reachable from other classes.
 * close_0_ab_1_lead_2 records which text panel is open, so the LeaderBoard and About buttons
 * toggle it and Escape closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	public GameObject rb;
	
	public Button Play;
	public Button Reload;
	public Button About;
	public Button LeaderBoard;
	public Button RollUp;
	public Button SS;
	public Button WH;
	public Button IR;
	public Button Pause;
	
	/// <summary>
	/// Points per second of scaled game time; at 3, a 20-second run shows 60.
	/// </summary>
	private float xScore = 3;
	public Slider Sensitivity;
	public Text SensetivityText;
	public Text Score;
	public Text Leader;
	public Image BackGround;
	
	public Button Sound;
	public Sprite SoundOff;
	public Sprite SoundOn;
	public Image SensBack;
	
	public static bool isPaused = false;
	public static bool isSound = false;
	public static float sensitivityKoef;
	public static float score = 0;
	private bool	   isStarted = false;
	/// <summary>
	/// 0 while no text panel is open, 1 after OpenAbout opens one, 2 after OpenLeaderBoard does.
	/// </summary>
	private byte close_0_ab_1_lead_2;
	void Start()
	{
		Application.targetFrameRate = 80;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;              
		// Start paused, so Update adds no score until PlayGame calls HideUnhide(true).
		isPaused = true;
		
		//Button PlayPosition
		Play.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		
		//RollUp and SS
		RollUp.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2.2f + Screen.width / 12, Screen.height / 8, 0);
		SS.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2.2f + Screen.width / 3 + Screen.width / 22, Screen.height / 8, 0);

		//IR and WH
		IR.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2.2f + Screen.width / 12, Screen.height / 3, 0);
		WH.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2.2f + Screen.width / 3 + Screen.width / 22, Screen.height / 3, 0);

		//Button Sound
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			Sound.image.sprite = SoundOn;
			isSound = true;
		}
		else
		{	Sound.image.sprite = SoundOff; 
			isSound = false;

		}
		//Slider	
		sensitivityKoef = PlayerPrefs.GetFloat("sensitivityKoef");
		Sensitivity.value = sensitivityKoef;
		Sensitivity.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2, Screen.height / 15);
		Sensitivity.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 1.4f);
		Sensitivity.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 15);
		Sensitivity.handleRect.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 15);
		SensetivityText.fontSize = Screen.width / 14;
		
		//Score
		Score.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 3);
		Score.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 5);
		Score.fontSize = Screen.width / 10;
		// First-run tutorial: Tutor1 after 3 s, Tutor2 2 s later, then Tutor3, which sets the flag
		// so it is not shown again.
		if (PlayerPrefs.GetInt("tutor") == 0)
		{
			Invoke("Tutor1", 3);
		}
		MyStart();
	}
	#region MyStart
	void MyStart()
	{	
		int downstair;
		// Offline, the top row sits nearer the top edge (Screen.height / 12 below it instead of / 6)
		// and Check polls every 15 seconds; once online, MyStart runs again, cancels the polling
		// and moves the row down.
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			downstair = 6;
			CancelInvoke("Check");
		}
		else 
		{
			downstair = 12;	
			InvokeRepeating("Check",15, 15);
		}
		//LeaderBoard
		LeaderBoard.GetComponent<RectTransform>().position = new Vector3(Screen.width / 8, Screen.height - Screen.height / downstair, 0);
		
		//Button Sound pos
		Sound.GetComponent<RectTransform>().position = new Vector3(3 * Screen.width / 8 + 2 * Screen.width / 20, Screen.height - Screen.height / downstair, 0);
		
		//Button ShowInfo
		About.GetComponent<RectTransform>().position = new Vector3(2 * Screen.width / 8 + Screen.width / 20, Screen.height - Screen.height / downstair, 0);
		
		//Pause
		Pause.GetComponent<RectTransform>().position = new Vector3(Screen.width / 8, Screen.height - Screen.height / downstair, 0);
		
		//Reload
		Reload.GetComponent<RectTransform>().position = new Vector3(2 * Screen.width / 8 + Screen.width / 20, Screen.height - Screen.height / downstair, 0);
		
		//Score
		Score.GetComponent<RectTransform>().position = new Vector3(Screen.width - Screen.width / 6, Screen.height - Screen.width / (downstair - 1), 0);		
	}
	#endregion
	void Check()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
			MyStart();
	}
	void Update()
	{
		if (!isPaused)
		{
			// While playing, Escape only pauses.
			if (Input.GetKeyDown(KeyCode.Escape))
				PauseGame();
			// This runs only while unpaused; PauseGame sets isPaused, so no score is added during a
			// pause.
			score += xScore * Time.deltaTime;
			// The display truncates, so 7.9 shows as 7.
			Score.text  = ((int)score).ToString();
		}
		else
		{
			// While paused, Escape first closes an open panel, and quits only when none is open.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (close_0_ab_1_lead_2 != 0)
				{
					OpenCloseLeaderAbout(false);
					close_0_ab_1_lead_2 = 0;
				}
				else
					Application.Quit();
			}
		}
	}
	public void SoundChange()
	{
		// Stores the opposite of the current state, then flips the flag to match.
		if (isSound) 
		{PlayerPrefs.SetInt("Sound", 0);
			Sound.image.sprite = SoundOff;
		}
		else
		{PlayerPrefs.SetInt("Sound", 1);
			Sound.image.sprite = SoundOn;
		}
		isSound = !isSound;
		PlayerPrefs.Save();
	}
	public void ChangeSensitivity()
	{
		sensitivityKoef = Sensitivity.value;
		PlayerPrefs.SetFloat("sensitivityKoef", sensitivityKoef);
		PlayerPrefs.Save();
	}
	public void ReloadLevel()
	{
		// The finished round is ranked and saved before PlayGame resets score to 0.
		EndGame();
		PlayGame();
	}
	public void GoVK()
	{
		Application.OpenURL("http://vk.com/calritia");
	}
	public void GoToRollUp()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.vk.calritia");
	}
	public void GoToSS()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.ss.calritia");
	}
	public void GoToWH()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.wh.calritia");
	}
	public void GoToIR()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.ir.calritia");
	}
	public void PlayGame()
	{
		if (!isStarted)
		{
			HideUnhide(true);
			// OnApplicationPause reads this so it does nothing before the first round.
			isStarted = true;
		}
		else
			HideUnhide(true);
		score = 0;
		// Restores normal time after PauseGame froze it at 0.
		Time.timeScale  = 1;
		
		if (close_0_ab_1_lead_2 != 0)
		{
			OpenCloseLeaderAbout(false);
			close_0_ab_1_lead_2 = 0;
		}
	}
	public void PauseGame()
	{
		HideUnhide(false);
		Time.timeScale = 0;
		// If panel text is showing, OpenAbout either switches it to the about text (state 2) or
		// closes it (state 1).
		if (Leader.enabled)
			OpenAbout();
	}
	void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus is not read; the guard means only a running game is paused, and a repeated
		// call does nothing once isPaused is set.
		if (!isPaused && isStarted)
			PauseGame();
	}
	public void EndGame()
	{	
		// Calls Start on the MainScript component of rb before the score is ranked.
		rb.GetComponent<MainScript>().Start();
		int[] arr = new int[7];
		for (int i = 0; i < 7; i++)
			arr[i] = PlayerPrefs.GetInt("Score" + i);
		
		// Keys Score0..Score6 hold scores in descending order; with [50,40,30,20,10,5,0] and score
		// 35, i stops at 2, entries 2..5 move down one place, 0 falls off, and 35 is written at
		// index 2. Equal scores are not inserted, but 30.5 beats 30 and is stored as 30.
		for (int i = 0; i < 7; i++)
			if (score > arr[i]) 
			{
				for (int j = 6; j > i; j--)
					PlayerPrefs.SetInt("Score" + j, arr[j-1]);
                
				PlayerPrefs.SetInt("Score" + i, (int)score);
				break;
			}
		
		PlayerPrefs.Save();
		
		HideUnhide(false);
	}
	void HideUnhide(bool inPlay)
	{
		// In play, the in-game buttons are shown and the menu controls are hidden.
		isPaused = !inPlay;
		// Each in-game control gets the opposite state of its menu counterpart.
		Pause.image.enabled = inPlay;
		Play.image.enabled = !inPlay; 
		About.image.enabled = !inPlay;
		LeaderBoard.image.enabled = !inPlay;
		Reload.image.enabled = inPlay;
		Sound.image.enabled  = !inPlay;
		Sensitivity.gameObject.SetActive(!inPlay);
		SensetivityText.enabled = !inPlay;
		SensBack.enabled = !inPlay;
	}
	//Leaders
	#region OpenLeaderboard & OpenClose
	public void  OpenLeaderBoard()
	{
		// Opens from the closed or about state; a second press while the leaderboard is showing
		// closes it.
		if (close_0_ab_1_lead_2 == 0 || close_0_ab_1_lead_2 == 1)
		{
			Leader.fontSize = Screen.height / 18;
			Leader.text = null;
			OpenCloseLeaderAbout(true);
			for (int i = 0; i < 7; i++)
			{
				// Labels are 1-based, so key Score0 is shown as "Score 1".
				Leader.text += "Score " + (i + 1) + ": " + PlayerPrefs.GetInt("Score" + i) + "\n";
			}
			close_0_ab_1_lead_2 = 2;
		}
		else
		{
			OpenCloseLeaderAbout(false);
			close_0_ab_1_lead_2 = 0;
		}
	}
	public void OpenAbout()
	{
		if (close_0_ab_1_lead_2 == 0 || close_0_ab_1_lead_2 == 2)
		{
			Leader.fontSize = Screen.height / 22;
			OpenCloseLeaderAbout(true);
			Leader.text = null;
			// Shows the product name and version from the build settings, followed by a contact
			// line.
			Leader.text = Application.productName + " v" + Application.version + "\n" + "ZalraNo@gmail.com\n";
			close_0_ab_1_lead_2 = 1;
		}
		else
		{
			OpenCloseLeaderAbout(false);
			close_0_ab_1_lead_2 = 0;
		}
	}
	void OpenCloseLeaderAbout(bool open)
	{
		// The four link buttons appear only while a panel is open.
		HideUnHideGames(open);
		BackGround.enabled = open;
		Leader.enabled = open;
	}
	void HideUnHideGames(bool un)
	{
		RollUp.image.enabled = un;
		SS.image.enabled = un;
		WH.image.enabled = un;
		IR.image.enabled = un;
	}
	#endregion
	void Tutor1()
	{
		// Tints the objects named Left and Right in turn, at alpha 155, then clears each to fully
		// transparent.
		GameObject.Find("Left").GetComponent<Image>().color = new Color32(255, 255, 255, 155);
		Invoke("Tutor2", 2);
	}
	void Tutor2()
	{
		GameObject.Find("Left").GetComponent<Image>().color = new Color32(0, 0, 0, 0);
		GameObject.Find("Right").GetComponent<Image>().color = new Color32(255, 255, 255, 155);
		Invoke("Tutor3", 2);
	}
	void Tutor3()
	{
		GameObject.Find("Right").GetComponent<Image>().color = new Color32(0, 0, 0, 0);
		PlayerPrefs.SetInt("tutor", 1);
	}
	~Menu()
	{
		Play = null;
		Reload = null;
		About = null;
		LeaderBoard = null;
		RollUp = null;
		SS = null;
		WH = null;
		IR = null;
		Pause = null;
		Score = null;
		Leader = null;
		BackGround = null;
		Sound = null;
		SoundOff = null;
		SoundOn = null;
	}
}
