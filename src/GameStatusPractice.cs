/*
 * Runs one timed practice round: it counts down a clock, spawns targets and bonus cans, scores
 * hits reported through TargetHit with a multiplier, and stores the high score and a bullseye
 * count in SecurePrefs. Awake publishes a static instance that other scripts call into, doubles
 * Time.timeScale and schedules the first spawns. Start resets the clock and fills the texts from
 * format strings captured in Awake. Each TargetHit call schedules the next target, so hits drive
 * spawning. One fade on Fader serves both the opening reveal and Restart's scene load, and while
 * it runs Update does nothing else.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameStatusPractice : MonoBehaviour
{
  /// <summary>
  /// Set in Awake and cleared in OnDestroy; TarczaRozpad reads Bonus through it, and targets report
  /// hits through it.
  /// </summary>
  public static GameStatusPractice instance;
  public GameObject BonusCan;
  /// <summary>
  /// Starting clock in seconds, copied into timer by Start.
  /// </summary>
  public int GameTime;
  public TextMesh TimeText;
  public TextMesh PointsText;
  public GameObject TargetPrefab;
  public TextMesh HighScoreText;
  public TextMesh ToBeatText;
  public Renderer ToBeatAvatar;
  public Texture2D ToBeatDefaultTexture;

  public DialogScaleInOut _ScaleInOut;

  TGameCenterWrapper.GCFriend ToBeat;
  /// <summary>
  /// Id whose photo is on the avatar, so UpdateScoreToBeat reloads the photo only when the id
  /// changes.
  /// </summary>
  string ToBeatPrevID = System.String.Empty;

  public GameObject BonusZnaczek;
  public TextMesh BonusText;
  [HideInInspector]
  public int Bonus = 1;
  public GameObject GameOver;
  public GameObject BallsBlocker;
  public GameObject NewRecord;

  /// <summary>
  /// Format strings captured in Awake before the texts are overwritten with formatted values.
  /// </summary>
  string timertext_org;
  string pointstext_org;
  string highscorestext_org;
  string tobeattext_org;

  /// <summary>
  /// Whole seconds last shown; UpdateTimer redraws only when the rounded-up timer differs from it.
  /// </summary>
  int current_timer = 0;
  float timer = 0;
  /// <summary>
  /// Per-frame step added to fade; zero means no fade is running.
  /// </summary>
  float fade_dir = 0;
  /// <summary>
  /// Start value 3 keeps the Fader fully opaque for several frames, because alpha is clamped to 1,
  /// before it fades out at 0.15 per frame.
  /// </summary>
  float fade = 3;

  public GameObject Fader;
  /// <summary>
  /// Scene index loaded when the fade-out passes 1; Start sets 2 and Restart replaces it.
  /// </summary>
  int reload_target;

  bool game_on = false;

  [HideInInspector]
  public int Points = 0;
  [HideInInspector]
  public bool target_hit = false;
  [HideInInspector]
  public bool spawn_alowed = true;
  [HideInInspector]
  public bool game_over = false;
  GameObject tarcza;
  GameObject bonus;

  [HideInInspector]
  public int HighScore;
  /// <summary>
  /// High score at round start; NewRecord is shown only when this is nonzero, so a first-ever score
  /// is not announced as a record.
  /// </summary>
  int updated_highscore;
  /// <summary>
  /// Consecutive bullseyes, reset by any other zone; HitBullseye is the lifetime total kept in
  /// SecurePrefs.
  /// </summary>
  int HitBullseyeRow;
  int HitBullseye;

  public AnimationCurve ZegarPitch;

  void Awake()
  {
    instance = this;
    // The clock divides deltaTime by timeScale, so it still counts real seconds at double speed.
    Time.timeScale = 2.0f;
    timertext_org = TimeText.text;
    highscorestext_org = HighScoreText.text;
    tobeattext_org = ToBeatText.text;

    // Invoke delays are in scaled time, so multiplying by timeScale gives 1 and 30 real seconds.
    Invoke("SpawnTarget", 1.0f * Time.timeScale);
    Invoke("SpawnBonus", 30.0f * Time.timeScale);

		HighScore = SecurePrefs.GetInt("HighScorePractice", 0);
		HitBullseye = SecurePrefs.GetInt("HitBullseye", 0);
    if (NewRecord != null)
    {
      NewRecord.SetActiveRecursively(false);
    }
    // Removed again in OnDestroy.
    TGameCenterWrapper.EventRetrieveFriendsToBeatFinished += EvRetrieveFriendsToBeatFinished;
  }

  void Start()
  {
    CommonStatus.GameStatus = this;

    current_timer = 0;
    timer = GameTime;
    fade = 3.0f;
    fade_dir = -0.15f;
    reload_target = 2;

    UpdatePoints();
    UpdateBonus();

    HighScoreText.text = String.Format(highscorestext_org, HighScore);

    game_on = true;

    updated_highscore = HighScore;

    UpdateTimer();

    ToBeat = TSingleton<TGameCenterWrapper>.singleton.GetFriendToBeat(HighScore);
    // The to-beat panel is hidden without the wrapper being ready or without network, and
    // UpdateScoreToBeat returns early while it is hidden.
    if (!TGameCenterWrapper.IsGameCenterReady() || Application.internetReachability == NetworkReachability.NotReachable)
    {
      _ScaleInOut.SetVisible(false);
    }
    else
    {
      _ScaleInOut.SetVisible(true);
    }
    // force makes the photo load even though no id has been shown yet.
    UpdateScoreToBeat(true);
  }

  void Update()
  {
    if (bonus)
    {
      if (bonus.transform.position.y < -15.0f)
      {
        Destroy(bonus);
      }
    }

    // While a fade runs, each frame only advances it and returns, so the clock is paused.
    if ((fade_dir > 0) || (fade_dir < 0))
    {
      fade += fade_dir;
      if (fade < 0)
      {
        fade_dir = 0;
        Fader.SetActiveRecursively(false);
      }
      if ((fade > 1.0f) && (fade_dir > 0))
      {
        fade_dir = 0;
        Application.LoadLevel(reload_target);
      }

      Color color = Color.white;
      // Clamping keeps alpha valid while fade starts at 3 or overshoots 1.
      color.a = Mathf.Clamp01(fade);
      Fader.renderer.material.SetColor("_Color", color);
      return;
    }

    if (game_on == false) return;

    if (Time.timeScale > 0)
    {
      // Example: at 60 frames per second with timeScale 2, deltaTime is about 0.033 and the clock
      // loses about 0.017 s per frame.
      timer -= Time.deltaTime / Time.timeScale;
      UpdateTimer();
    }
  }

  void UpdateTimer()
  {
    if (current_timer != Mathf.CeilToInt(timer))
    {
      if (game_over == false)
      {
        // Clamped so a negative timer is shown as 0:00; integer division then splits it, e.g. 75
        // gives 1 minute 15 seconds.
        current_timer = Mathf.Clamp(Mathf.CeilToInt(timer), 0, 10000);
        int minut = Mathf.FloorToInt(current_timer / 60);
        int sekund = current_timer - minut * 60;

        TimeText.text = String.Format(timertext_org, minut, sekund);
        if ((minut == 0) && (sekund <= 10))
        {
          // In the last ten seconds it ticks each second; a is 0 from 5 seconds up and rises to 1
          // at 0, e.g. 3 seconds gives 0.4.
          float a = 1.0f - (Mathf.Clamp(sekund, 0, 5) / 5.0f);//increment between 0..1
          audio.pitch = ZegarPitch.Evaluate(a);
          audio.Play();
        }
        // game_over set in TimeUp stops repeated calls.
        if ((minut == 0) && (sekund == 0))
        {
          TimeUp();
        }
      }//if (game_over == false)
    }
  }

  /// <summary>
  /// Ends the round: sets game_over so SpawnTarget stops, blocks swipe input, disables the ball
  /// blockers, pushes the resting ball forward, and reports and saves the high score.
  /// </summary>
  void TimeUp()
  {
    game_over = true;

    CommonStatus.instance.game_over = true;
    CommonStatus.instance.HideGUI();
    foreach (Transform child in BallsBlocker.transform)
    {
      child.gameObject.SetActive(false);
    }
    CommonStatus.instance.block = true;
    SwipeControlPractice.instance.KulkaNaBlacie.rigidbody.AddForce(Vector3.forward * 2, ForceMode.Impulse);

    Instantiate(GameOver);

    TSingleton<TGameCenterWrapper>.singleton.ReportScore(HighScore, "CK2_TargetMode");
    SecurePrefs.SetInt("HighScorePractice", HighScore);
  }

  void OnDisable()
  {
    // Progress is the bullseye count for the first achievement and count/5 for the second, e.g.
    // 250 bullseyes give 50; the thresholds stop reports past the counts where TargetHit awards
    // 100.
    if (HitBullseye <= 99)
    {
      TSingleton<TGameCenterWrapper>.singleton.AwardAchievement("CK2_M03", HitBullseye);
    }

    if (HitBullseye <= 495)
    {
      TSingleton<TGameCenterWrapper>.singleton.AwardAchievement("CK2_H02", HitBullseye / 5.0f);
    }
    if (TSingleton<TGameCenterWrapper>.singleton != null)
    {
      TSingleton<TGameCenterWrapper>.singleton.ReportScore(HighScore, "CK2_TargetMode");
    }
    SecurePrefs.SetInt("HitBullseye", HitBullseye);
    SecurePrefs.SetInt("HighScorePractice", HighScore);
  }

  void OnDestroy()
  {
    // The event is static, so without unsubscribing it would keep calling this destroyed instance.
    TGameCenterWrapper.EventRetrieveFriendsToBeatFinished -= EvRetrieveFriendsToBeatFinished;
    instance = null;
  }

  /// <summary>
  /// Stops the clock and starts the fade-out; Update loads scene target once fade passes 1.
  /// </summary>
  public void Restart(int target)
  {
    CommonStatus.instance.KillSounds();
    reload_target = target;
    game_on = false;

    // The result arrives through EvRetrieveFriendsToBeatFinished.
    TSingleton<TGameCenterWrapper>.singleton.RetrieveFriendToBeatAndChallenge("CK2_TargetMode", HighScore);
    ReloadLevel();
  }

  public void TargetHit(int zone)
  {
    //zone=1; bullseye
    //zone=2; tarcza zewn.
    if (zone == 1)
    {
      target_hit = true;
      spawn_alowed = true;
      // Points use the multiplier before it rises, e.g. with Bonus 4 a bullseye gives 20 and Bonus
      // becomes 6.
      AddPoints(5);
      HitBullseyeRow++;
      HitBullseye++;

      // Checked for equality on each increment, so each award is requested once per streak that
      // reaches the count.
      if (HitBullseyeRow == 5)
      {
        TSingleton<TGameCenterWrapper>.singleton.AwardAchievement("CK2_M00");
      }
      if (HitBullseyeRow == 10)
      {
        TSingleton<TGameCenterWrapper>.singleton.AwardAchievement("CK2_H01");
      }
      if (HitBullseye == 100)
      {
        TSingleton<TGameCenterWrapper>.singleton.AwardAchievement("CK2_M03", 100);
      }
      if (HitBullseye == 500)
      {
        TSingleton<TGameCenterWrapper>.singleton.AwardAchievement("CK2_H02", 100);
      }
      // Each bullseye adds one second to the clock.
      timer++;
      if (Bonus == 1)
      {
        Bonus = 2;
      }
      else
      {
        Bonus += 2;
      }
      Bonus = Mathf.Clamp(Bonus, 0, 8);
      UpdateBonus();
    }

    if (zone == 2)
    {
      HitBullseyeRow = 0;
      spawn_alowed = true;
      target_hit = true;
      AddPoints(2);
      Bonus = 1;
      UpdateBonus();
    }

    // Outer ring from TarczaRozpad; 102 below means a target left the play area unhit.
    if (zone == 3)
    {
      HitBullseyeRow = 0;
      target_hit = true;
      AddPoints(1);
      Bonus = 1;
      UpdateBonus();
    }

    if (zone == 102)
    {
      HitBullseyeRow = 0;
      Bonus = 1;
      UpdateBonus();
    }

    // Every call, whatever the zone, schedules the next target half a real second later.
    Invoke("SpawnTarget", 0.5f * Time.timeScale);

  }

  /// <summary>
  /// Resets the multiplier when no hit happened since the previous ball, then clears target_hit for
  /// the next shot.
  /// </summary>
  public void DisposeBall()
  {
    if (target_hit == false)
    {
      Bonus = 1;
    }
    UpdateBonus();
    target_hit = false;
  }

  public void BonusPlus10()
  {
    timer += 10.0f;
  }

  /// <summary>
  /// Reschedules itself every 30 real seconds until the clock runs out; only the latest can is held
  /// in bonus, so Update removes only that one.
  /// </summary>
  void SpawnBonus()
  {
    if (timer > 0)
    {
      Invoke("SpawnBonus", 30.0f * Time.timeScale);
      bonus = (GameObject)Instantiate(BonusCan);
      if (UnityEngine.Random.value > 0.5f)
      {
        bonus.transform.position = new Vector3(-3, -8, 0);
        bonus.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(1.5f, 2), UnityEngine.Random.Range(12.5f, 12.5f), 0);
        bonus.rigidbody.AddTorque(UnityEngine.Random.onUnitSphere * 1000.0f);
      }
      else
      {
        bonus.transform.position = new Vector3(3, -8, 0);
        bonus.rigidbody.velocity = new Vector3(-UnityEngine.Random.Range(1.5f, 2), UnityEngine.Random.Range(12.5f, 12.5f), 0);
        bonus.rigidbody.AddTorque(UnityEngine.Random.onUnitSphere * 1000.0f);
      }
    }
  }

  void SpawnTarget()
  {
    // After TimeUp no more targets appear, which also ends the chain scheduled by TargetHit.
    if (game_over) return;

    tarcza = (GameObject)Instantiate(TargetPrefab);
    spawn_alowed = false;
    // At Bonus 8 TarczaRozpad throws the target itself, so no random offset is applied.
    if (Bonus != 8)
    {
      tarcza.transform.Translate(UnityEngine.Random.Range(-5.0f, 5.0f), UnityEngine.Random.Range(-0.0f, 5.0f), 0.0f);
    }

    // Bonus 4 places the target in the left half and TarczaRozpad slides it right; Bonus 6 places
    // it right and slides it left.
    if (Bonus == 4)
    {
      Vector3 pos = tarcza.transform.position;
      pos.x = UnityEngine.Random.Range(-5.0f, 0.0f);
      tarcza.transform.position = pos;
    }

    if (Bonus == 6)
    {
      Vector3 pos = tarcza.transform.position;
      pos.x = UnityEngine.Random.Range(0.0f, 5.0f);
      tarcza.transform.position = pos;
    }
  }

  public void AddPoints(int points)
  {
    // Example: 5 points at Bonus 6 adds 30.
    Points += points * Bonus;
    UpdatePoints();
  }

  public void UpdatePoints()
  {
    PointsText.text = Points.ToString();
    // HighScore follows Points live, so TimeUp and OnDisable save the new value.
    if (Points > HighScore)
    {
      HighScore = Points;
      UpdateScoreToBeat(false);
      if (updated_highscore != 0)
      {
        NewRecord.SetActiveRecursively(true);
      }
    }
  }

  public void UpdateBonus()
  {
    if (Bonus == 1)
    {
      BonusZnaczek.SetActiveRecursively(false);
      BonusText.text = System.String.Empty;
    }
    else
    {
      // The animation plays only when the shown number changes.
      if (!BonusZnaczek.active)
      {
        BonusZnaczek.SetActiveRecursively(true);
      }
      if (BonusText.text != Bonus.ToString())
      {
        BonusZnaczek.animation.Play();
      }
      BonusText.text = Bonus.ToString();
    }
  }

  /// <summary>
  /// Starts the fade-out from alpha 0 at 0.07 per frame, so the scene loads about 15 frames later.
  /// </summary>
  public void ReloadLevel()
  {
    Fader.SetActiveRecursively(true);
    fade = 0;
    fade_dir = 0.07f;

    Color color = Color.white;
    color.a = fade;
    Fader.renderer.material.SetColor("_Color", color);
  }

  /// <summary>
  /// Raised with the new id each time the avatar texture changes.
  /// </summary>
  public static event Action<string> EventNewPlayerToBeat;

  /// <summary>
  /// Shows the photo for id, or the default texture for an empty id or missing photo; the replaced
  /// texture is destroyed unless it is the default, and the animation and event fire only on a real
  /// change.
  /// </summary>
  public void UpdateToBeatPhoto(string id)
  {
    Texture2D tex_to_destroy = (Texture2D)ToBeatAvatar.material.mainTexture;

    Texture2D new_texture = null;
    if (id != null && id != string.Empty)
    {
      new_texture = TSingleton<TGameCenterWrapper>.singleton.GetPlayerPhoto(id);
    }

    if (new_texture)
    {
      ToBeatAvatar.material.mainTexture = new_texture;
    }
    else
    {
      ToBeatAvatar.material.mainTexture = ToBeatDefaultTexture;
    }

    if (ToBeatAvatar.material.mainTexture != tex_to_destroy)
    {
      if (ToBeatAvatar.animation)
      {
        ToBeatAvatar.animation.Play();
      }

      if ((tex_to_destroy != null) && (tex_to_destroy != ToBeatDefaultTexture))
      {
        Destroy(tex_to_destroy);
      }
      if (EventNewPlayerToBeat != null)
      {
        EventNewPlayerToBeat(id);
      }
    }
  }

  public void UpdateScoreToBeat(bool force)
  {
    if (_ScaleInOut.Visible == false)
    {
      return;
    }
    // Compares against the higher of this round's points and the stored high score.
    int max_val = Mathf.Max(Points, HighScore);
    ToBeat = TSingleton<TGameCenterWrapper>.singleton.GetFriendToBeat(max_val);

    string player_id = string.Empty;
    if (ToBeat != null)
    {
      ToBeatText.text = String.Format(tobeattext_org, ToBeat._Value.ToString(), ToBeat._Alias);
      player_id = ToBeat._Id;
    }
    else
    {
      {
        ToBeatText.text = String.Format(tobeattext_org, max_val, TGameCenterWrapper.GetPlayerAlias());
        player_id = TGameCenterWrapper.GetPlayerIdentifier();
      }
    }

    // The photo reloads only when the id changes, unless force is set.
    if ((ToBeatPrevID != player_id) || force)
    {
      ToBeatPrevID = player_id;
      UpdateToBeatPhoto(player_id);
    }

  }

  void EvRetrieveFriendsToBeatFinished(string category, List<TGameCenterWrapper.GCFriend> friends)
  {
    // Only this leaderboard's result reveals the panel and refreshes the to-beat text.
    if (category == "CK2_TargetMode")
    {
      _ScaleInOut.Visible = true;
      UpdateScoreToBeat(false);
    }
  }
}
