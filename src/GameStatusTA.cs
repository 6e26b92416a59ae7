/*
 * Runs a timed scoring round through a single static instance. Registered can objects score when
 * they fall below y -15, at the current bonus multiplier. Update counts down the round, bonus,
 * belt-speed, light and bullet-time timers in real time, and it also drives a full-screen fader.
 * Other components call the public methods to change time, multipliers and belt speed, and to
 * register or remove cans. Restart or ReloadLevel fades the fader in, and the level loads once the
 * fade passes 1.
 */
using UnityEngine;

public class GameStatusTA : MonoBehaviour {


		public static GameStatusTA instance=null;


		public int GameTime;
		public TextMesh TimeText;
		public TextMesh PointsText;
		public GameObject BonusIcon;
		public TextMesh BonusText;
		public TextMesh HighscoreText;
		public GameObject GameOver;	
		
		string timertext_org;
		string highscoretext_org;
	
		int current_timer=0;
		
		public static int Points
		{
			// Scores are stored through SecurePrefs under fixed keys, so Start zeroes Points on
			// every load while HighScore carries over.
			get { return SecurePrefs.GetInt("PointsTA",0);}
			set { SecurePrefs.SetInt("PointsTA",value);}
		}
	
		public static int HighScore
		{
			get { return SecurePrefs.GetInt("HighScoreTA",0);}
			set { SecurePrefs.SetInt("HighScoreTA",value);}
		}
		
		System.Collections.Generic.List<GameObject> puszki;
		
		void Awake(){
			instance=this;
			puszki=new System.Collections.Generic.List<GameObject>();
			// Game time runs at double speed, and timers below divide by timeScale so they count
			// real seconds.
			Time.timeScale=2;
			timertext_org=TimeText.text;
			highscoretext_org=HighscoreText.text;
			PointsText.text=Points.ToString();
		}
	
	
		
		void Start () {
			org_color=ZmienianeSwiatlo.color;
			light_color_target=org_color;
			current_timer=0;
			timer=GameTime;
			orginal_timescale=Time.timeScale;
			
			BonusIcon.SetActiveRecursively(false);
			
			Points=0;
			PointsText.text=Points.ToString();
			HighscoreText.text=string.Format (highscoretext_org,HighScore);
			
			// A fade of 3 falling by 0.15 per frame keeps the fader fully opaque for about 13
			// frames, then clears it by frame 21.
			fade=3;
			fade_dir=-0.15f;
			game_on=true;
			reload_target=0;
		}
	
	int BonusMultipler=1;
	float timer;
	bool bullet_time_on_run=false;

	public AnimationCurve TheTime;
	public float BulletTimeCzasTrwania=0;
	float bullet_time_timer=0;

	[HideInInspector]
	public float tasmy_speed=1;

	float orginal_timescale;
	float bonus_timer=0;
	
	
	float fade_dir;
	float fade;
	
	public GameObject Fader;
	
	int reload_target;
	bool game_on;
	
	[HideInInspector]
	public bool game_over=false;
	
	float bonus_tasmy_speed_timer=0;
	
	public Light ZmienianeSwiatlo;
	Color org_color;
	Color light_color_target;
	
	public Color LightBonus2X;
	public Color LightBonus4X;
	public Color LightBonusMinus5;
	public Color LightBonusSlow;
	public Color LightBonusFast;
	
	float light_change_timer;
	
	void Update () {
		
		if (light_change_timer>0 && Time.timeScale>0) {
			
			// deltaTime is already scaled, so dividing by timeScale recovers real elapsed time,
			// and bullet time does not stretch these timers.
			light_change_timer-=Time.deltaTime/Time.timeScale;
			if (light_change_timer<=0) {
				light_color_target=org_color;
			}
			
		}
	ZmienianeSwiatlo.color=Color.Lerp(ZmienianeSwiatlo.color, light_color_target,0.1f);
	// Fade steps are per frame, not per second. A fade-in from 0 at 0.07 passes 1 on the 15th
	// frame and then loads reload_target.
	if (fade_dir>0 || fade_dir<0) {
			
			fade+=fade_dir;
			if (fade<0) {
				fade_dir=0;
				Fader.SetActiveRecursively(false);
			}
			if (fade>1 && fade_dir>0) {
				fade_dir=0;
				Application.LoadLevel(reload_target);
			}
			Color c=Color.white;
			c.a=Mathf.Clamp01(fade);
			Fader.renderer.material.SetColor("_Color",c);

	}
	
	if (!game_on) return;
	
	
			if (Time.timeScale>0) {
			timer-=Time.deltaTime/Time.timeScale;
			// The display updates only when the whole-second count changes: timer 125.4 shows 2
			// minutes 5 seconds, and reaching 0:00 ends the round once.
			if (current_timer!=Mathf.FloorToInt(timer) && !game_over) {
					current_timer=Mathf.Clamp(Mathf.FloorToInt(timer),0,10000);
					int minutes=Mathf.FloorToInt(current_timer/60);
					int seconds=current_timer-minutes*60;
					TimeText.text=string.Format(timertext_org,minutes, seconds);
					if (minutes==0 && seconds==0) TimeUp();

			}
			
			if (bonus_tasmy_speed_timer>0) {
				bonus_tasmy_speed_timer-=Time.deltaTime/Time.timeScale;
				if (bonus_tasmy_speed_timer<=0) {
					tasmy_speed=1;
				}
			}
		}
		


		// Iterating backward keeps indices valid across RemoveAt. Destroy takes effect at frame
		// end, so the object can still be deactivated right after.
		for (int i=puszki.Count-1;i>=0;i--) {
			if (puszki[i].transform.position.y<-15) {
				Points+=1*BonusMultipler;
				PointsText.text=Points.ToString();
				if (Points>HighScore) HighScore=Points;
				Destroy(puszki[i]);
				puszki[i].SetActiveRecursively(false);
				puszki.RemoveAt(i);
			}
		}
	


	
	// bullet_time_timer is the position on TheTime, and the curve's value scales the saved
	// timeScale until BulletTimeCzasTrwania is reached.
	if (bullet_time_on_run && Time.timeScale>0) {
		Time.timeScale=orginal_timescale* TheTime.Evaluate(bullet_time_timer);
		bullet_time_timer+=Time.deltaTime/Time.timeScale;
		if (bullet_time_timer>=BulletTimeCzasTrwania) {
			bullet_time_on_run=false;
			Time.timeScale=orginal_timescale;
			bullet_time_timer=0;
		}
	}

	
	if (bonus_timer>0 && Time.timeScale>0) {
		bonus_timer-=Time.deltaTime/Time.timeScale;
		if (bonus_timer<=0) {
			bonus_timer=0; 
			BonusMultipler=1; 
			BonusIcon.SetActiveRecursively(false);
		}
	}
	
	
	}


	/// <summary>
	/// game_on false stops countdowns and scoring while the light and fader keep animating to the
	/// scene load.
	/// </summary>
	public void Restart( int target) {
		CommonStatus.instance.KillSounds();

		reload_target=target;
		game_on=false;
		ReloadLevel();
	}


	public void RunBulletTime() {
		bullet_time_on_run=true;
		bullet_time_timer=0;
	}
	
	void TimeUp() {
		game_over=true;	

		CommonStatus.instance.HideGUI();
		Instantiate(GameOver);

	}
	
	public void Plus5( ) {
		
		timer+=5;
	}
	
	/// <summary>
	/// Subtracting can take the timer below zero. Because the display clamps at 0, a jump past zero
	/// reaches the 0:00 check only if the floored value changes.
	/// </summary>
	public void Minus5() {
		timer-=5;
		  light_color_target=LightBonusMinus5;
		  light_change_timer=2;
		
	}
	
	/// <summary>
	/// Any multiplier applies for 5 seconds, but the light changes color only for 2 and 4.
	/// </summary>
	public void Bonus(int multiplier) {
		BonusMultipler=multiplier;
		bonus_timer=5;
		BonusIcon.SetActiveRecursively(true);
		BonusIcon.animation.Play();
		BonusText.text=multiplier.ToString();
		if (multiplier==2) {
			  
		  light_color_target=LightBonus2X;
		  light_change_timer=5;
		  
		}
		if (multiplier==4) {
			  
			  light_color_target=LightBonus4X;
			  light_change_timer=5;
			  
		}

	}

	public void TimeSlow() {
		tasmy_speed=0.2f;
		bonus_tasmy_speed_timer=5;
		  light_color_target=LightBonusSlow;
		  light_change_timer=5;
	}
	
	public void TimeFast() {
		tasmy_speed=2f;
		bonus_tasmy_speed_timer=5;
		  light_color_target=LightBonusFast;
		  light_change_timer=5;
	}
	
	public void InstantEnd() {
		timer=0;
	}

	public void RegisterPuszka(GameObject p) {
		puszki.Add(p);
	}
	
	/// <summary>
	/// Only the first matching entry is removed and destroyed. An unregistered object is left
	/// untouched.
	/// </summary>
	public void UnregisterPuszka(GameObject p) {
		for (int i=0;i!=puszki.Count;i++) {
			if (puszki[i]==p) {
				puszki.RemoveAt(i);
				Destroy(p);
				return;
			}
		}
		
	}

	/// <summary>
	/// Starting the fade from 0 upward means Update will load reload_target once fade exceeds 1.
	/// </summary>
	public void  ReloadLevel() {
		Fader.SetActiveRecursively(true);
		fade=0;
		fade_dir=0.07f;
		Color c=Color.white;
		c.a=fade;
		Fader.renderer.material.SetColor("_Color",c);
	}
}
