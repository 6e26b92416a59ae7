/*
 * Drives the main menu scene: it fades out the title or a white fader on entry, turns taps into
 * delayed button actions, opens or closes the news view, and starts a game mode by fading to white
 * and loading another scene. Update is the hub. Each frame it scrubs the news camera animation,
 * raycasts clicks against the button colliders, steps the frame-based fades and consumes the
 * m_bShowNews request. Button actions are scheduled with Invoke after OpoznieniePrzyciskow, so the
 * pushed button can animate first. Game modes arrive through onButton, guarded by button_pressed,
 * and end in ReloadLevel, whose fade triggers the scene load in Update.
 */
using UnityEngine;

public class GameStatusMENU : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so MenuButton reaches the menu through it once this object has woken.
	/// </summary>
	public static GameStatusMENU instance;		// singleton

	// animacje
	private float fade_dir = 0;
	private float fade = 0;

	private float title_fade_dir = 0;				// faza tytulu
	private float title_fade = 0;

	// Fader
	public GameObject Fader;
	/// <summary>
	/// Scene index that Update loads once the rising fade passes 1; onButton sets it before
	/// scheduling ReloadLevel.
	/// </summary>
	private int reload_target;

	//-----------------------------------
    public GameObject ButtonHighscores;
    public GameObject ButtonAchievements;
    public GameObject ButtonGooglePlus;
	public GameObject ButtonHelp;
	public GameObject ButtonNews;					// drzwi
	public GameObject ButtonExitNews;				// drzwi wyjsciowe
	public GameObject ButtonExit;					// ukryty

	public GameObject IconNewsNew;
	
	// tytul
	public GUITexture Title;

	public GameObject NewsCameraHandler;			// animacja przejscia
	
	// maszyna stanow
	bool button_pressed;

	// czy mozna uzytkownikowi wyswietlics guzik
	bool new_news_flag;
	/// <summary>
	/// Set to -1 and never read.
	/// </summary>
	int new_news = -1;

	/// <summary>
	/// Besides storing the flag, the setter checks ShowNewsOnStart. When it is 1 and news is
	/// closed, it queues m_bShowNews for Update; when news is already open, it only resets the
	/// preference to 0.
	/// </summary>
	public bool FlagNewNews {
		get { return new_news_flag; }
		set { new_news_flag = value;

			// prezentanie na starcie aplikacji
			if(PlayerPrefs.GetInt("ShowNewsOnStart", 0) == 1)
				if(!news_mode)
					m_bShowNews = true;
				else {
					PlayerPrefs.SetInt("ShowNewsOnStart", 0);
				}
		}
	}

	bool news_mode = false;
	/// <summary>
	/// Position 0..1 of the MenuNews camera animation; Update raises it while news_mode is on and
	/// lowers it otherwise.
	/// </summary>
	float news_anim_time = 0;

	// animacja otwierania drzwi
	public float OpoznieniePrzyciskow;

	/// <summary>
	/// Awake also doubles the game speed for the whole menu, which halves the real length of Invoke
	/// delays and of deltaTime-driven motion.
	/// </summary>
	void Awake(){
		instance = this;
		
		// speed hacks
		Time.timeScale = 2f;

		// Replaces whatever Title held from the inspector with the texture owned by TitleTexture.
		Title = TitleTexture.instance.guiTexture;

		// signals
		GPGManager.authenticationSucceededEvent += EvAuthenticationSucceededEvent;
		// Static events keep this instance as a target until OnDestroy removes the handlers.
		GPGManager.authenticationFailedEvent += EvAuthenticationFailedEvent;

		// button always enabled
		ButtonGooglePlus.SetActive(true);

		// find ON/OFF icons
		Transform tr = ButtonGooglePlus.transform.FindChild("on");
		// FindChild gives null when the child is absent; the icon field then stays null and
		// UpdateGooglePlusIcon skips it.
		if(tr){ m_GooglePlusOn = tr.gameObject; }
		tr = ButtonGooglePlus.transform.FindChild("off");
		if(tr){ m_GooglePlusOff = tr.gameObject; }

		// Shows the current sign-in state at once instead of waiting for an event.
		UpdateGooglePlusOption();
	}
	
	// Use this for initialization
	void Start () {
		
		fade = 0;
		fade_dir = 0;
		
		// Loader stores 1 before loading this scene, so the first entry fades the title from full
		// opacity over about 50 frames (step 0.02). Later entries hide the title and fade the
		// white fader out over about 26 frames (1 minus 0.04 per frame).
		if(PlayerPrefs.GetInt("TitleScreen") == 1){
			title_fade = 1;
			title_fade_dir = -0.02f;
			
			Title.gameObject.SetActiveRecursively(true);
			Fader.SetActive(false);
		}else{
			title_fade = 0;
			title_fade_dir = -0.04f;

			Title.gameObject.SetActiveRecursively(false);
			
			fade = 1;
			fade_dir = -0.04f;
		}

		// Cleared so that returning from a game scene takes the fader path.
		PlayerPrefs.SetInt("TitleScreen", 0);

		IconNewsNew.SetActiveRecursively(false);

		SecurePrefs.SetInt("PaidVersion", 1);

		PlayerPrefs.SetInt("FirstTimeGUI", 0); 
		
		// usuwanie flagi zwiazanej z zakonczona gra - nowy high score
		PlayerPrefs.SetInt("HighoscoresUpdated", 0);

		// clear BallsNo
		GameStatusNormal.BallsNo = 0;
	}

	/// <summary>
	/// Drops the texture reference before unloading, so the GUITexture no longer points at the
	/// released asset.
	/// </summary>
	void OnDestroy(){
		// na wszelki wypadek czyscimy zasoby od logo
		if(TitleTexture.instance && TitleTexture.instance.splashTexture){
			TitleTexture.instance.guiTexture.texture = null;
			
			// prewencyjne zwalnianie zasobow
			Resources.UnloadAsset(TitleTexture.instance.splashTexture);
			TitleTexture.instance.splashTexture = null;
		}

		// google+
		GPGManager.authenticationSucceededEvent -= EvAuthenticationSucceededEvent;
		// Without this, the static events would keep calling handlers on a destroyed menu after
		// the scene changes.
		GPGManager.authenticationFailedEvent -= EvAuthenticationFailedEvent;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape key - Android
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape is checked first and quits regardless of news or fade state.
			Application.Quit();
		}

		// This method only switches Help and News on, so once they are shown while online they
		// stay visible offline; their clicks still check reachability.
		if(Application.internetReachability == NetworkReachability.NotReachable){ // offline
		}else{ // online
			ButtonHelp.SetActive(true);
			ButtonNews.SetActive(true);
		}

		// news_anim_time moves 1 per scaled second, so at timeScale 2 the camera move takes half a
		// real second; Clamp01 holds it at either end.
		if(news_mode) {
			news_anim_time += 1.0f * Time.deltaTime;
			news_anim_time = Mathf.Clamp01(news_anim_time);

			// _ShowNews sets the animation speed to 0, so normalizedTime alone positions the
			// camera.
			NewsCameraHandler.animation["MenuNews"].normalizedTime = news_anim_time;
		} else {
			news_anim_time -= 1.0f * Time.deltaTime;
			news_anim_time = Mathf.Clamp01(news_anim_time);

			NewsCameraHandler.animation["MenuNews"].normalizedTime = news_anim_time;
		}

		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit = new RaycastHit();
			
			// The exit door is tested on its own; a click on it still runs through the button
			// checks further down.
			if(ButtonExitNews) if(ButtonExitNews.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)){
				ButtonExitNews.BroadcastMessage("Push", SendMessageOptions.DontRequireReceiver);
				audio.Play();
				Invoke("_ExitNews", OpoznieniePrzyciskow);
			}
		}

		// Refreshes the new-news icon from the flag each frame; _ExitNews clears the flag.
		IconNewsNew.SetActive(new_news_flag);

		/// animacja przejscia
		if(fade_dir > 0 || fade_dir < 0){
			fade += fade_dir;
			
			if(fade < 0){
				fade_dir = 0;
				Fader.SetActiveRecursively(false);
			}
			
			// Only a rising fade may load a scene, using the reload_target already set by
			// onButton.
			if(fade > 1 && fade_dir > 0){
				fade_dir = 0;
				Application.LoadLevel(reload_target);
			}
			
			Color col = Color.white;
			// Alpha is clamped because fade overshoots 0 or 1 on its last step.
			col.a = Mathf.Clamp01(fade);
			
			Fader.renderer.material.SetColor("_Color", col);
		}
		
		//-------------------------------

		if(title_fade_dir > 0 || title_fade_dir < 0){
			title_fade += title_fade_dir;
			
			if(title_fade < 0){
				title_fade_dir = 0;
				Title.gameObject.SetActiveRecursively(false);
			}
			
			// The colour stays at half grey; only alpha follows the fade.
			Color col = new Color(.5f, .5f, .5f, Mathf.Clamp01(title_fade));
			Title.color = col;
		}

		/// po wyjsciu z menu
		if(m_bShowNews){
			Invoke("_ShowNews", OpoznieniePrzyciskow);
			m_bShowNews = false;
			PlayerPrefs.SetInt("ShowNewsOnStart", 0);
		}

		//
		if(Input.GetMouseButtonDown( 0 )){
			RaycastHit hit = new RaycastHit();

			// This chain handles Highscores, Achievements and sign-in; at most one of them acts
			// per click.
			if(ButtonHighscores != null && ButtonHighscores.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)){
				if(Application.internetReachability != NetworkReachability.NotReachable) {
					ButtonHighscores.BroadcastMessage("Push", SendMessageOptions.DontRequireReceiver);

					audio.Play();
					Invoke("_ShowLeaderBoards", OpoznieniePrzyciskow);
				} else {
					// An offline tap shows a localized alert instead of the action.
					EtceteraWrapper.showAlertWithTitleMessageAndButtons(string.Empty, LocalizationManager.singleton.GetText("ID_SYS_011"), new string[] {LocalizationManager.singleton.GetText("ID_SYS_009")});
				}
			}else if(ButtonAchievements != null && ButtonAchievements.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)){
				if(Application.internetReachability != NetworkReachability.NotReachable) {

					ButtonAchievements.BroadcastMessage("Push", SendMessageOptions.DontRequireReceiver);
					audio.Play();
					Invoke("_ShowAchievements", OpoznieniePrzyciskow);
				} else {
					EtceteraWrapper.showAlertWithTitleMessageAndButtons(string.Empty, LocalizationManager.singleton.GetText("ID_SYS_011"), new string[] {LocalizationManager.singleton.GetText("ID_SYS_009")});
				}
            }else if(ButtonGooglePlus != null && ButtonGooglePlus.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)){
                ButtonGooglePlus.BroadcastMessage("Push", SendMessageOptions.DontRequireReceiver);
                audio.Play();
                // Reachability is not checked here; ToggleGooglePlus checks it only when signing
                // in.
                Invoke("ToggleGooglePlus", OpoznieniePrzyciskow);
            }

			// A hit on the hidden exit collider takes precedence over Help and News in this second
			// chain and does nothing.
			if(ButtonExit != null && ButtonExit.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)) {
				// ukryty przycisk - bez akcji
			}
			else if(ButtonHelp != null && ButtonHelp.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)) {
				if(Application.internetReachability != NetworkReachability.NotReachable) {
					ButtonHelp.BroadcastMessage("Push", SendMessageOptions.DontRequireReceiver);
					audio.Play();
					Invoke("_ShowHelp", OpoznieniePrzyciskow);
				} else {
					EtceteraWrapper.showAlertWithTitleMessageAndButtons(string.Empty, LocalizationManager.singleton.GetText("ID_SYS_011"), new string[] {LocalizationManager.singleton.GetText("ID_SYS_009")});
				}
			}
			else if(ButtonNews != null && ButtonNews.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)) {
				if(Application.internetReachability != NetworkReachability.NotReachable) {
					FlurryWrapper.logEvent("Button pressed: News");
					
					ButtonNews.BroadcastMessage("Push", SendMessageOptions.DontRequireReceiver);
					audio.Play();
					Invoke("_ShowNews", OpoznieniePrzyciskow);
				} else {
					EtceteraWrapper.showAlertWithTitleMessageAndButtons(string.Empty, LocalizationManager.singleton.GetText("ID_SYS_011"), new string[] {LocalizationManager.singleton.GetText("ID_SYS_009")});
				}
			}
		}
	}

	void _ShowLeaderBoards(){
		TSingleton<TGameCenterWrapper>.singleton.ShowLeaderboard();
	}

	void _ShowAchievements(){
		TSingleton<TGameCenterWrapper>.singleton.ShowAchievements();
	}

	void _ShowHelp(){
		// Opens the help page in the external browser.
		Application.OpenURL("http://www.studio.example/CanKnockdown2/HelpAndroid/index.html");
	}

	/// <summary>
	/// Sets block, which makes SwipeControlMENU return early so no balls are thrown. It then
	/// rewinds the animation and plays it at speed 0, so Update drives it through news_anim_time.
	/// </summary>
	void _ShowNews(){
		news_mode = true;

		// nie mozna strzelac
		CommonStatus.instance.block = true;

		NewsCameraHandler.animation.Rewind();
		NewsCameraHandler.animation["MenuNews"].speed = 0;
		NewsCameraHandler.animation.Play();
	}

	void _ExitNews(){
		news_mode = false;

		new_news_flag = false;
		// Records the current server version under NewsVersion before throwing is unblocked.
		PlayerPrefs.SetInt("NewsVersion", IMG_serwer.instance.version);

		CommonStatus.instance.block = false;
	}

	/// <summary>
	/// Called from MenuButton when a menu block falls below y = -15. button_pressed lets only one
	/// action through. The game-mode branches do not clear it, since the scene is replaced; the ad
	/// branches release it after 1 s through UnpressButton.
	/// </summary>
	public void onButton(MenuButton.eButtons button){
		if(!button_pressed){
			button_pressed = true;

            if (button == MenuButton.eButtons.Normal)
            {
				FlurryWrapper.logEvent("New game: Normal");
				
				// BoxHit collects bits per button: Normal 1, Practice 2, NinjaMode 4 and AdsCK3 8.
				// The ad branches reuse bits 1 to 8 and add bits 16 to 256.
				Achievements.BoxHit |= 1;
                PlayerPrefs.SetString("SelectedBoard", "CK2_ClassicMode");

				// susbstract friend
				if(TSingleton<TGameCenterWrapper>.singleton){
					// Fetches a friend to beat on the chosen board using the locally stored high
					// score; skipped when the wrapper singleton is absent.
					TSingleton<TGameCenterWrapper>.singleton.RetrieveFriendToBeatAndChallenge("CK2_ClassicMode", SecurePrefs.GetInt("HighScoreClassic", 0));
				}

                // Scene index loaded after the fade; the 1.5 s Invoke delays the start of the
                // fade.
                reload_target = 3;
                Invoke("ReloadLevel", 1.5f);
            }else if (button == MenuButton.eButtons.Practice){
				Achievements.BoxHit |= 2;
				FlurryWrapper.logEvent("New game: Practice");

                PlayerPrefs.SetString("SelectedBoard", "CK2_TargetMode");

				// susbstract friend
				if(TSingleton<TGameCenterWrapper>.singleton){
					TSingleton<TGameCenterWrapper>.singleton.RetrieveFriendToBeatAndChallenge("CK2_TargetMode", SecurePrefs.GetInt("HighScorePractice", 0));
				}

                reload_target = 2;
                Invoke("ReloadLevel", 1.5f);
            }else if (button == MenuButton.eButtons.NinjaMode){
				Achievements.BoxHit |= 4;
				FlurryWrapper.logEvent("New game: NinjaMode");
				
                PlayerPrefs.SetString("SelectedBoard", "CK2_TimeAttack");

				// susbstract friend
				if(TSingleton<TGameCenterWrapper>.singleton){
					TSingleton<TGameCenterWrapper>.singleton.RetrieveFriendToBeatAndChallenge("CK2_TimeAttack", SecurePrefs.GetInt("HighScoreNinja", 0));
				}

                reload_target = 4;
                Invoke("ReloadLevel", 1.5f);
            }else if (button == MenuButton.eButtons.AdsCK3){
				Achievements.BoxHit |= 8;
				FlurryWrapper.logEvent("New game: CK3 Minigame");

                PlayerPrefs.SetString("SelectedBoard", "CK2_Minigame");

				// susbstract friend
				if(TSingleton<TGameCenterWrapper>.singleton){
					TSingleton<TGameCenterWrapper>.singleton.RetrieveFriendToBeatAndChallenge("CK2_Minigame", PlayerPrefs.GetInt("CK3HiScore", 0));
				}

                reload_target = 5;
                Invoke("ReloadLevel", 1.5f);
            }

			// random ad
			if(button == MenuButton.eButtons.AdsRandom){
				FlurryWrapper.logEvent("Button pressed: AdsRandom");
				// Cleared so that the recursive onButton call below passes the guard and sets it
				// again.
				button_pressed = false;

				Achievements.BoxHit |= 1;

				// Integer Random.Range excludes the maximum, giving 0 to 3. For example, 2 runs
				// the AdsPottery branch and leaves BoxHit with bits 1 and 32 set.
				switch(Random.Range(0, 4)){
					case 0: onButton(MenuButton.eButtons.AdsiQuarium);		break;
					case 1: onButton(MenuButton.eButtons.AdsSTB);			break;
					case 2: onButton(MenuButton.eButtons.AdsPottery);		break;
					case 3: onButton(MenuButton.eButtons.AdsJellyDefense);	break;
				}
			}

			// sailboat ad
			if(button == MenuButton.eButtons.AdsSailboat){
				Achievements.BoxHit |= 2;

				// Opens an external store page; the button is released after 1 s.
				Application.OpenURL("http://itunes.apple.com/us/app/sailboat-championship-pro-hd/id364580591?mt=8");

				Invoke("UnpressButton", 1.0f);
			}

			// jelly sefence ad
			if(button == MenuButton.eButtons.AdsJellyDefense){
				print("AdsJellyDefense");
				Achievements.BoxHit |= 4;

				Application.OpenURL("market://details?id=com.example.jellydefense");

				Invoke("UnpressButton", 1.0f);
			}

			// ID Page
			if(button == MenuButton.eButtons.AdsIDPage){
				Achievements.BoxHit |= 8;

				Application.OpenURL("http://www.studio.example/MoreGames");

				Invoke("UnpressButton", 1.0f);
			}
			
			// iQuarium
			if(button == MenuButton.eButtons.AdsiQuarium){
				Achievements.BoxHit |= 16;

				Application.OpenURL("market://details?id=com.example.iQuarium");

				Invoke("UnpressButton", 1.0f);
			}

			// pottery
			if(button == MenuButton.eButtons.AdsPottery){
				print("AdsPottery");
				Achievements.BoxHit |= 32;

				Application.OpenURL("market://details?id=com.example.pottery");

				Invoke("UnpressButton", 1.0f);
			}

			// skyforce
			if(button == MenuButton.eButtons.AdsSkyForce){
				Achievements.BoxHit |= 64;

				Application.OpenURL("market://details?id=com.example.skyforce");

				Invoke("UnpressButton", 1.0f);
			}

			// skyforce reloaded
			if(button == MenuButton.eButtons.AdsSkyForceReloaded){
				print("AdsSkyForceReloaded");
				Achievements.BoxHit |= 128;

				Application.OpenURL("market://details?id=com.example.skyforcereloaded");

				Invoke("UnpressButton", 1.0f);
			}

			// STB
			if(button == MenuButton.eButtons.AdsSTB){
				Achievements.BoxHit |= 256;

				Application.OpenURL("market://details?id=com.example.ShootTheZombirds");

				Invoke("UnpressButton", 1.0f);
			}
		}
	}

	void UnpressButton(){
		button_pressed = false;
	}
	
	/// <summary>
	/// Shows the fader at alpha 0 and starts a rise of 0.07 per frame; Update loads reload_target
	/// once fade passes 1.
	/// </summary>
	public void ReloadLevel(){
		Fader.SetActiveRecursively(true);
		fade = 0;
		fade_dir = 0.07f;
		
		Color col = Color.white;
		col.a = fade;
		
		Fader.renderer.material.SetColor("_Color", col);
	}

	/// <summary>
	/// Broadcast only reaches components that have a Show method; no field here is null-checked.
	/// </summary>
	void ShowButtons(){
		ButtonHighscores.BroadcastMessage("Show", SendMessageOptions.DontRequireReceiver);
		ButtonAchievements.BroadcastMessage("Show", SendMessageOptions.DontRequireReceiver);
		ButtonHelp.BroadcastMessage("Show", SendMessageOptions.DontRequireReceiver);
		ButtonNews.BroadcastMessage("Show", SendMessageOptions.DontRequireReceiver);
		ButtonExitNews.BroadcastMessage("Show", SendMessageOptions.DontRequireReceiver);
	}

	#region GOOGLE_PLUS

	GameObject m_GooglePlusOn;
	GameObject m_GooglePlusOff;

    /// <summary>
    /// When signed in, the icon flips to off at once and sign-out follows. Sign-in results come
    /// back through the authentication events, which refresh the icon.
    /// </summary>
    void ToggleGooglePlus(){
        // switch OFF
        if(PlayGameServices.isSignedIn()){
            // visual cue
            UpdateGooglePlusIcon(false);

            // signout
            TGameCenterWrapper.SignOut();

        }else{ 
            // checking internet
            if(Application.internetReachability != NetworkReachability.NotReachable){
                // login with UI
                TGameCenterWrapper.LoginToGameCenter();

            }else{
                // warning
                EtceteraWrapper.showAlertWithTitleMessageAndButtons(string.Empty, LocalizationManager.singleton.GetText("ID_SYS_011"), new string[] {LocalizationManager.singleton.GetText("ID_SYS_009")});
            }
        }
    }

	void UpdateGooglePlusOption(){
        bool PlusOn = PlayGameServices.isSignedIn();

        // render visual cues
        UpdateGooglePlusIcon(PlusOn);
	}

	/// <summary>
	/// Each icon is touched only if Awake found it; the on and off icons are always set opposite.
	/// </summary>
	void UpdateGooglePlusIcon(bool on){
		if(m_GooglePlusOn){ m_GooglePlusOn.SetActive(on); }
		if(m_GooglePlusOff){ m_GooglePlusOff.SetActive(!on); }
	}

	/// <summary>
	/// Success and failure both re-read the sign-in state rather than relying on the event
	/// argument.
	/// </summary>
	void EvAuthenticationSucceededEvent(string player){
		UpdateGooglePlusOption();
	}
	
	void EvAuthenticationFailedEvent(string error)
	{
		UpdateGooglePlusOption();
	}
	
	#endregion

	/// <summary>
	/// Request flag set by FlagNewNews and consumed by Update.
	/// </summary>
	bool m_bShowNews;
}
