/*
 * Runs one timed driving level. Start reads the saved "level" number and the vehicle flags from
 * PlayerPrefs, switches on one level layout and one vehicle, and picks the seconds allowed. dec
 * then lowers that time once a second. Update copies the start countdown and the remaining time to
 * the UI, shows the play buttons, opens the pause panel on Escape and queues levelfail once time
 * reaches zero. Trigger callbacks on this object handle coins, targets, weather, unlocks and the
 * finish zone; staying in that zone queues walk and then levelcomp, which pays coins and stars
 * into PlayerPrefs. Pause, fail and completion all stop play by setting Time.timeScale to 0, so
 * restart, mainmenu and nextlevel each set it back to 1 when loading a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class gameplan : MonoBehaviour {
	/// <summary>
	/// Dimming rate for rainlevel1: each call lowers light intensity by this value times the frame
	/// time.
	/// </summary>
	private float step = 0.5f;
	private float count = 1f;
	/// <summary>
	/// Written by the Countdown coroutine and copied into countGo by Update on every frame, so the
	/// coroutine never touches the UI itself.
	/// </summary>
	private string countdownText = string.Empty;

	/// <summary>
	/// Animator whose "openDoor" bool is set when the finish zone is reached; nothing in this
	/// script sets it back to false.
	/// </summary>
	public Animator door;
	public GameObject pas1, lvlcom1,lvlcom2,target1,target2,target3,target4,target5,pausepanel,lvlfail, rainc;
	public GameObject level1,level2,level3,level4,level5,level6,level7,level8,level9,level10,level11,level12;
	public GameObject modelevel1,modelevel2,modelevel3,modelevel4,modelevel5,modelevel6;
	public GameObject mode;
	
	/// <summary>
	/// One-shot guard that Start sets to true. Whichever of levelfail or levelcomp runs first makes
	/// the AdsManager call and clears the guard, so the other one skips that call.
	/// </summary>
	public bool fail;
	public GameObject rain;
	public Light lite;
	private float changeweather;
	
	/// <summary>
	/// Collected coin value, raised by 10 for each "coin" trigger; levelcomp adds it to the saved
	/// coins only for level 1.
	/// </summary>
	public int addcoins;
	public static int coins=0;
	
	public GameObject causion;
	public GameObject storm,storm2,storm3,storm34;
	public GameObject pbtns;
	
	public GameObject pickup;
	public GameObject vegochamp;
	public GameObject hummer;
	public GameObject pickup4x4;
	public GameObject nissan;
	public GameObject prado;
	
	public Text timertext;
	/// <summary>
	/// Seconds left in the level. Start overwrites the Inspector value when a vehicle flag is set
	/// or when scene index 2 is loaded; dec lowers it by 1 per second and stops at 0.
	/// </summary>
	public float starttime;
	public Text countGo;
	public Text bonus;
	
	public GameObject rpbs;
	/// <summary>
	/// Static, so it keeps its value across scene loads. It is 1 while waiting in the finish zone
	/// and goes back to 0 on leaving a trigger, failing or completing.
	/// </summary>
	public static int speedlow;
	/// <summary>
	/// Star widgets for one, two and three stars; levelcomp turns exactly one of them on for a
	/// rated finish.
	/// </summary>
	public GameObject starcomp11,starcomp12,starcomp13;
	/// <summary>
	/// Static flag that Start clears and nextlevel sets while loading scene 1, so the true value
	/// outlives that scene load.
	/// </summary>
	public static bool levelselectnext;
	public AudioSource coinsound;
	public static int lockcount, LC, LF;
	/// <summary>
	/// Star count of the last level-1 completion; only that branch of levelcomp writes it.
	/// </summary>
	public static int staroncomp;
	// Use this for initialization
	void Start () {
		AdsManager.HideBanner ();
		fail = true;
		AudioListener.volume = 1f;
		levelselectnext = false;
		// The coroutine waits with WaitForSeconds, which follows Time.timeScale, so the countdown
		// freezes while the game is paused.
		StartCoroutine (Countdown());
		
		// A missing "level" key reads as 0, so no layout is switched on. Values 1 to 12 each
		// enable the matching levelN object.
		if (PlayerPrefs.GetInt ("level") == 1) 
		{
			level1.SetActive (true);
		}
		
		
		
		if (PlayerPrefs.GetInt ("level") == 2) 
		{
			level2.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 3) 
		{
			level3.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 4) 
		{
			level4.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 5) 
		{
			level5.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 6) 
		{
			level6.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 7) 
		{
			level7.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 8) 
		{
			level8.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 9) 
		{
			level9.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 10) 
		{
			level10.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 11) 
		{
			level11.SetActive (true);
		}
		
		if (PlayerPrefs.GetInt ("level") == 12) 
		{
			level12.SetActive (true);
		}
		
		// Levels 13 to 18 switch on the shared mode object plus modelevelN, where N is the level
		// minus 12; for example, level 15 enables modelevel3.
		if (PlayerPrefs.GetInt ("level") == 13) 
		{

			mode.SetActive(true);
			modelevel1.SetActive(true);
			
		}
		
		if (PlayerPrefs.GetInt ("level") == 14) 
		{
			
			mode.SetActive(true);
			modelevel2.SetActive(true);
			
		}
		
		if (PlayerPrefs.GetInt ("level") == 15) 
		{
			
			mode.SetActive(true);
			modelevel3.SetActive(true);
			
		}
		
		if (PlayerPrefs.GetInt ("level") == 16) 
		{
			
			mode.SetActive(true);
			modelevel4.SetActive(true);
			
		}
		
		if (PlayerPrefs.GetInt ("level") == 17) 
		{
			
			mode.SetActive(true);
			modelevel5.SetActive(true);
			
		}
		
		if (PlayerPrefs.GetInt ("level") == 18) 
		{
			
			mode.SetActive(true);
			modelevel6.SetActive(true);
			
		}
		
		
		print ("Score Before: "+PlayerPrefs.GetInt("coins"));
		
		
		// Each vehicle block turns its own model on, turns the other four off and sets 300
		// seconds. The blocks run in order, so if several flags are 1, the last one checked
		// (nissan) wins.
		if (PlayerPrefs.GetInt ("hummer") == 1) 
		{
			
			pickup.SetActive(false);
			hummer.SetActive(true);
			vegochamp.SetActive(false);
			
			pickup4x4.SetActive(false);
			nissan.SetActive(false);
			
			starttime=300f;
		}
		
		if (PlayerPrefs.GetInt ("pickup") == 1) 
		{
			
			pickup.SetActive(true);
			hummer.SetActive(false);
			vegochamp.SetActive(false);
			
			pickup4x4.SetActive(false);
			nissan.SetActive(false);
			
			starttime=300f;
		}
		
		if (PlayerPrefs.GetInt ("vego") == 1) 
		{
			
			pickup.SetActive(false);
			hummer.SetActive(false);
			vegochamp.SetActive(true);
			
			pickup4x4.SetActive(false);
			nissan.SetActive(false);
			
			starttime=300f;
		}
		
		if (PlayerPrefs.GetInt ("pickup4x4") == 1) {
			
			pickup.SetActive(false);
			hummer.SetActive(false);
			vegochamp.SetActive(false);
			
			pickup4x4.SetActive(true);
			nissan.SetActive(false);
			
			starttime=300f;
		}
		
		if (PlayerPrefs.GetInt ("nissan") == 1) {
			
			pickup.SetActive(false);
			hummer.SetActive(false);
			vegochamp.SetActive(false);
			
			pickup4x4.SetActive(false);
			nissan.SetActive(true);
			
			starttime=300f;
		}
		
		
		
		
		
		// In scene index 2 the time depends only on the level and replaces the vehicle value. 160
		// is set first and the range checks below overwrite it, so levels 1 to 3 keep 160; for
		// example, level 10 gets 160 and then 180.
		if (Application.loadedLevel == 2) 
		{
			starttime = 160f;
		}
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") >= 4 && PlayerPrefs.GetInt ("level") <= 8) 
		{	
			starttime = 240f;
		}
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") >= 9 && PlayerPrefs.GetInt ("level") <= 12) 
		{	
			starttime = 180f;
		}
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") >= 13) 
		{	
			starttime = 400f;
		}
		
		print ("time for this level is "+starttime);
		
		// The first tick comes one second after Start, then one per second. Invoke timing follows
		// Time.timeScale, so the clock stops while the game is paused or an end panel is shown.
		InvokeRepeating ("dec",1,1);
		
		




	}	


	/// <summary>
	/// Floors the clock at 0, which the starttime == 0 test in Update relies on.
	/// </summary>
	void dec() 
	{
		
		if (starttime > 0f) 
		{
			
			starttime -= 1;
			
		}
		
		}
	
	public void nextlevel() 
	{
		
		Application.LoadLevel (1);
		Time.timeScale = 1;
		levelselectnext = true;
		
	}
	
	/// <summary>
	/// Called every 0.2 s after a "rain" trigger. For example, with a 0.02 s frame each call lowers
	/// intensity by 0.5 × 0.02 = 0.01, which is about 0.05 per second at five calls a second.
	/// </summary>
	void rainlevel1()
	{
		
		rain.SetActive (true);
		lite.intensity -= step * Time.deltaTime;
	}
	
	/// <summary>
	/// Shows 3, 2, 1, a single space, Go!!! and then an empty string, one second each. The single
	/// space is the value Update watches for to show the play buttons.
	/// </summary>
	IEnumerator Countdown() 
	{
		countdownText = "3";
		yield return new WaitForSeconds (1);
		countdownText = "2";
		yield return new WaitForSeconds (1);
		countdownText = "1";
		yield return new WaitForSeconds (1);
		countdownText = " ";
		yield return new WaitForSeconds (1);
		countdownText = "Go!!!";
		yield return new WaitForSeconds (1);
		countdownText = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		countGo.text = countdownText;
		
		// This is true only during the fourth second of the countdown, after "1" and before
		// "Go!!!". pbtns stays on afterwards, because only pause, fail and completion turn it off
		// here.
		if(countGo.text == " ")
		{
			pbtns.SetActive(true);
		}

		//Texting for the countdown timer
		// Worked example: 125 seconds gives 125 / 60 = 2 and 125 % 60 = 5, which shows as "2:05".
		string mintimer = ((int)starttime / 60).ToString();
		string sectimer = (starttime % 60).ToString("0");
		
		// Pads single-digit seconds, so 65 seconds shows as 1:05 and not 1:5.
		if( starttime % 60 < 10 )
			timertext.text = mintimer +":0"+ sectimer;
		
		else timertext.text = mintimer +":" + sectimer;
		
		// At 20 seconds or less the text turns red, and from 21 to 50 it turns blue; above 50 it
		// keeps the color it already has.
		if (starttime <= 20) 
		{	
			timertext.color=Color.red;
		}
		
		if (starttime <= 50 && starttime > 20) 
		{	
			timertext.color=Color.blue;
		}
		
		// Only while time runs: holding the key, or pressing it on an end screen, pauses no more.
		if(Input.GetKey(KeyCode.Escape) && Time.timeScale > 0) 
		{
			
			showpausepanel ();
		}

		// dec holds the clock at 0 once it runs out, so this test stays true on later frames. The
		// fail panel appears 3 seconds of scaled time later.
		if (starttime == 0) 
		{
			
			Invoke("levelfail",3f);
		}
}
	
	/// <summary>
	/// Stops play by setting timeScale to 0 and hides the play buttons; resume undoes both.
	/// </summary>
	public void showpausepanel() 
	{
		
		AdsManager.showUnityAdmobHeyzapp();
		
		pausepanel.SetActive (true);
		Time.timeScale = 0;
		
		pbtns.SetActive(false);
		
	}
	
	public void resume() 
	{
		
		pausepanel.SetActive (false);
		Time.timeScale = 1;
		
		pbtns.SetActive(true);
		
	}
	
	/// <summary>
	/// Time.timeScale is global and outlives a scene load, so it is reset before reloading the
	/// current scene. Without this, a reload from the pause or end panel would start frozen.
	/// </summary>
	public void restart() 
	{
		
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	/// <summary>
	/// Clears all five vehicle flags that Start reads; the lines after LoadLevel still run within
	/// this call.
	/// </summary>
	public void mainmenu() 
	{
		AdsManager.ShowAdmobInterstitial ();
		Time.timeScale = 1;
		Application.LoadLevel (1);
		
		PlayerPrefs.SetInt ("pickup", 0);
		PlayerPrefs.SetInt ("vego", 0);
		PlayerPrefs.SetInt ("hummer", 0);
		
		PlayerPrefs.SetInt ("pickup4x4", 0);
		PlayerPrefs.SetInt ("nissan", 0);
		
	}
	
	/// <summary>
	/// Handles the end of a run, whether time ran out or an "out" trigger was hit. It mutes audio,
	/// shows lvlfail, freezes time and clears the vehicle flags.
	/// </summary>
	void levelfail() {
		
		AudioListener.volume = 0f;
		
		pbtns.SetActive(false);
		
		lvlfail.SetActive (true);
		Time.timeScale = 0;
		
		speedlow = 0;
		
		PlayerPrefs.SetInt ("pickup", 0);
		PlayerPrefs.SetInt ("vego", 0);
		PlayerPrefs.SetInt ("hummer", 0);
		
		PlayerPrefs.SetInt ("pickup4x4", 0);
		PlayerPrefs.SetInt ("nissan", 0);
		

		
		if (fail == true) {
			
			AdsManager.showUnityAdmobHeyzapp();
			print("fail");
			fail = false;
		}
	}
	
	/// <summary>
	/// Runs six seconds after the finish-zone wait begins. Levels up to 11 show lvlcom1 and level
	/// 12 shows lvlcom2. Levels 13 to 18 match neither check, so this method shows no panel and
	/// pays no coins or stars for them.
	/// </summary>
	void levelcomp() {
		
		
		AudioListener.volume = 0f;
		
		pbtns.SetActive(false);
		
		if (PlayerPrefs.GetInt ("level") <= 11) {
			
			lvlcom1.SetActive (true);
			
		}
		
		if (PlayerPrefs.GetInt ("level") == 12) {
			
			lvlcom2.SetActive (true);
			
		}
		
		Time.timeScale = 0;
		
		speedlow = 0;
		
		
		PlayerPrefs.SetInt ("pickup", 0);
		PlayerPrefs.SetInt ("vego", 0);
		PlayerPrefs.SetInt ("hummer", 0);
		
		PlayerPrefs.SetInt ("pickup4x4", 0);
		PlayerPrefs.SetInt ("nissan", 0);
		
		
		
		// Coins and stars are paid only in scene index 2. Level 1 pays 400 plus addcoins; for
		// example, a coin value of 30 with 30 seconds left adds 430 and then the 100 bonus, 530 in
		// all.
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 1) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+400+addcoins);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			
			// Stars come from the seconds left: 3 above 25, 2 between 15 and 25, and 1 between 2
			// and 14. The rating is stored under "star1", and staroncomp holds it for other
			// scripts.
			if(starttime > 25)
			{
				PlayerPrefs.SetInt ("star1", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				staroncomp=3;
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 1 && starttime <= 14) 
			{	
				PlayerPrefs.SetInt ("star1", 1);
				staroncomp=1;
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 14 && starttime <= 25) 
			{	
				PlayerPrefs.SetInt ("star1", 2);
				staroncomp=2;
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		// Levels 2 to 4 pay 500 base coins, levels 5 and 6 pay 800, and levels 7 to 12 pay 1000,
		// each plus 100 for three stars. Each level stores its rating under "star" followed by its
		// number.
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 2) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+500);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			
			// For levels 2 to 5, more than 20 seconds left gives 3 stars and the 100 bonus. From
			// 11 to 20 seconds gives 2 stars, and 2 to 10 seconds gives 1 star.
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				
				PlayerPrefs.SetInt ("star2", 3);
			}
			
			if (starttime > 10 && starttime <= 20) 
			{	
				PlayerPrefs.SetInt ("star2", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star2", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
			
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 3) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+500);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				
				PlayerPrefs.SetInt ("star3", 3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 20) 
			{	
				PlayerPrefs.SetInt ("star3", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star3", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
			
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 4) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+500);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				
				PlayerPrefs.SetInt ("star4", 3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 20) 
			{	
				PlayerPrefs.SetInt ("star4", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star4", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}	

		
		
		// Base pay rises to 800 here, while the star thresholds stay those of levels 2 to 5.
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 5) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+800);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				
				PlayerPrefs.SetInt ("star5", 3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 20) 
			{	
				PlayerPrefs.SetInt ("star5", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star5", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 6) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+800);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			// Levels 6 to 12 raise the 3-star and bonus threshold to more than 30 seconds left.
			// The 2-star range reaches up to 30 seconds, and the 1-star range stays as before.
			if(starttime > 30)
			{
				PlayerPrefs.SetInt ("star6", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star6", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star6", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		// Base pay rises to 1000 for level 7 and for every level after it up to 12.
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 7) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+1000);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 30)
			{
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				
				PlayerPrefs.SetInt ("star7", 3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star7", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star7", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 8) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+1000);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 30)
			{
				PlayerPrefs.SetInt ("star8", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star8", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star8", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 9) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+1000);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 30)
			{
				PlayerPrefs.SetInt ("star9", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star9", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star9", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 10) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+1000);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 30)
			{
				PlayerPrefs.SetInt ("star10", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star10", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star10", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 11) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+1000);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 30)
			{
				PlayerPrefs.SetInt ("star11", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star11", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star11", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		if (Application.loadedLevel == 2 && PlayerPrefs.GetInt ("level") == 12) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+1000);
			PlayerPrefs.Save ();
			print("Score: "+PlayerPrefs.GetInt ("coins"));
			if(starttime > 30)
			{
				PlayerPrefs.SetInt ("star12", 3);
				bonus.text="Bonus: 100";
				PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt("coins")+100);
				PlayerPrefs.Save ();
				print("Score + Bonus Score:"+PlayerPrefs.GetInt ("coins"));
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			
			if (starttime > 10 && starttime <= 30) 
			{	
				PlayerPrefs.SetInt ("star12", 2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			} 
			
			if (starttime > 1 && starttime <= 10) 
			{	
				PlayerPrefs.SetInt ("star12", 1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		
		
		
		print("compleet");
		
		// The ad call runs only if levelfail has not already run in this scene.
		if (fail == true) {
			
			AdsManager.showUnityAdmobHeyzapp();

			fail = false;
		}
	}
	
	/// <summary>
	/// Invoked every 0.3 s after a "storm" trigger. Once storm is active, setting it active again
	/// has no further effect.
	/// </summary>
	void shortstorm ()
	{
		
		storm.SetActive(true);
		
	}
	
	void shortstorm2 ()
	{
		
		storm2.SetActive(true);
		
	}
	
	void shortstorm3 ()
	{
		
		storm3.SetActive(true);
		
	}
	
	void shortstorm34 ()
	{
		
		storm34.SetActive(true);
		
	}
	
	/// <summary>
	/// Invoked three seconds into the finish-zone wait: starts the splineMove component on pas1 and
	/// plays its "maleWalk" clip.
	/// </summary>
	public void walk()
	{
		
		pas1.GetComponent<SWS.splineMove>().StartMove ();
		pas1.GetComponent<Animation>().Play ("maleWalk");
		
	}

	/// <summary>
	/// This fires every physics step while touching the "com1" zone. A step with no completion
	/// queued opens the door and queues one walk three seconds later and one completion six seconds
	/// later.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		
		if (other.gameObject.tag == "com1" && !IsInvoking ("levelcomp")) 
		{
			
			door.SetBool ("openDoor", true);
			// speedlow stays at 1 during the six-second wait, until OnTriggerExit, levelfail or
			// levelcomp sets it back to 0.
			speedlow = 1;
			
			Invoke ("walk",3f);
			Invoke ("levelcomp",6f);
		}
	}	
	
	/// <summary>
	/// Runs for any trigger the object leaves, not only "com1". It cancels both pending finish
	/// calls, so leaving within six seconds makes the next stay start the wait again. The door
	/// parameter is not reset.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		
		speedlow = 0;
		
		CancelInvoke("levelcomp");
		CancelInvoke ("walk");
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		// Each unlock only raises "lvllock" and never lowers it: entering "com5" with 3 stored
		// sets 6, but with 8 stored it stays 8. The level-1 zone is tagged "lvl1comp", while the
		// later zones use "comN".
		if (other.gameObject.tag == "lvl1comp" && PlayerPrefs.GetInt ("lvllock") < 2) 
		{	
			
			PlayerPrefs.SetInt ("lvllock", 2);
		}
		
		if (other.gameObject.tag == "com2" && PlayerPrefs.GetInt ("lvllock") < 3) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 3);
		}
		
		if (other.gameObject.tag == "com3" && PlayerPrefs.GetInt ("lvllock") < 4) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 4);
		}
		
		if (other.gameObject.tag == "com4" && PlayerPrefs.GetInt ("lvllock") < 5) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 5);
		}
		
		if (other.gameObject.tag == "com5" && PlayerPrefs.GetInt ("lvllock") < 6) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 6);
		}
		
		if (other.gameObject.tag == "com6" && PlayerPrefs.GetInt ("lvllock") < 7) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 7);
		}
		
		if (other.gameObject.tag == "com7" && PlayerPrefs.GetInt ("lvllock") < 8) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 8);
		}
		
		if (other.gameObject.tag == "com8" && PlayerPrefs.GetInt ("lvllock") < 9) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 9);
		}
		
		if (other.gameObject.tag == "com9" && PlayerPrefs.GetInt ("lvllock") < 10) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 10);
		}
		
		if (other.gameObject.tag == "com10" && PlayerPrefs.GetInt ("lvllock") < 11) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 11);
		}
		
		if (other.gameObject.tag == "com11" && PlayerPrefs.GetInt ("lvllock") < 12) 
		{
			
			PlayerPrefs.SetInt ("lvllock", 12);
		}
		
		
		
		
		
		// The "s1" trigger switches on rpbs.
		if (other.gameObject.tag == "s1") 
		{	
			
			rpbs.SetActive(true);
			
			print("Hit cam");
			
		}
		
		
		
		
		
		
		// Levels 1 to 6 and 13 to 18 remove the target whose number matches the tag.
		if (PlayerPrefs.GetInt ("level") >= 1 && PlayerPrefs.GetInt ("level") <= 6) 
		{	
			if (other.gameObject.tag == "target1") 
			{
				Destroy (target1);
			}
			
			if (other.gameObject.tag == "target2") 
			{
				Destroy (target2);
			}
			
			if (other.gameObject.tag == "target3") 
			{
				Destroy (target3);
			}
			
			if (other.gameObject.tag == "target4") 
			{
				Destroy (target4);
			}
			
			if (other.gameObject.tag == "target5") 
			{
				Destroy (target5);
			}
			
		}
		
		
		
		
		
		
		if (PlayerPrefs.GetInt ("level") > 12 && PlayerPrefs.GetInt ("level") <= 18) 
		{	
			if (other.gameObject.tag == "target1") 
			{
				Destroy (target1);
			}
			
			if (other.gameObject.tag == "target2") 
			{
				Destroy (target2);
			}
			
			if (other.gameObject.tag == "target3") 
			{
				Destroy (target3);
			}
			
			if (other.gameObject.tag == "target4") 
			{
				Destroy (target4);
			}
			
			if (other.gameObject.tag == "target5") 
			{
				Destroy (target5);
			}
			
		}

		
		
		
		// Levels 7 to 12 mirror the mapping: tag targetN destroys the target numbered 6 minus N.
		// So "target2" removes target4, and "target3" removes target3.
		if (PlayerPrefs.GetInt ("level") > 6 && PlayerPrefs.GetInt ("level") <= 12) 
			{	
				if (other.gameObject.tag == "target1") 
				{
					Destroy (target5);
				}
				
				if (other.gameObject.tag == "target2") 
				{
					Destroy (target4);
				}
				
				if (other.gameObject.tag == "target3") 
				{
					Destroy (target3);
				}
				
				if (other.gameObject.tag == "target4") 
				{
					Destroy (target2);
				}
				
				if (other.gameObject.tag == "target5") 
				{
					Destroy (target1);
				}
				
			}
		
		
		
		
		// Each rain entry starts its own repeating dimming call after 1 s, and nothing in this
		// script cancels it.
		if (other.gameObject.tag == "rain") {
			
			InvokeRepeating ("rainlevel1",1f,0.2f);
			
		}
		
		
		
		// shortstorm repeats every 0.3 s from 1 s on, and shortstorm2 fires once at 1.5 s.
		if (other.gameObject.tag == "storm") 
		{
			
			InvokeRepeating ("shortstorm",1f,0.3f);
			Invoke ("shortstorm2",1.5f);
		}
		
		
		
		if (other.gameObject.tag == "storm") 
		{
			
			InvokeRepeating ("shortstorm",1f,0.3f);
			Invoke ("shortstorm2",1.5f);
			
		}
		
		
		
		
		// Leaving the track area fails the level one second later, in scaled time.
		if (other.gameObject.tag == "out") 
		{
			Invoke ("levelfail",1f);
		}
		
		
		
		
		
		// Adds 10 per coin, so five coins give an addcoins of 50, which levelcomp pays only for
		// level 1.
		if (other.gameObject.tag == "coin") 
		{
			coinsound.Play();
			addcoins +=10;
			print (addcoins);
			Destroy(other.gameObject);
		}
		
		
	}
}
