/*
 * Runs one level of an aircraft shooting game. Awake picks the level from PlayerPrefs and
 * activates one of ten level objects. Start scales the GUI to the screen, sets targets, flights
 * and the optional timer per level, and shows a paused level-details panel. Update then polls
 * every frame for fail and complete conditions, handles pause, zoom, panel and upgrade taps, and
 * fires the current gun of the GunHandler on the Player. Most screens freeze the game through
 * Time.timeScale = 0 and hide the HUD with HideHud; showHud undoes both, so the two must stay
 * paired.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameManagerScript : MonoBehaviour
{
    private GameObject BGmusicObj;
    private GameObject playerObj;

    
    /// <summary>
    /// Start sets this to 0 and then only timer levels give it a value in seconds, so this default
    /// is never used as a level limit.
    /// </summary>
    public float time_to_complete = 90f;
    //Labels
    public GUIText levelcompletedText;
    public GUIText introText;
    //Textures
    public GUITexture ZoomScopeNew;
    public GUITexture healthBg;
    public GUITexture healthred;
    public GUITexture healthGreen;
    public GUITexture MagTexture;
    public GUITexture reloadTexture;
    public GUITexture introTextMask;
    /// <summary>
    /// Reference layout of 1280x800 that every GuiTextureSizer call treats as full screen.
    /// </summary>
    private float buildTexPageWidth = 1280;
    private float buildTexPageHeight = 800;
    /// <summary>
    /// One object per level slot; Awake activates entry (CurrentLevel - 1) % 10, so ten entries
    /// cover any level number.
    /// </summary>
    public GameObject[] levels;
    

    public GUITexture Shoot;

    //Pause Textures
    public GUITexture pauseBtn, pauseHome, pauseMoreBtn, pauseReset, pauseBg, PauseRetry;
    //Score Panel Textures
    public GUITexture BulletTexture, ScoreTexture, TargetTexture, TimerTexture;
    //Camera Gameobject for Referenec of pause page
    public GameObject camera;
    //PausePage Gameobject
    public GameObject pausePage;

    //Labels
    public GUIText CoinsText, ScoreText, BulletsText, targetText, timertext,MaggBulletsText;
    //Public Variable
    public int magBulletCount, Coins, NumofBullets;

    public GameObject bulletCam;
    public Gun[] Gun;

    public int IndexZoom;
    public int TargetCount;
    
    /// <summary>
    /// Compared with TargetCount in Update; reaching TargetCount on a non-bonus level schedules
    /// LevelComplete.
    /// </summary>
    public int FinishedTargets;
    private GunHandler GunHandle;
    public int CurrentLevel;
    /// <summary>
    /// Set once only one target remains and never cleared in this class.
    /// </summary>
    public bool  FinalTarget;

    public bool islevelFail;
    public bool islevelComplete;

    public bool isBonusLevel;

    /// <summary>
    /// Once true, LevelFail does nothing, so a completed level cannot also fail during the 5 second
    /// wait before LevelComplete.
    /// </summary>
    public bool LevelCompleted;

    /// <summary>
    /// Seconds left on timer levels, recomputed by displayTime as time_to_complete - MyTime; at 1
    /// or below the level ends.
    /// </summary>
    public float revtime;
    public float displaySeconds, displayMinutes;
    /// <summary>
    /// Seconds played, counted with scaled delta time, so it stops while timeScale is 0 and after
    /// islevelFail is set.
    /// </summary>
    public float MyTime;
    //LevelDetails
    public GameObject levelDatails;
    public GUITexture leveldetaisBG, crossBtn, okBtn;
    public GUIText levelDText, levelTextDetails, continueText;
    public GUIText LDTargetText1, LDTargetText2, LDTargetTime1, LDTargetTime2;
    public bool levelDShown;

    //Treasure Level
    bool isTreasure;
    //Test
    public bool Test;
    public int TestLevel;
    bool isTimerMode;
    
    
     
    /// <summary>
    /// Assigned in Start, not Awake, so other scripts reading it during their own Awake see the old
    /// value.
    /// </summary>
    public static GameManagerScript instance;
    private LevelManager LManager;

    public bool loopdone;
    public int FlightsReached;
    public int TotalFlights;
    /// <summary>
    /// Shown in place of the target counter on bonus levels.
    /// </summary>
    public int bonusCount;

    /// <summary>
    /// When set by another script, Update schedules LevelFail with reason PlayerDied.
    /// </summary>
    public bool isPlayerDie;

    bool PlaneHitting;

    /// <summary>
    /// Static so the value outlives the scene; true when the level is below the number unlocked in
    /// the current theme.
    /// </summary>
    public static bool levelAlreadyPlayed;
  
    //Upgrade UI
    public GameObject upgradeGunPage;
    public GUITexture upgradeGunBG, upgradeOKBtn, upgradeCloseBtn;
    
    public GUIText buyGunText, RiskText, upgradeTitle, upgradeGunText;

    void Awake() {

        // Level objects are all hidden first so only the chosen one stays active.
        onShoot = false;
        
        if(gameConfigs.mee)
        {
        gameConfigs.mee.runActions (gameConfigs.INGAME_page, 1);
        }
        HideLevels();

        CurrentLevel = PlayerPrefs.GetInt("Level");

        // The key joins "LevelsUnlocked" with the theme number, e.g. theme 2 reads
        // "LevelsUnlocked2".
        if (CurrentLevel < PlayerPrefs.GetInt("LevelsUnlocked" + PlayerPrefs.GetInt("CurrentTheme"))) {
            levelAlreadyPlayed = true;
        } else {
            levelAlreadyPlayed = false;
        }
       
        // The test override comes after levelAlreadyPlayed is worked out, so that flag still
        // reflects the saved level.
        if (Test) {
            CurrentLevel = TestLevel;

        }
        // A missing Level key reads as 0; it is turned into level 1 and saved so the modulo index
        // below is never -1.
        if (CurrentLevel == 0)
        {
            CurrentLevel = 1;
            PlayerPrefs.SetInt("Level", 1);
        }

        // Level 13 gives (13 - 1) % 10 = 2, the third entry.
        levels[(CurrentLevel - 1)  %  10 ].gameObject.SetActive(true);

    }
	// Use this for initialization
	void Start ()
    {
         dontDestroyMusic.instance.SceneChanged();
        
         
        LManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
       
        // Coins earned this run start at 0 and are written back only by LevelComplete.
        PlayerPrefs.SetInt("coins", 0);
        LevelCompleted = false;
        isBonusLevel = false;
        revtime = 0;
        time_to_complete = 0;
        Coins =0;
        NumofBullets = 3;
        islevelFail = false;
        islevelComplete = false;
        FinalTarget = false;
        instance = this;
        //Make Timescale = 1
        Time.timeScale = 1;

        // Each call maps a width and height in 1280x800 units onto the real screen; see
        // GuiTextureSizer.
        GuiTextureSizer(crossBtn, 236, 68);
        
        GuiTextureSizer(leveldetaisBG, 580, 372);

        GuiTextureSizer(BulletTexture, 156, 66);
        GuiTextureSizer(TargetTexture, 200, 68);
        GuiTextureSizer(ScoreTexture, 200, 68);
        GuiTextureSizer(TimerTexture, 200, 68);

        // The zoom and shoot buttons use the width ratio for both sides so they stay square.
        GuiTextureSizerNew(ZoomScopeNew, 116, 116);
        GuiTextureSizerNew(Shoot, 200, 200);

        GuiTextureSizer(pauseBtn, 40, 44);
        GuiTextureSizer(pauseHome, 240, 60);
        GuiTextureSizer(PauseRetry, 240, 60);
        GuiTextureSizer(pauseMoreBtn, 240, 60);
        GuiTextureSizer(pauseReset, 240, 60);
        GuiTextureSizer(pauseBg, 420, 512);
        GuiTextureSizer(okBtn, 121, 67);

        GuiTextureSizer(healthBg, 200, 40);
        GuiTextureSizer(healthGreen, 156, 40);
        GuiTextureSizer(healthred, 156, 40);
        GuiTextureSizer(MagTexture, 200, 68);
        GuiTextureSizer(reloadTexture, 168, 56);
        GuiTextureSizer(introTextMask, buildTexPageWidth, buildTexPageHeight);
        // Font sizes are fractions of screen width, e.g. width / 15 on a 1920 wide screen gives
        // 128.
        introText.fontSize = Screen.width / 15;
        
        GuiTextureSizer(upgradeGunBG, 580, 372);
        GuiTextureSizer(upgradeOKBtn, 236, 68);
        GuiTextureSizer(upgradeCloseBtn, 236, 68);

        levelcompletedText.fontSize = Screen.width / 20;
        CoinsText.fontSize = Screen.width / 35;
        BulletsText.fontSize = Screen.width / 30;
        MaggBulletsText.fontSize =Screen.width/30;
        targetText.fontSize = Screen.width / 35;
        timertext.fontSize = Screen.width / 30;

        
        levelDText.fontSize = Screen.width / 25;
        levelTextDetails.fontSize = Screen.width / 50;
        continueText.fontSize = Screen.width / 38;
        LDTargetText1.fontSize = Screen.width / 30;
        LDTargetTime1.fontSize = Screen.width / 30;
        LDTargetText2.fontSize = Screen.width / 30;
        LDTargetTime2.fontSize = Screen.width / 30;

        buyGunText.fontSize = Screen.width / 38;
        RiskText.fontSize = Screen.width / 38;
        upgradeTitle.fontSize = Screen.width / 25;
        upgradeGunText.fontSize = Screen.width / 38;

        // Per-level setup. Bonus levels 5, 10, 15 and 19 set no TargetCount, run on the timer and
        // finish when time runs out instead of failing. Level numbers with no case keep the field
        // values they already had.
        switch (CurrentLevel) {
            case 1:
               
                TargetCount = 2;
                

                TotalFlights = 3;
                break;

            case 2:

                TargetCount = 3;
                TotalFlights = 4;
                
                break;
            case 3:
                
                TargetCount = 3;
                isTimerMode = true;
                time_to_complete = 80;
                TotalFlights = 4;
                
                break;

            case 4:

                TargetCount = 4;
                TotalFlights = 6;
                
                break;
            case 5:
                
                isTimerMode = true;
                time_to_complete = 60;
                isBonusLevel = true;
                TotalFlights = 1000;

                break;
            case 6:
                
                TargetCount = 5;
                TotalFlights = 7;
                

                break;
            case 7:
                
                isTimerMode = true;
                time_to_complete = 100;
                TargetCount = 5;
                TotalFlights = 6;

                break;
            case 8:
                
                TargetCount = 7;
                TotalFlights = 8;

                break;
            case 9:

                isTimerMode = true;
                time_to_complete = 90;
                TargetCount = 8;
                TotalFlights = 9;
              
                break;
            case 10:
                
                
                isTimerMode = true;    
                time_to_complete = 60;
                // Only this bonus level raises the bullet count above the 3 set earlier.
                NumofBullets = 100;
                isBonusLevel = true;
                TotalFlights = 1000;

                break;
            case 11:
                
                TargetCount = 5;
                TotalFlights = 6;


                break;
            case 12:
                
                TargetCount = 5;
                TotalFlights = 6;
                isTimerMode = true;
                time_to_complete = 80;


                break;
            case 13:
                TargetCount = 6;
                TotalFlights = 7;
                

                break;
            case 14:
                TargetCount = 6;
                TotalFlights = 7;
                
                isTimerMode = true;
                time_to_complete = 95;


                break;
            case 15:
                
                isTimerMode = true;
               
                
                time_to_complete = 80;

                TotalFlights = 500;
                isBonusLevel = true;

                break;
            case 16:
                TargetCount = 6;
                isTimerMode = true;
                
                time_to_complete = 100;
                TotalFlights = 7;
                break;
            case 17:
                TargetCount = 8;
                TotalFlights = 10;
                
                break;
            case 18:

                isTimerMode = true;
                TargetCount = 7;
                time_to_complete = 120;
                TotalFlights = 9;
                isTreasure = true;


                break;
           
            case 20:
                TargetCount = 8;
                TotalFlights = 9;
               
                break;
            case 19:

                isTimerMode = true;
                time_to_complete = 80;
                

                TotalFlights = 500;
                isBonusLevel = true;
                break;

        }

        if (isTimerMode) {
            timertext.enabled = true;
            TimerTexture.enabled = true;
        } else {
            timertext.enabled = false;
            TimerTexture.enabled = false;
        }
        GunHandle = GameObject.Find("Player").GetComponent<GunHandler>();
        
        // After more than three recorded failures the level is eased: 10 extra seconds in timer
        // mode, otherwise one less target.
        if(PlayerPrefs.GetInt("levelfailcount") > 3){
            if (isTimerMode) {
                time_to_complete += 10;
            } else {
                TargetCount -= 1; 
            }

        }
        //show level Details screen if it is first time.
        if (!levelDShown ) {

            HideHud();
            Time.timeScale = 0.0f;
            levelDShown = true;
            levelDatails.SetActive(true);
            if (isTimerMode) {
                
                if (!isBonusLevel) {

                    LDTargetText2.text =":\t" + TargetCount;
                    // Shows minutes and seconds without padding, so 80 gives "1:20 s" and 60 gives
                    // "1:0 s".
                    LDTargetTime2.text = ":\t" + Mathf.RoundToInt(time_to_complete)/60 + ":" +  Mathf.RoundToInt(time_to_complete)%60 + " s";
                    // Range(0, 3) with ints returns 0, 1 or 2, choosing one of three texts.
                    int random = UnityEngine.Random.Range(0, 3);
                    if (random == 0) {
                        levelTextDetails.text = "YOU HAVE A LIMITED TIME TO DESTROY\nENEMIES PLOT. BLOW EM'UP IN TIME!";
                    } else if (random == 1) {
                        levelTextDetails.text = "SHOOT UP ALL THE ENEMIES IN TIME\n BEFORE THEY DO SO!";
                    } else {
                        levelTextDetails.text = "DESTROY ALL THE PLANES IN TIME\n BEFORE THEY ESCAPE!";
                    }

                } else {
				
				levelDText.text = string.Empty;
				// Bonus levels swap in a different panel background from Resources and show 0
				// targets.
				leveldetaisBG.texture = Resources.Load("BonusPopUP") as Texture;
                    LDTargetText2.text = ":\t" + 0;

                    LDTargetTime2.text = ":\t" + Mathf.RoundToInt(time_to_complete)/60 + ":" +  Mathf.RoundToInt(time_to_complete)%60 + " s";

                    // Range(0, 2) returns only 0 or 1, so two texts.
                    int random = UnityEngine.Random.Range(0, 2);
                    if (random == 0) {

                        levelTextDetails.text = "AIM & SHOOT AS MANY AS POSSIBLE AND \nEARN EXTRA MONEY!";
                    } else  {
                        levelTextDetails.text = "SHOOT TO EARN EXTRA MONEY AND\n HAVE FUN AT SAME TIME!";
                    }
                }
            } else {

                LDTargetText2.text = ":\t" + TargetCount;
                LDTargetTime2.text = ":\tN/A";

                int random = UnityEngine.Random.Range(0, 3);
                if (random == 0) {
                    levelTextDetails.text = "ATTACK AND SHOOT DOWN ALL ENEMIES\n BEFORE THEY ESCAPE.";
                } else if (random == 1) {
                    levelTextDetails.text = "TERRORIST PLANNING TO ESCAPE,\n SHOOT TO KILL ALL.";
                } else {
                    levelTextDetails.text = "ENEMIES ATTACKED THE CAMPUS,\n SHOOT DOWN ALL TO SAVE THE CAMPUS! ";
                }
            }
        }
        BGmusicObj = GameObject.Find("BGMusic");
        playerObj = GameObject.Find("MainPlayer");
        // Button sounds play at the BGMusic position, so moving it to the player makes them sound
        // at the player.
        BGmusicObj.transform.position = playerObj.transform.position;

	}



    // Update is called once per frame
    void Update ()
    {
        // Pressing A loads the level-complete scene directly, bypassing LevelComplete, so coins
        // and the fail count are not saved.
        if (Input.GetKeyDown(KeyCode.A))
        {
         Application.LoadLevel("LevelcompleteNew");
        }
       
        // When no object tagged Target is left on a normal level, the level fails after 0.3 s with
        // reason Escaped.
        if ((GameObject.FindGameObjectsWithTag("Target").Length == 0) && !isBonusLevel)
        {
            
            // These checks run every frame while true, so Invoke is queued again each frame until
            // the scene changes.
            Invoke("LevelFail", 0.3f);
            
            PlayerPrefs.SetString("LevelFailReason", "Escaped");

        }
        if (isPlayerDie)
        {
            Invoke("LevelFail", 0.3f);
            
            PlayerPrefs.SetString("LevelFailReason", "PlayerDied");
        }



        ////////Pause Game implimentation............
        
        if (Input.GetKeyDown(KeyCode.Escape) && !levelDatails.gameObject.activeInHierarchy ) {
            // Escape toggles pause unless the details panel is open; the HUD is hidden or shown
            // together with the freeze.
            if (!pausePage.gameObject.activeInHierarchy) {

                pausePage.gameObject.SetActive(true);
                Time.timeScale = 0;
                HideHud();
            } else {

                
                Time.timeScale = 1;
                showHud();
                
                pausePage.gameObject.SetActive(false);
            }
        }
       
        
        if (!islevelFail)
        {
            MyTime += Time.deltaTime;
        }
        
        // With 5 targets and 4 destroyed, 5 - 4 = 1 marks the final target.
        if ((TargetCount - FinishedTargets) == 1)
        {
            FinalTarget = true;
        }
        
        CoinsText.text = Coins.ToString();
        BulletsText.text = NumofBullets.ToString();
        
        // Shows rounds in the magazine against the current gun's gunBulletCount, e.g. "7/10".
        MaggBulletsText.text = magBulletCount.ToString() + "/" + GunHandle.Gun[GunHandle.CurrentGun].gunBulletCount;
        if (isBonusLevel)
        {
            targetText.text =":" + bonusCount;
            targetText.fontSize = Screen.width / 30;
        }
        else
        {
            targetText.text = FinishedTargets.ToString() + "/" +TargetCount;
        }
        
        BulletsText.text = NumofBullets.ToString();

        if (isTimerMode)
        {
            displayTime();

        }

        // All taps below are ignored while the level-details panel is open, except the cross
        // button handled further down.
        if (Input.GetMouseButtonDown(0))
        {
            if (!levelDatails.activeInHierarchy)
            {
                if (ZoomScopeNew.GetScreenRect().Contains(Input.mousePosition))
                {
                    if (!mute.mute1)
                    { 
                    
                        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                
                    }
                

                    // isinZoom alternates, so taps go up one zoom index then back down, staying
                    // between two values.
                    if (!isinZoom)
                    {
                        GunHandle.Gun[GunHandle.CurrentGun].IndexZoom =  GunHandle.Gun[GunHandle.CurrentGun].IndexZoom + 1; //Index zoom out
                        isinZoom = true;
                    }
                    else
                    {
                        GunHandle.Gun[GunHandle.CurrentGun].IndexZoom  = GunHandle.Gun[GunHandle.CurrentGun].IndexZoom - 1;// Index zoom In
                        isinZoom = false;
                    }

                }
                // The timeScale check stops the pause button from reopening the pause page while
                // the game is already frozen.
                if (pauseBtn.GetScreenRect().Contains(Input.mousePosition) && Time.timeScale != 0)
                {
                    if (!mute.mute1)
                    {

                        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                    }

                    pausePage.gameObject.SetActive(true);
                    HideHud();                    
                    Time.timeScale = 0;
                }

                if (pausePage.activeInHierarchy)
                {
                    // Leaving for the menu must undo what HideHud muted, or the menu starts
                    // silent.
                    if (pauseHome.GetScreenRect().Contains(Input.mousePosition))
                    {
                        Time.timeScale = 1;
                        if (!mute.mute1) {

                            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                        }

                        // The music source and the listener volume that HideHud zeroed are
                        // restored before the menu loads.
                        GameObject.Find("BGMusic").GetComponent<AudioSource>().enabled = true;
                        AudioListener.volume = 1;
                        Application.LoadLevel("MenuNew");

                    }
                    if (pauseMoreBtn.GetScreenRect().Contains(Input.mousePosition))
                    {

                        Application.OpenURL("market://search?q=pub:Northwind Studio");
                        if (!mute.mute1)
                        {

                            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                        } }
                    // This button resumes play: time runs again, the pause page closes and the HUD
                    // returns.
                    if (pauseReset.GetScreenRect().Contains(Input.mousePosition))
                    {
                        Time.timeScale = 1;
                        if (!mute.mute1)
                        {

                            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                        }
                        
                        pausePage.gameObject.SetActive(false);
                        showHud();


                    }
                    if (PauseRetry.GetScreenRect().Contains(Input.mousePosition))
                    {
                        Time.timeScale = 1;
                        if (!mute.mute1)
                        {

                            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                        }

                        // Retry reloads the level's scene, kept in LoadingCode.LevelToGo.
                        Application.LoadLevel(LoadingCode.LevelToGo);

                    }
                }
            }
        if(levelDatails.activeInHierarchy){
                // Only a tap inside the cross button closes the panel.
                if (crossBtn.GetScreenRect().Contains(Input.mousePosition))
                {
                    if (!mute.mute1)
                    {

                        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                    }
                   
                     // If a gun upgrade is possible on a normal level, the upgrade page replaces
                     // the panel and time stays frozen; otherwise time resumes and the panel
                     // slides up.
                     if (LevelselectionNew.canUpgradeGun &&  !isBonusLevel) {
                         upgradeGunPage.SetActive(true);
                         levelDatails.SetActive(false);
                    } else {
                        Time.timeScale = 1;
                        iTween.MoveTo(levelDatails.gameObject, iTween.Hash("y", 1, "time", 1.0f, "easeType", iTween.EaseType.linear));
                 }
                    // The first ever play runs the intro walkthrough. Invoke and WaitForSeconds
                    // run on scaled time, so while the upgrade page keeps timeScale at 0 they wait
                    // until its close button resumes time.
                    if (PlayerPrefs.GetInt("firstTime") == 0) {

                        PlayerPrefs.SetInt("firstTime", 1);
                        StartCoroutine(ShowIntroObjects());
                    } else {
                        Invoke("hideLevelDetails", 1f);
                    }
                           
                }
        }
            if (upgradeGunPage.activeInHierarchy ){
                // Going to gun selection restores the listener volume that HideHud set to 0.
                if (upgradeOKBtn.GetScreenRect().Contains(Input.mousePosition))
                {
                    if (!mute.mute1)
                    {

                        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                    }
                
                        AudioListener.volume = 1;
                        Application.LoadLevel("GunselectionNew");
                    
                }
                
                if (upgradeCloseBtn.GetScreenRect().Contains(Input.mousePosition))
                {
                    if (!mute.mute1)
                    {

                        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("BUTTON"), GameObject.Find("BGMusic").transform.position);
                    }

                    Time.timeScale = 1;
                    // Closing resumes time and slides the upgrade page off with iTween.
                    iTween.MoveTo(upgradeGunPage.gameObject, iTween.Hash("y", 1, "time", 1.0f, "easeType", iTween.EaseType.linear));
                    
                }
            }
        }
        // Holding Left Control fires continuously while the current gun is neither reloading nor
        // isreloading; releasing it stops the gun.
        if (Input.GetKey(KeyCode.LeftControl) && !GunHandle.Gun[GunHandle.CurrentGun].reloading && !GunHandle.Gun[GunHandle.CurrentGun].isreloading  )
        {
            GunHandle.Gun[GunHandle.CurrentGun].Shoot();
        }
        
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            GunHandle.Gun[GunHandle.CurrentGun].StopShooting();
        }

        //Button Shoot
        if(isShooting 
        && !GunHandle.Gun[GunHandle.CurrentGun].reloading 
        && !GunHandle.Gun[GunHandle.CurrentGun].isreloading 
        && !introTextMask.gameObject.activeInHierarchy)
{
             GunHandle.Gun[GunHandle.CurrentGun].Shoot();

        }
        
        
        
        if (LevelCompleted)
        {
            LevelCompleted = true;
            Invoke("LevelComplete", 5f);
                       
        }

        // Completion is delayed 5 s, and LevelCompleted is set now so LevelFail cannot run in
        // between.
        if (FinishedTargets >= TargetCount && !isBonusLevel)
        {
            LevelCompleted = true;
            Invoke("LevelComplete", 5f);
           
        }

        // Running out of the 3 starting bullets, or 100 on level 10, fails the level without a
        // reason being stored.
        if ( NumofBullets == 0)
        {
            Invoke("LevelFail", 0.3f);
        }

        if (isTimerMode)
        {
            // Ending uses revtime <= 1, so the level ends when the display shows about 00:01, not
            // 00:00.
            if (revtime <= 1)
            {
                if (!isBonusLevel)
                {
                    Invoke("LevelFail", 0.1f);
                    PlayerPrefs.SetString("LevelFailReason", "TimeUp");
                }
                else
                {
                    Invoke("LevelComplete", 0.1f);
                }
            }
            if (revtime <= 10)
            {
                timertext.color = Color.red;
            }
        }

    }
    
    /// <summary>
    /// Called from outside this class; it only sets isShooting, and Update does the firing each
    /// frame.
    /// </summary>
    public void ShootAction()
    {
        Debug.Log("Shooting");
            isShooting = true;

        }
    
    /// <summary>
    /// Clears the flag and stops the current gun at once, without waiting for the next Update.
    /// </summary>
    public void StopShoot()
    {
            isShooting = false;
        GunHandle.Gun[GunHandle.CurrentGun].StopShooting();
        }
    /// <summary>
    /// Deactivates every level object so Awake can activate exactly one.
    /// </summary>
    void HideLevels() {
        for (int i = 0; i < levels.Length; i++) {
            levels[i].gameObject.SetActive(false);


        }



    }

    /// <summary>
    /// Saves coins and clears the fail count, so easing from earlier failures stops after a win.
    /// </summary>
    void LevelComplete()
    {
        PlayerPrefs.SetInt("coins", Coins);
        PlayerPrefs.SetInt("levelfailcount", 0);
        LevelCompleted = true;
        Application.LoadLevel("LevelcompleteNew");
    }

    /// <summary>
    /// Fail is ignored once the level is marked complete. The fail count only rises on the highest
    /// unlocked level, so failing replays does not ease the newest level.
    /// </summary>
    void LevelFail()
    {           
        if (!LevelCompleted)
        {
          
            islevelFail = true;
            Application.LoadLevel("LevelFailNew");
            Time.timeScale = 0;
            if (CurrentLevel == PlayerPrefs.GetInt("LevelsUnlocked" + PlayerPrefs.GetInt("CurrentTheme")))
            {
                PlayerPrefs.SetInt("levelfailcount", PlayerPrefs.GetInt("levelfailcount") + 1);
            }


        }
    }

    /// <summary>
    /// Example: 80 - 15.4 gives 64.6, rounded to 65, shown as "01:05". Math.Abs keeps the digits
    /// positive if time runs past zero.
    /// </summary>
    void displayTime()
    {
        timertext.enabled = true;
        revtime = (time_to_complete - MyTime);
        displaySeconds = Math.Abs(Mathf.RoundToInt(revtime) % 60);
        displayMinutes = Math.Abs(Mathf.RoundToInt(revtime) / 60);
        timertext.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);


    }

    /// <summary>
    /// If fewer bullets are left than targets, the details panel becomes an upgrade message with
    /// the OK button and the game freezes.
    /// </summary>
    void CheckBullets()
    {
        if(NumofBullets < TargetCount)
        {
            okBtn.gameObject.SetActive(true);
            levelDatails.SetActive(true);
            levelDText.fontSize = Screen.width / 40;
            levelDText.text = "\t UPGRADE GUN \nYou Dont Have Enough \nBullets to Shoot Targets.";
            Time.timeScale = 0; 
            GunHandle.Gun[GunHandle.CurrentGun].HideGun(true);  
        }
    }
    /// <summary>
    /// Hides the HUD, the current gun and the radar camera and mutes all audio through
    /// AudioListener.volume; showHud reverses exactly these steps.
    /// </summary>
    void HideHud() {
        HUDCanvas.SetActive(false);
       
        AudioListener.volume = 0;
        GunHandle.Gun[GunHandle.CurrentGun].HideGun(true);
        TargetTexture.gameObject.SetActive(false);
        targetText.gameObject.SetActive(false);
        TimerTexture.gameObject.SetActive(false);
        timertext.gameObject.SetActive(false);
        ScoreTexture.gameObject.SetActive(false);
        CoinsText.gameObject.SetActive(false);       
        pauseBtn.gameObject.SetActive(false);
        MagTexture.gameObject.SetActive(false);
        MaggBulletsText.gameObject.SetActive(false);
        ZoomScopeNew.gameObject.SetActive(false);
        healthBg.gameObject.SetActive(false);
        healthGreen.gameObject.SetActive(false);
        healthred.gameObject.SetActive(false);
        //radar Camera disabled on Hide HUD
        GameObject.Find("RadarCamera").GetComponent<Camera>().enabled = false;
    }
    void showHud()
    {
        
        HUDCanvas.SetActive(true);
        AudioListener.volume = 1;
        GunHandle.Gun[GunHandle.CurrentGun].HideGun(false);
        TargetTexture.gameObject.SetActive(true);
        targetText.gameObject.SetActive(true);
        TimerTexture.gameObject.SetActive(true);
        timertext.gameObject.SetActive(true);
        ScoreTexture.gameObject.SetActive(true);
        CoinsText.gameObject.SetActive(true);
        pauseBtn.gameObject.SetActive(true);
        MagTexture.gameObject.SetActive(true);
        MaggBulletsText.gameObject.SetActive(true);
        ZoomScopeNew.gameObject.SetActive(true);
        healthBg.gameObject.SetActive(true);
        healthGreen.gameObject.SetActive(true);
        healthred.gameObject.SetActive(true);
        //Enabled radar camera when HUD shows.
       GameObject.Find("RadarCamera").GetComponent<Camera>().enabled = true;
    }
    /// <summary>
    /// Closes the details panel and brings back the HUD and sound after the cross button.
    /// </summary>
    void hideLevelDetails()
    {
        levelDatails.SetActive(false);
        showHud();
    }
    /// <summary>
    /// Scales a size given in 1280x800 units to the screen: 200x68 on 1920x1080 becomes 300 by 91.8
    /// pixels.
    /// </summary>
    void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
        
    }
    /// <summary>
    /// Only the width ratio is used, so 116 on a 1920 wide screen gives a 174 by 174 square.
    /// </summary>
    void GuiTextureSizerNew(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.width * (textureWidth / buildTexPageWidth));

    }

    //New help Screen implementation
    IEnumerator ShowIntroObjects() {
        // The walkthrough hides the HUD, then shows one element every 2 s with a label placed in
        // viewport coordinates next to it.
        HideHud();
        yield return new WaitForSeconds(1f);
        introTextMask.gameObject.SetActive(true);
        introText.gameObject.SetActive(true);
        HUDCanvas.SetActive(true);

        introText.text = "SHOOT";
        introText.transform.position = (new Vector3(0.5f, 0.25f, 1f));
        yield return new WaitForSeconds(2f);

        ZoomScopeNew.gameObject.SetActive(true);
        introText.text = "ZOOM";
        introText.transform.position = (new Vector3(0.65f, 0.55f, 1f));
        yield return new WaitForSeconds(2f);

        GameObject.Find("RadarCamera").GetComponent<Camera>().enabled = true;
        introText.text = "RADAR";
        introText.transform.position = (new Vector3(0.2f, 0.68f, 1f));
        yield return new WaitForSeconds(2f);

        TargetTexture.gameObject.SetActive(true);
        introText.text = "TARGET";
        introText.transform.position = (new Vector3(0.2f, 0.98f, 1f));
        yield return new WaitForSeconds(2f);

        healthBg.gameObject.SetActive(true);
        healthGreen.gameObject.SetActive(true);
        introText.text = "HEALTH";
        introText.transform.position = (new Vector3(0.2f, 0.898f, 1f));
        yield return new WaitForSeconds(2f);

        MagTexture.gameObject.SetActive(true);
        introText.text = "MAGAZINE";
        introText.transform.position = (new Vector3(0.4f, 0.3f, 1f));
        yield return new WaitForSeconds(2f);

        ScoreTexture.gameObject.SetActive(true);
        introText.text = "COINS";
        introText.fontSize = Screen.width / 20;
        introText.transform.position = (new Vector3(0.67f, 0.98f, 1f));
        yield return new WaitForSeconds(2f);

        // Removing the mask lets the on-screen shoot button fire again; the panel closes one
        // second later.
        introTextMask.gameObject.SetActive(false);
        introText.gameObject.SetActive(false);
        Invoke("hideLevelDetails", 1f);
        
    }


    /// <summary>
    /// Set by ShootAction and cleared by StopShoot; read every Update to fire the gun.
    /// </summary>
    bool isShooting;
    bool onShoot;    
    public GameObject  HUDCanvas;
	/// <summary>
	/// Which of the two zoom indices is active; flipped on each tap of the zoom button.
	/// </summary>
	bool isinZoom;

}
