/*
 * Runs a spiral-descent tap game: a container holding the ball circles a central column every
 * frame and sinks two units per turn, while slides stacked two units apart carry debris, score
 * triggers and gems. Taps start a run, make the ball jump, or act on tagged UI buttons.
 * BallTrigger and BallCollision receive the ball's hits to score, collect gems, advance the active
 * slide or end the run. Scores, gems, the chosen ball and texture, unlocks and gift points are
 * stored in PlayerPrefs, and Reload writes them all before reloading the scene, which is how a
 * selection or unlock takes effect. Static counters outlive those reloads and pace the video-ad
 * button, interstitials and gifts, while Heyzap serves ads and Google Play Games handles the
 * leaderboard.
 */
using UnityEngine;
using System;
using System.Collections;
using SmartLocalization;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using PrideVex;

public class Container : MonoBehaviour {

    /// <summary>
    /// Live slides, oldest first. CreateSlide appends to the end and drops the front entry once six
    /// exist, so at most six slides are alive at once.
    /// </summary>
    private ArrayList slides = new ArrayList();
    /// <summary>
    /// The slide the ball currently counts as standing on. The first slide ever created becomes it,
    /// and SlideChange and BallCollision move it forward.
    /// </summary>
    private GameObject activeSlide;
    /// <summary>
    /// Start first points this at the chosen ball's body, then replaces it with the fake ball's.
    /// Jump impulses and the debris-hit Destroy therefore act on the fake ball.
    /// </summary>
    private Rigidbody ballRb;
    public GameObject ball;
    public GameObject[] balls;
    public GameObject BallContainer;
    public GameObject fakeball;
    public GameObject boom;
    public GameObject slide;
    public GameObject middle;
    public GameObject outCollider;
    public GameObject particles;
    public GameObject TRIGGER;
    private ParticleEmitter stars;
    public GameObject PLAYICON, PLAYICON2;
    public GameObject REWARDICON1, REWARDICON2;
    public bool reward1, reward2;
    /// <summary>
    /// Derived every frame from the container's height in Update. SlideChange runs when it rises.
    /// </summary>
    public int slideIndex = 0;
    /// <summary>
    /// Count of slides ever created, not of live ones. It sets a new slide's height (-2 per slide)
    /// and its block of eight debris slots.
    /// </summary>
    public int totalSlides = 0;
    public int preIndex = 0;
    public int firsthighscore = 0;
    public int howtoplayover = 0;
    /// <summary>
    /// Ball unlock flags, where 1 means unlocked. check_locks loads entries 1 to 15 from
    /// PlayerPrefs, and entry 0 keeps whatever the scene assigns.
    /// </summary>
    public int[] is_unlocked;
    /// <summary>
    /// Texture unlock flags, where 1 means unlocked. check_locks loads entries 1 to 7.
    /// </summary>
    public int[] is_unlocked_texture;
    public GameObject[] lockers;
    public GameObject[] texturelockers;
    public GameObject[] checklockers;
    public GameObject[] texturechecklockers;

    private float middle_turner;
    private float difficulty;
    private bool isJumping = false;
    /// <summary>
    /// Divisor for the per-frame turn angle. It starts at 95 and decays toward 85 while a run is
    /// going.
    /// </summary>
    private float rotationSpeed;
    private float ballrotationspeed;

    private Animator myanimatorBG;
    private Animator myanimatorLOGO;
    private Animator myanimatorBALL;
    private Animator myanimatorSTARTER;
    private Animator myanimatorHIGHSCORE;

    public Text highscoreText;
    public Text endscoreText;
    public Text scoreText;
    public Text timeText;
    public Text gemscoreText;
    public Text giftText;
    public Text tapToPlay;

    /// <summary>
    /// Triggers passed in the current run. It starts at 0 on every scene load.
    /// </summary>
    private int score = 0;
    private int musicscore = 0;
    public int highscore = 0;
    public int gemscore = 0;

    public AudioSource[] successsounds7;
    public bool is_gameover = false;
    public bool is_rotating = false;
    public int dif_bottom_value = 0;

    public AudioSource opening;
    public AudioSource start;
    public AudioSource over;
    public AudioSource over2;
    public AudioSource errorsound;
    public AudioSource gemsound;
    public AudioSource gemcollect;
    public AudioSource giftopen;
    public AudioSource cheers;
    public GameObject debris;
    public GameObject gem;

    public GameObject[] gemset;

    public bool is_game_start = false;
    public GameObject playButton;
    public GameObject scoreTxt;
    public GameObject gemscoreTxt;

    public GameObject GAMEOVERBG;
    public GameObject GAMEOVERBG_OVERLAYS;
    public GameObject GAMESTART_OVERLAYS;
    public GameObject GAMEOVERBG_BALLS;
    public GameObject GAMEOVERBG_TEXTURES;
    public GameObject LOGO;
    public GameObject VIDEOAD;
    public GameObject GIFT;
    public GameObject GIFT_SPARK;
    public GameObject GIFT_SPARK2;
    public GameObject FINGER;
    public GameObject TAPTOPLAY;
    public GameObject SOUNDON;
    public GameObject SOUNDOFF;

    public bool is_start_back = false;
    public bool is_starter_active = false;
    public bool active_banner_ad = false;

    public GameObject GIFTBOX;
    public GameObject GIFTBOX2;
    public GameObject GIFTBOX3;
    public GameObject VIDEOADREWARD;

    private Animator myanimatorGIFTBOX;
    private Animator myanimatorVIDEOADREWARD;
    private float lasttime;
    public int giftpoint;

    /// <summary>
    /// 1 mutes every sound this class plays, and any other value lets them play. It is persisted
    /// under its own PlayerPrefs key.
    /// </summary>
    public int is_sound_off;
    public NativeShare myshare;

    public bool is_something_unlocked = false;

    public bool in_video_ad = false;
    public bool in_video_ad2 = false;

    public Purchaser mypurchaser;
    public Material[] materials;

    public bool is_video_ad_click = false;
    public bool in_menu = false;

    private int characterid;
    public int textureid;

    private bool isAuthenticatedToGameCenter = false;

    private Hashtable ht;

    public static string kFBAppLink = "fb://page/PAGE_ID";
    public static string kFBIOSAppLink = "fb://profile/PAGE_ID";
    public static string kFBPageLink = "http://www.facebook.com/telbetorgames";
    public static string kTWPageLink = "http://www.twitter.com/telbetorgames";
    public static string kTWAppLink = "twitter://user?screen_name=telbetorgames";

    public int is_howtoplay = 0;
    /// <summary>
    /// False until the first Reload in this process. Because it is static it survives scene loads:
    /// while false, Start adds a two-second tap delay, and once true, Start shows the banner.
    /// </summary>
    public static bool is_launch = false;
    public static bool is_watched = false;
    /// <summary>
    /// Incremented on every Start. It is compared with ad_frecuency to decide when the video-ad
    /// button appears and when a game over shows an interstitial.
    /// </summary>
    public static int video_ad_controller = 0;
    public static int int_ad_controller = 0;
    /// <summary>
    /// Scene loads in this process. Together with the persisted gift_controller_fifth it decides
    /// when the gift button appears.
    /// </summary>
    public static int gift_controller = 0;
    public int gift_controller_fifth = 0;
    public bool launch_delay = false;

    public bool scale_highscore = false;
    /// <summary>
    /// Remaining obstacle gaps forced to the minimum width. A negative value means no boost is
    /// active.
    /// </summary>
    public int boost = 0;
    /// <summary>
    /// Upper bound of the random roll in SlideChange and BallCollision. A roll of 0 starts a boost,
    /// a chance of one in sixteen at the value set in Start.
    /// </summary>
    public int boost_frecuency = 0;
    public int is_cheers = 0;
    public int ex_highscore = 0;
    public int ad_frecuency = 0;
    public float t = 0.0f;
    public static bool isGooglePlayCalled = false;

    public Boolean colortemp = true;
    /// <summary>
    /// Gem price of one ball or texture unlock. GameOver also compares gems with it to decide
    /// whether to show the reward icons.
    /// </summary>
    public int gemunlockamount = 200;
    /// <summary>
    /// Global slot number of the last debris placed. Every slide owns eight consecutive slots, so
    /// the slot for a slide n is n*8 + local slot.
    /// </summary>
    public int debrisIndex = 7;
    public int howtoplayscore = 1;
    public GameCamera gameCamera;
    public LanguageManager myLanguageManager;


    //Awake
    void Awake ()
    {
        // vSync is switched off so that the target frame rate below takes effect. The turn per
        // frame in Update is fixed, so the game's speed follows the frame rate.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        
        // A static guard. Scene reloads run Awake again, but Play Games is configured, activated
        // and signed in only once per process.
        if (!isGooglePlayCalled) {
            isGooglePlayCalled = true;
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) => {
              if (success) {
            Debug.Log("You've successfully logged in");
              } else {
            Debug.Log("Login failed for some reason");
              }
            });
        }
    }
    //#### START ############################################### START ##################################
    void Start()
    {
        // Per-run values. boost starts at -1, which means no boost is active.
        is_cheers = 0;
        boost = -1;
        boost_frecuency = 16;
        
        Utilities.Check();

        // On screens wider than 0.7 (for example 3:4 is 0.75), the score and gem labels are moved
        // to new x positions.
        float aspect = (float)Screen.width / Screen.height;
        if (aspect > 0.7f) {
            scoreTxt.transform.localPosition = new Vector3(180.0f,scoreTxt.transform.localPosition.y, scoreTxt.transform.localPosition.z);
            gemscoreTxt.transform.localPosition = new Vector3(-270.0f,gemscoreTxt.transform.localPosition.y, gemscoreTxt.transform.localPosition.z);
        }
        myLanguageManager = LanguageManager.Instance;
        ad_frecuency = 6;
        string deviceLanguage = myLanguageManager.GetSupportedSystemLanguageCode();
        Debug.Log("System Language!!!!!!!!!!: " + deviceLanguage);

        // Switches to the device language if the localization supports it, and otherwise uses
        // English. Every language other than English, Turkish and Simplified Chinese also turns on
        // the best-score font scaling below.
        if (myLanguageManager.IsCultureSupported(deviceLanguage) && deviceLanguage != "en")
        {
            myLanguageManager.ChangeLanguage(deviceLanguage);
            if (deviceLanguage != "tr" && deviceLanguage != "zh-CN")
			{
				scale_highscore = true;
			}
            // Simplified Chinese switches both labels to the built-in Arial font at larger sizes.
            if (deviceLanguage == "zh-CN")
            {
                tapToPlay.fontSize = 120;
                highscoreText.fontSize = 140;
                tapToPlay.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
                highscoreText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            }
        }
        else
        {
            myLanguageManager.ChangeLanguage("en");
        }

        Debug.Log(LanguageManager.Instance.GetTextValue("SmartLocalization.Share1"));

        is_starter_active = true;
        // The rewarded ad is fetched here so that it can already be available when the VIDEOAD
        // button or the game-over reward is tapped.
        Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZIncentivizedAd.Fetch();
        if (!Utilities.bannerRemoved) {
            TelbetorPromo.RequestTelbetorPromo();
        }
        
		AuthenticateToGameCenter();
        is_something_unlocked = false;
        // Loads the unlock flags and hides the lock overlays before the selection ticks below are
        // set.
        check_locks();

        is_sound_off = PlayerPrefs.GetInt("is_sound_off");
        if (is_sound_off != 1) {
            opening.Play();
        }

        // A missing key reads as 0, the first ball and texture. The stored ids index checklockers,
        // texturechecklockers and balls directly, so they must lie within those arrays.
        characterid = PlayerPrefs.GetInt("characterid");
        textureid = PlayerPrefs.GetInt("textureid");

        checklockers[characterid].SetActive(true);
        texturechecklockers[textureid].SetActive(true);

        is_howtoplay = PlayerPrefs.GetInt("is_howtoplay");

        if (is_sound_off == 1) {
            SOUNDON.SetActive(false);
            SOUNDOFF.SetActive(true);
        } else {
            SOUNDON.SetActive(true);
            SOUNDOFF.SetActive(false);
        }

        // Only the selected ball model is shown and moved, and the other entries of balls stay as
        // the scene has them.
        ball = balls[characterid];
        ball.SetActive(true);
        ballRb = ball.GetComponent<Rigidbody>();

        endscoreText.text = "0";

        myanimatorHIGHSCORE = highscoreText.GetComponent<Animator>();
        myanimatorBG = GAMEOVERBG.GetComponent<Animator>();
        myanimatorLOGO = LOGO.GetComponent<Animator>();
        myanimatorBALL = BallContainer.GetComponent<Animator>();
        myanimatorSTARTER = GAMESTART_OVERLAYS.GetComponent<Animator>();

        highscore = PlayerPrefs.GetInt("highscore");
        gemscore = PlayerPrefs.GetInt("gemscore");
        // The best score at load time. GameOver plays the new-best animation only if this was
        // above 0.
        ex_highscore = highscore;

        tapToPlay.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Howto");
        highscoreText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Best") + highscore.ToString();
		// Best scores of three or more digits get a smaller font, so that the longer localized
		// label fits.
		if (scale_highscore) {
			if (highscore > 99) {
				highscoreText.fontSize = 90;
			} else {
				highscoreText.fontSize = 100;
			}
		}

        gemscoreText.text = gemscore.ToString();

        ColorManager.Instance.prebgcolor = PlayerPrefs.GetInt("prebgcolor");
        ColorManager.Instance.preprebgcolor = PlayerPrefs.GetInt("preprebgcolor");
        ColorManager.Instance.lastcolor = PlayerPrefs.GetInt("lastcolor");
        scoreText.text = score.ToString();
        endscoreText.text = score.ToString();

        // The star particle emitter. Its world velocity gives the starfield its motion: 10 during
        // a run, 0 after a crash.
        stars = particles.GetComponent<ParticleEmitter>();

        // Saves the rotation's y component when the scene starts.
        middle_turner = middle.transform.rotation.y;
        ColorManager.Instance.TextureInitialize(textureid);
        ColorManager.Instance.ColorInitialize();


        // With ad_frecuency 6, the video-ad button appears on the 5th, 11th, 17th… Start in a
        // process, one load before GameOver's interstitial turn, when the count is a multiple of
        // 6.
        video_ad_controller++;
        if ( (video_ad_controller % ad_frecuency) == (ad_frecuency-1) ){
            VIDEOAD.SetActive(true);
        }

        // Stored gift points below 10, including a missing key read as 0, are reset to 60. In that
        // case only, the label is set here, and otherwise giftpointcalc sets it when a gift is
        // shown.
        giftpoint = PlayerPrefs.GetInt("giftpoint");
        gift_controller_fifth = PlayerPrefs.GetInt("gift_controller_fifth");
        if (giftpoint < 10) {
            giftpoint = 60;
            giftText.text = giftpoint.ToString();
        }
        // Gift pacing: in a session where the persisted stage is below 6, the gift shows on the
        // 2nd load and the stage becomes 6. In a later session it shows on the 6th load and the
        // stage becomes 18. After that it shows on every 18th load.
        gift_controller++;

        if (gift_controller == 2 && gift_controller_fifth < ad_frecuency) {
            giftpointcalc();
            GIFT.SetActive(true);
            PlayerPrefs.SetInt("gift_controller_fifth", ad_frecuency);
        } else if (gift_controller == ad_frecuency && gift_controller_fifth == ad_frecuency) {
            giftpointcalc();
            GIFT.SetActive(true);
            PlayerPrefs.SetInt("gift_controller_fifth", 18);
        } else if (gift_controller % 18 == 0) {
            giftpointcalc();
            GIFT.SetActive(true);
        }

        // The banner appears only after a Reload in this process, so the first screen after launch
        // has none.
        if (!Utilities.bannerRemoved && is_launch) {
            Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();
            showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;
            Heyzap.HZBannerAd.ShowWithOptions(showOptions);
        }

        // Three starting slides at heights 0, -2 and -4. The first one gets no debris.
        for (int i = 0; i < 3; i++) {
            CreateSlide();
        }

        // From here on, physics and jumps act on the fake ball, whose height Update copies to the
        // visible ball.
        ballRb = fakeball.GetComponent<Rigidbody>();

        rotationSpeed = 95f;
        ballrotationspeed = 1000f;

        // Any stored value other than 3 shows the tap-to-play hint. The 3 set here is persisted
        // only when Reload runs.
        if (is_howtoplay != 3) {
            is_howtoplay = 3;
            TAPTOPLAY.SetActive(true);
        }

        // On the first load after launch, taps are ignored for two seconds until
        // remove_launch_delay runs.
        if (!is_launch) {
            launch_delay = true;
            Invoke("remove_launch_delay", 2.0f);
        }
    }
    //#### END ############################################### END ##################################
    public void remove_launch_delay() {
        launch_delay = false;
    }

    /// <summary>
    /// Lowers the gift reward by 10 each time a gift is offered and saves it. Traced from 60, it
    /// goes 50, 40, 30, 20, 10, and then stays at 10, because 10 is not above 10.
    /// </summary>
    public void giftpointcalc() {
        if (giftpoint > 10) {
            giftpoint = giftpoint - 10;
            if (giftpoint == 100) {
                giftText.fontSize = 75;
            }
            giftText.text = giftpoint.ToString();
            PlayerPrefs.SetInt("giftpoint", giftpoint);
            PlayerPrefs.Save();
        } else {
            giftText.text = giftpoint.ToString();
            PlayerPrefs.SetInt("giftpoint", giftpoint);
            PlayerPrefs.Save();
        }
    }

    public void load_video_ad() {
    }

    /// <summary>
    /// Loads the unlock flags and hides the lock overlay of each unlocked entry. reward1 or reward2
    /// becomes true if any ball or texture is still locked, and GameOver uses them to offer a
    /// gem-priced unlock. Nothing here sets them back to false.
    /// </summary>
    public void check_locks() {
        is_unlocked_texture[1] = PlayerPrefs.GetInt("is_unlocked_texture1");
        is_unlocked_texture[2] = PlayerPrefs.GetInt("is_unlocked_texture2");
        is_unlocked_texture[3] = PlayerPrefs.GetInt("is_unlocked_texture3");
        is_unlocked_texture[4] = PlayerPrefs.GetInt("is_unlocked_texture4");
        is_unlocked_texture[5] = PlayerPrefs.GetInt("is_unlocked_texture5");
        is_unlocked_texture[6] = PlayerPrefs.GetInt("is_unlocked_texture6");
        is_unlocked_texture[7] = PlayerPrefs.GetInt("is_unlocked_texture7");

        is_unlocked[1] = PlayerPrefs.GetInt("is_unlocked1");
        is_unlocked[2] = PlayerPrefs.GetInt("is_unlocked2");
        is_unlocked[3] = PlayerPrefs.GetInt("is_unlocked3");
        is_unlocked[4] = PlayerPrefs.GetInt("is_unlocked4");
        is_unlocked[5] = PlayerPrefs.GetInt("is_unlocked5");
        is_unlocked[6] = PlayerPrefs.GetInt("is_unlocked6");
        is_unlocked[7] = PlayerPrefs.GetInt("is_unlocked7");
        is_unlocked[8] = PlayerPrefs.GetInt("is_unlocked8");
        is_unlocked[9] = PlayerPrefs.GetInt("is_unlocked9");
        is_unlocked[10] = PlayerPrefs.GetInt("is_unlocked10");
        is_unlocked[11] = PlayerPrefs.GetInt("is_unlocked11");
        is_unlocked[12] = PlayerPrefs.GetInt("is_unlocked12");
        is_unlocked[13] = PlayerPrefs.GetInt("is_unlocked13");
        is_unlocked[14] = PlayerPrefs.GetInt("is_unlocked14");
        is_unlocked[15] = PlayerPrefs.GetInt("is_unlocked15");

        // Covers indices 0 to 15, so lockers and is_unlocked need at least 16 entries. The texture
        // loop below needs 8.
        for (int i = 0; i < 16; i++) {
            if (is_unlocked[i] == 1) {
                lockers[i].SetActive(false);
            } else {
                reward1 = true;
            }
        }

        for (int i = 0; i < 8; i++) {
            if (is_unlocked_texture[i] == 1) {
                texturelockers[i].SetActive(false);
            } else {
                reward2 = true;
            }
        }
    }

    /// <summary>
    /// Builds one slide two units below the previous one, and gives every slide after the first its
    /// debris obstacles, a score trigger at each, and sometimes a gem. Obstacles are placed in
    /// global slots eight per slide. Each step advances by a random gap from the last placed slot,
    /// so spacing carries on across slide boundaries.
    /// </summary>
    void CreateSlide()
    {
        // Slide n sits at y = -2n, which matches Update's drop of two units per full turn.
        float pos = totalSlides * -2f;
        GameObject newslide = Instantiate(slide, new Vector3(-1.275f, pos, 0), Quaternion.identity) as GameObject;
        newslide.transform.parent = gameObject.transform;
        newslide.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        newslide.transform.localPosition = new Vector3(-1.275f, pos, 0);
        // Only the very first slide becomes active here. Later changes come from SlideChange and
        // BallCollision.
        if (!activeSlide) {
            activeSlide = newslide;
        }
        // The eight obstacle positions around one turn of a slide, from the top (about y 2.26)
        // spiralling down to about y 0.52. Each position is 45 degrees further round than the
        // last.
        Vector3[] debpos = new Vector3[8];
        float heightOffset = -0.08f;
        debpos[0] = new Vector3(0.275f, (2.18f-heightOffset), 0f);
        debpos[1] = new Vector3(0.56f, (1.925f-heightOffset), -0.736f);
        debpos[2] = new Vector3(1.275f, (1.68f-heightOffset), -1.025f);
        debpos[3] = new Vector3(2.0f, (1.425f-heightOffset), -0.7f);
        debpos[4] = new Vector3(2.275f, (1.178f-heightOffset), 0f);
        debpos[5] = new Vector3(1.985f, (0.925f-heightOffset), 0.736f);
        debpos[6] = new Vector3(1.275f, (0.68f-heightOffset), 1.025f);
        debpos[7] = new Vector3(0.59f, (0.44f-heightOffset), 0.742f);
        // This slide's slots are startPoint to startPoint+7. The loop stops once the cursor
        // reaches startPoint+7.
        int startPoint = totalSlides * 8;
        int startPointend = startPoint + 7;
        int currentPoint = debrisIndex;
        int maxperslide = 8;
        while (currentPoint < startPointend)
        {
            // The minimum gap is 5 slots while the score is 8 or below, and 4 after that.
            // Random.Range with ints excludes the upper bound, so gaps are 5–7 or 4–7.
            if (score > 8) {
                dif_bottom_value = 4;
            }else {
                dif_bottom_value = 5;
            }
            int help = UnityEngine.Random.Range(dif_bottom_value, maxperslide);
            // During a boost with the score above 8, every gap is the minimum of 4, which makes
            // obstacles denser.
            if (boost >= 0 && score > 8) {
                help = 4;
            }

            boost--;

            currentPoint = currentPoint + help;

            // If debrisIndex lags more than a gap behind, the cursor is pulled up to this slide's
            // first slot. For example, last slot 9 with this slide starting at 16 and a gap of 5
            // gives 14, which is raised to 16.
            if (currentPoint < startPoint)
            {
                currentPoint = startPoint;
            }

            // Local slot 0–7 on this slide. A value of 8 or more overshoots into the next slide.
            int which = currentPoint - (totalSlides * 8);

            // Slot placement, traced for the second slide: startPoint is 8 and the cursor is 7. A
            // gap of 6 gives slot 13, so which is 5 and debris goes at position 5. A further gap
            // of 5 gives 18, which is 8 or more, so nothing is placed and debrisIndex stays 13.
            // The next slide then starts its cursor from 13.
            if (totalSlides > 0 && which < 8)
            {
                // Yaw of the obstacle: slot 0 faces 90°, slot 2 faces 0°, and each slot turns
                // another -45°.
                float deb = (which * -45) + 90;
                GameObject newdebris = Instantiate(debris, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                newdebris.transform.rotation = Quaternion.Euler(new Vector3(0f, deb, 0f));
                newdebris.transform.parent = newslide.transform;
                newdebris.transform.localPosition = debpos[which];

                GameObject newtrigger = Instantiate(TRIGGER, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                newtrigger.transform.rotation = Quaternion.Euler(new Vector3(0f, deb, 0f));
                newtrigger.transform.parent = newslide.transform;
                newtrigger.transform.localPosition = debpos[which];

                // Wide gaps of 6 or 7 get a gem three slots before the obstacle, inside the gap. A
                // negative slot wraps by 8 onto the previous slide, which is still the last list
                // entry because this slide has not been added yet.
                if (help > 5)
                {

                    int gempos2 = which-3;
                    GameObject tempSlide = newslide;
                    if (gempos2 < 0) {
                        gempos2 = gempos2 + 8;
                        tempSlide = slides[slides.Count - 1] as GameObject;
                    }
                    // No gem goes onto the first live slide while fewer than five slides have been
                    // made.
                    if (slides.IndexOf(tempSlide) != 0 || totalSlides >= 5) {
                        GameObject newgem = Instantiate(gemset[ColorManager.Instance.colorset], new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                        newgem.transform.rotation = Quaternion.Euler(new Vector3(0f, deb + 45, 0f));
                        newgem.transform.parent = tempSlide.transform;
                        // Gems sit 0.08 above the obstacle height: the obstacle gets +0.08 and the
                        // gem +0.16 under the -0.08 offset.
                        newgem.transform.localPosition = new Vector3(debpos[gempos2].x, (debpos[gempos2].y + 0.16f + heightOffset), debpos[gempos2].z);
                    }
                    
                }

                // Only placed obstacles move the cursor, so an overshoot into the next slide is
                // thrown away.
                debrisIndex = currentPoint;
            }
            
        }
        // From the seventh slide on, the oldest live slide is destroyed before the new one is
        // added, which keeps six alive.
        if (totalSlides > 5) {
            GameObject temps1 = slides[0] as GameObject;
            slides.RemoveAt(0);
            Destroy(temps1);
        }
        totalSlides++;
        slides.Add(newslide);
    }
    
    /// <summary>
    /// Called with colliders the ball passes through. A TRIGGER adds a point and may raise the best
    /// score and its label, and a Gem adds one gem and destroys the gem object.
    /// </summary>
    public void BallTrigger(Collider col)
    {
        if (col.gameObject.tag == "TRIGGER") {
            // The sound and colour step run 0.2 s later and read score at that time.
            Invoke("successplay", 0.2f);
            score = score + 1;
            musicscore = musicscore + 1;
            firsthighscore = score;

            scoreText.text = score.ToString();
            endscoreText.text = score.ToString();

            // is_cheers counts how many times this run raised the best score. GameOver checks it
            // to play the new-best animation.
            if (score > highscore) {
                is_cheers++;
                highscore = score;
                highscoreText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Best") + highscore.ToString();
				if (scale_highscore) {
					if (highscore > 99) {
						highscoreText.fontSize = 90;
					} else {
						highscoreText.fontSize = 100;
					}
				}
            }
        }
        if (col.gameObject.tag == "Gem") {
            gemscore = gemscore + 1;
            musicscore = musicscore + 1;

            if (is_sound_off != 1) {
                gemsound.Play();
            }

            gemscoreText.text = gemscore.ToString();
            Destroy(col.gameObject);
        }
    }

    /// <summary>
    /// Plays the next note of a 28-step cycle, so successsounds7 needs at least 28 sources: score 1
    /// plays note 0 and score 29 plays note 0 again. The colour changes at scores 5, 9, 13 and
    /// every 4 after that.
    /// </summary>
    public void successplay() {
        if (is_sound_off != 1) {
            successsounds7[(score - 1) % 28].Play();
        }
        if ((score - 1) % 4 == 0 && score > 3 ) {
            ColorManager.Instance.ColorTransition();
        }
    }

    /// <summary>
    /// Makes the next live slide active and marks it passed. It needs a later entry in slides,
    /// which CreateSlide keeps supplying. Then it may start a boost and builds one more slide at
    /// the bottom.
    /// </summary>
    void SlideChange()
    {
        activeSlide = slides[slides.IndexOf(activeSlide) + 1] as GameObject;
        activeSlide.tag = "slide_passed";

        // A new boost of 3 starts only when none is active, with a chance of one in
        // boost_frecuency.
        int index = UnityEngine.Random.Range(0, boost_frecuency);
        if (boost < 0 && index == 0) {
            boost = 3;
        }
        CreateSlide();
    }

    /// <summary>
    /// Handles the ball's physical contacts. Touching a slide or the plane slide ends a jump.
    /// Reaching a different slide makes it active and builds another slide, and hitting debris ends
    /// the run.
    /// </summary>
    public void BallCollision(Collision col)
    {
        if (col.gameObject.tag == "planeslide") {
            isJumping = false;
        }

        if (col.gameObject.tag == "slide") {
            isJumping = false;

            if (col.gameObject != activeSlide) {
                activeSlide.tag = "slide_passed";
                activeSlide = col.gameObject;
                slideIndex++;
                
                // Shows the seconds since the previous slide change, measured with lasttime.
                float nowtime = Time.time - lasttime;
                timeText.text = nowtime.ToString();
                lasttime = Time.time;


                int index = UnityEngine.Random.Range(0, boost_frecuency);
                if (boost < 0 && index == 0) {
                    boost = 3;
                }

                // This extra decrement uses up boost faster when changes come from collisions.
                boost--;
                CreateSlide();
            }
        } else if (col.gameObject.tag == "debris") {
            // Removes the fake ball's Rigidbody, so no more physics or jumps act on it for the
            // rest of this scene.
            Destroy(ballRb);
            ball.SetActive(false);
            is_gameover = true;
            stars.worldVelocity = new Vector3(0f, 0f, 0f);
            Instantiate(boom, ball.transform.position, Quaternion.identity);
            if (is_sound_off != 1) {
                over.Play();
            }
            // A 0.6 s delay before the game-over screen, which is enough for the explosion and
            // sound to play.
            Invoke("GameOver", 0.6f);
        }
    }

    /// <summary>
    /// Saves the first-run score and tutorial state, then reloads the main scene.
    /// </summary>
    void howtoplayend() {
        PlayerPrefs.SetInt("firsthighscore", firsthighscore);
        PlayerPrefs.SetInt("howtoplayover", howtoplayover);
        Application.LoadLevel("MainSceneCOLORED");
    }

    /// <summary>
    /// Shows the game-over panel and offers an unlock reward if the player can afford one. It also
    /// persists the best score and gems, may show an interstitial, and reports the score to the
    /// leaderboard.
    /// </summary>
    void GameOver()
    {
        GAMEOVERBG.SetActive(true);

        // The new-best animation plays only when this run beat a previous best that was above 0.
        if (is_cheers > 0 && ex_highscore > 0) {
            myanimatorHIGHSCORE.SetTrigger("go");
        }
        myanimatorBG.SetTrigger("in");

        scoreTxt.SetActive(false);
        if (gemscore >= gemunlockamount) {
            if (reward1 || reward2) {
                PLAYICON.SetActive(false);
                PLAYICON2.SetActive(true);

                // When both a ball and a texture are locked, the icon alternates by launch parity:
                // video_ad_controller even gives icon 1, odd gives icon 2.
                if (reward1 && reward2) {
                    if ((video_ad_controller % 2) == 0) {
                        REWARDICON1.SetActive(true);
                    }else {
                        REWARDICON2.SetActive(true);
                    }
                } else if (reward1) {
                    REWARDICON1.SetActive(true);
                }else {
                    REWARDICON2.SetActive(true);
                }
            }
        }

        // Moves the overlay panel to mid-screen over 0.25 s. The id lets iTween treat this as a
        // named tween.
        ht = new Hashtable();
        ht.Add("id", "jumper");
        ht.Add("y", (int)(Screen.height / 2.0));
        ht.Add("time", 0.25f);
        ht.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(GAMEOVERBG_OVERLAYS, ht);

        PlayerPrefs.SetInt("highscore", highscore);
        PlayerPrefs.SetInt("gemscore", gemscore);

        // With ad_frecuency 6, interstitials come on the 6th, 12th… scene load of the process,
        // 0.25 s after the panel starts moving.
        if (video_ad_controller % ad_frecuency == 0) {
            Invoke("loadadintersitial",0.25f);
        }

        // Parks the ball and texture panels at mid-screen height so they are already in place when
        // LoadBalls or LoadTextures activates them.
        GAMEOVERBG_BALLS.transform.position = new Vector3(GAMEOVERBG_BALLS.transform.position.x, (Screen.height/2), GAMEOVERBG_BALLS.transform.position.z);
        GAMEOVERBG_TEXTURES.transform.position = new Vector3(GAMEOVERBG_TEXTURES.transform.position.x, (Screen.height/2), GAMEOVERBG_TEXTURES.transform.position.z);

        SendScore(score);
    }

    /// <summary>
    /// Skips the interstitial if a rewarded video was completed since the last check, then clears
    /// is_watched so the next scheduled interstitial can show.
    /// </summary>
    void loadadintersitial() {
        if (!Utilities.bannerRemoved && !is_watched ) {
            Heyzap.HZInterstitialAd.Show();
        } 
        is_watched = false;
    }

    void MoveStars()
    {
        stars.worldVelocity = new Vector3(3f, 0f, 0f);
    }

    /// <summary>
    /// Writes every persisted value to PlayerPrefs, then reloads the scene so the new ball, texture
    /// or unlocks show. Setting is_launch first means the next Start shows the banner and skips the
    /// tap delay.
    /// </summary>
    public void Reload()
    {
        PlayerPrefs.SetInt("is_howtoplay", is_howtoplay);

        PlayerPrefs.SetInt("highscore", highscore);
        PlayerPrefs.SetInt("characterid", characterid);
        PlayerPrefs.SetInt("textureid", textureid);
        PlayerPrefs.SetInt("gemscore", gemscore);
        PlayerPrefs.SetInt("prebgcolor", ColorManager.Instance.prebgcolor);
        PlayerPrefs.SetInt("preprebgcolor", ColorManager.Instance.preprebgcolor);
        PlayerPrefs.SetInt("lastcolor", ColorManager.Instance.lastcolor);
        PlayerPrefs.SetInt("is_unlocked_texture1", is_unlocked_texture[1]);
        PlayerPrefs.SetInt("is_unlocked_texture2", is_unlocked_texture[2]);
        PlayerPrefs.SetInt("is_unlocked_texture3", is_unlocked_texture[3]);
        PlayerPrefs.SetInt("is_unlocked_texture4", is_unlocked_texture[4]);
        PlayerPrefs.SetInt("is_unlocked_texture5", is_unlocked_texture[5]);
        PlayerPrefs.SetInt("is_unlocked_texture6", is_unlocked_texture[6]);
        PlayerPrefs.SetInt("is_unlocked_texture7", is_unlocked_texture[7]);

        PlayerPrefs.SetInt("is_unlocked1", is_unlocked[1]);
        PlayerPrefs.SetInt("is_unlocked2", is_unlocked[2]);
        PlayerPrefs.SetInt("is_unlocked3", is_unlocked[3]);
        PlayerPrefs.SetInt("is_unlocked4", is_unlocked[4]);
        PlayerPrefs.SetInt("is_unlocked5", is_unlocked[5]);
        PlayerPrefs.SetInt("is_unlocked6", is_unlocked[6]);
        PlayerPrefs.SetInt("is_unlocked7", is_unlocked[7]);
        PlayerPrefs.SetInt("is_unlocked8", is_unlocked[8]);
        PlayerPrefs.SetInt("is_unlocked9", is_unlocked[9]);
        PlayerPrefs.SetInt("is_unlocked10", is_unlocked[10]);
        PlayerPrefs.SetInt("is_unlocked11", is_unlocked[11]);
        PlayerPrefs.SetInt("is_unlocked12", is_unlocked[12]);
        PlayerPrefs.SetInt("is_unlocked13", is_unlocked[13]);
        PlayerPrefs.SetInt("is_unlocked14", is_unlocked[14]);
        PlayerPrefs.SetInt("is_unlocked15", is_unlocked[15]);

        PlayerPrefs.SetInt("giftpoint", giftpoint);

        is_launch = true;
        PlayerPrefs.Save();
        Application.LoadLevel("MainSceneCOLORED");
    }

    /// <summary>
    /// Opens the ball panel from the game-over overlay and hides the banner while it is shown.
    /// </summary>
    public void LoadBalls() {
        if (is_sound_off != 1){
            start.Play();
        }
        GAMEOVERBG_OVERLAYS.SetActive(false);
        GAMEOVERBG_BALLS.SetActive(true);
        if (!Utilities.bannerRemoved) {
            Heyzap.HZBannerAd.Hide();
        }
    }

    public void LoadTextures() {
        if (is_sound_off != 1){
            start.Play();
        }
        GAMEOVERBG_OVERLAYS.SetActive(false);
        GAMEOVERBG_TEXTURES.SetActive(true);
        if (!Utilities.bannerRemoved) {
            Heyzap.HZBannerAd.Hide();
        }
    }

    /// <summary>
    /// Back button for the ball and texture panels. is_start_back means they were opened from the
    /// start screen: if anything was unlocked, Reload applies it, and otherwise the start screen is
    /// restored. When opened from game over, it only swaps back to the overlay.
    /// </summary>
    public void LoadOverlays() {
        if (is_start_back) {
            if (is_something_unlocked) {
                Reload();
            } else {
                if (is_sound_off != 1){
                    start.Play();
                }
                is_start_back = false;
                myanimatorBG.SetTrigger("out");
                GAMEOVERBG.SetActive(false);
                GAMEOVERBG_OVERLAYS.SetActive(true);
                GAMEOVERBG_BALLS.SetActive(false);
                GAMEOVERBG_TEXTURES.SetActive(false);
                // Moves the panels up by one and a half screen heights, out of view, so the next
                // opening can slide them down to mid-screen.
                GAMEOVERBG_BALLS.transform.position = new Vector3(GAMEOVERBG_BALLS.transform.position.x, (Screen.height + Screen.height/2), GAMEOVERBG_BALLS.transform.position.z);
                GAMEOVERBG_TEXTURES.transform.position = new Vector3(GAMEOVERBG_TEXTURES.transform.position.x, (Screen.height + Screen.height/2), GAMEOVERBG_TEXTURES.transform.position.z);
                if (!Utilities.bannerRemoved) {
                    Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();
                    showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;
                    Heyzap.HZBannerAd.ShowWithOptions(showOptions);
                }
            }
        } else {
            if (is_sound_off != 1){
                start.Play();
            }
            GAMEOVERBG_OVERLAYS.SetActive(true);
            GAMEOVERBG_BALLS.SetActive(false);
            GAMEOVERBG_TEXTURES.SetActive(false);
            if (!Utilities.bannerRemoved) {
                Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();
                showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;
                Heyzap.HZBannerAd.ShowWithOptions(showOptions);
            }
        }
        
    }

    public void shutbg() {
        GAMEOVERBG_OVERLAYS.SetActive(true);
        GAMEOVERBG_BALLS.SetActive(false);
        GAMEOVERBG_TEXTURES.SetActive(false);
        GAMEOVERBG.SetActive(false);
    }

    /// <summary>
    /// Stops the container's Animator so the animation no longer drives it. Update's game loop,
    /// which needs is_rotating, moves the container by script from here on.
    /// </summary>
    public void active_rotating() {
        is_rotating = true;
        Destroy(myanimatorBALL);
    }

    /// <summary>
    /// Uses myanimatorVIDEOADREWARD, which is assigned only when the VIDEOAD button is tapped. It
    /// shows the gem total already raised by the rewarded-ad listener in Update.
    /// </summary>
    public void giftbox() {
        GIFT_SPARK.SetActive(true);
        myanimatorVIDEOADREWARD.SetTrigger("go");
        gemscoreText.text = gemscore.ToString();
        if (is_sound_off != 1) {
            gemcollect.Play();
        }
    }

    /// <summary>
    /// Restores the start screen after the gift-box reward or a skipped video, and accepts taps
    /// again.
    /// </summary>
    public void videoadreward_end() {
        LOGO.SetActive(true);
        GAMESTART_OVERLAYS.SetActive(true);
        ball.SetActive(true);
        GIFTBOX.SetActive(false);
        launch_delay = false;
    }

    private void giftopensound() {
        if (is_sound_off != 1) {
            giftopen.Play();
        }
    }

    /// <summary>
    /// Game-over rewarded video. Setting in_video_ad2 makes Update register the listener that
    /// grants the gems.
    /// </summary>
    public void call_ad_gameover()
    {
		if (Heyzap.HZIncentivizedAd.IsAvailable())
		{
			in_video_ad2 = true;
			Heyzap.HZIncentivizedAd.Show();
		}
    }

    /// <summary>
    /// Runs the frame: it keeps rewarded-ad listeners registered, handles a tap (UI button, game
    /// start or jump), and during a run turns and lowers the ball container and moves the column to
    /// follow the active slide.
    /// </summary>
    void Update()
    {
        if (Application.targetFrameRate != 60) {
            Application.targetFrameRate = 60;
        }

		// While a game-over video is pending, the listener is replaced every frame. On completion
		// it adds 20 gems, saves them, and sets is_watched so the next interstitial is skipped.
		if (in_video_ad2) {
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
				if ( adState.Equals( "incentivized_result_complete" ))
				{
                    in_video_ad2 = false;
					gemscore = gemscore + 20;
					gemscoreText.text = gemscore.ToString();
					PlayerPrefs.SetInt("gemscore", gemscore);
					int_ad_controller = 1;
					is_watched = true;

                    if (is_sound_off != 1) {
                        gemcollect.Play();
                    }
					GIFT_SPARK2.SetActive(true);
				}
			};

			Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
		}

		// Start-screen video. On completion, taps stay blocked while the gift box opens.
		// launch_delay is cleared again by videoadreward_end. An incomplete view restores the
		// start screen straight away.
		if (in_video_ad) {
			Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
				if ( adState.Equals( "incentivized_result_complete" ))
				{
                    launch_delay = true;
                    in_video_ad = false;
                    gemscore = gemscore + 20;
					PlayerPrefs.SetInt("gemscore", gemscore);
					int_ad_controller = 1;
					is_watched = true;
					launch_delay = true;
					myanimatorGIFTBOX.SetTrigger("go");
					Invoke("giftopensound", 0.4f);
				}
				else if ( adState.Equals( "incentivized_result_incomplete" ))
				{
					in_video_ad = false;
					videoadreward_end();
				}
			};

			Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
		}

        // Taps count only once the launch delay is over. The branches are tried in order: a
        // selected UI button before the first run starts, then starting the run, then a jump.
        if (Input.GetMouseButtonDown(0) && !launch_delay)
        {
            // The UI object the EventSystem currently has selected. Its tag decides the button
            // action.
            GameObject clicked = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

            if (clicked != null &&  !is_gameover && !is_game_start)
            {
                Debug.Log("Clicked on the UI");

                if (clicked.tag == "VIDEOAD")
                {
					// Picks one of three gift boxes: 2 gives box 3, 1 gives box 2, and 0 keeps the
					// box already assigned.
					int randomInt = UnityEngine.Random.Range(0,3);
					if (randomInt == 2) {
						GIFTBOX = GIFTBOX3;
					} else if (randomInt == 1) {
						GIFTBOX = GIFTBOX2;
					}
					// Only if a rewarded ad is ready are the start screen hidden and the ad shown,
					// and otherwise the tap does nothing.
					if (Heyzap.HZIncentivizedAd.IsAvailable()) {
						GIFTBOX.SetActive(true);
						VIDEOADREWARD.SetActive(true);

						myanimatorGIFTBOX = GIFTBOX.GetComponent<Animator>();
						myanimatorVIDEOADREWARD = VIDEOADREWARD.GetComponent<Animator>();

						LOGO.SetActive(false);
						GAMESTART_OVERLAYS.SetActive(false);
						ball.SetActive(false);
						VIDEOAD.SetActive(false);

						in_video_ad = true;
						Heyzap.HZIncentivizedAd.Show();
					}
                } else if (clicked.tag == "balls") {
                    if (is_sound_off != 1){
                        start.Play();
                    }
                    GAMEOVERBG_OVERLAYS.SetActive(false);
                    GAMEOVERBG_BALLS.SetActive(true);
                    GAMEOVERBG.SetActive(true);
                    myanimatorBG.SetTrigger("in");
                    // Marks the panel as opened from the start screen, so that LoadOverlays
                    // returns there, or reloads if something was unlocked.
                    is_start_back = true;

                    ht = new Hashtable();
                    ht.Add("id", "jumper");
                    ht.Add("y", (int)(Screen.height / 2.0));
                    ht.Add("time", 0.25f);
                    ht.Add("easetype", iTween.EaseType.linear);
                    iTween.MoveTo(GAMEOVERBG_BALLS, ht);
                    if (!Utilities.bannerRemoved) {
                        Heyzap.HZBannerAd.Hide();
                    }
                }else if (clicked.tag == "pattern") {
                    if (is_sound_off != 1){
                        start.Play();
                    }
                    GAMEOVERBG_OVERLAYS.SetActive(false);
                    GAMEOVERBG_TEXTURES.SetActive(true);
                    GAMEOVERBG.SetActive(true);
                    myanimatorBG.SetTrigger("in");
                    is_start_back = true;

                    ht = new Hashtable();
                    ht.Add("id", "jumper");
                    ht.Add("y", (int)(Screen.height / 2.0));
                    ht.Add("time", 0.25f);
                    ht.Add("easetype", iTween.EaseType.linear);
                    iTween.MoveTo(GAMEOVERBG_TEXTURES, ht);
                    if (!Utilities.bannerRemoved) {
                        Heyzap.HZBannerAd.Hide();
                    }
                } else if (clicked.tag == "facebooklike") {
                    rateme();
                } else if (clicked.tag == "purchase") {
                    if (is_sound_off != 1){
                        start.Play();
                    }
                    if (!Utilities.bannerRemoved) {
                        // Starts the ad-removal purchase. If ads are already removed, an alert
                        // says so instead.
                        mypurchaser.BuyNonConsumable();
                    } else {
                        Utilities.ShowAlert(LanguageManager.Instance.GetTextValue("SmartLocalization.PurchasedTitle"), LanguageManager.Instance.GetTextValue("SmartLocalization.PurchasedBody"));
                    }
                } else if (clicked.tag == "gift") {
                    GIFT.SetActive(false);
                    GIFT_SPARK.SetActive(true);
                    // Adds the current gift value to the gems and saves it. The GIFT button hides
                    // after one use.
                    gemscore = gemscore + giftpoint;
                    if (is_sound_off != 1) {
                        gemcollect.Play();
                    }
                    gemscoreText.text = gemscore.ToString();
                    PlayerPrefs.SetInt("gemscore", gemscore);
                } else if (clicked.tag == "soundon") {
                    is_sound_off = 1;
                    PlayerPrefs.SetInt("is_sound_off", 1);
                    PlayerPrefs.Save();
                    SOUNDON.SetActive(false);
                    SOUNDOFF.SetActive(true);
                } else if (clicked.tag == "soundoff") {
                    is_sound_off = 0;
                    PlayerPrefs.SetInt("is_sound_off", 0);
                    PlayerPrefs.Save();
                    SOUNDOFF.SetActive(false);
                    SOUNDON.SetActive(true);
                    start.Play();
                }
            }
            else if (!is_game_start && !is_start_back)
            {
                // The first tap that is not on a button starts the run. It hides the menu items,
                // plays the intro animations and speeds up the stars. is_rotating is only set
                // later by active_rotating.
                GIFT.SetActive(false);
                VIDEOAD.SetActive(false);
                TAPTOPLAY.SetActive(false);
                myanimatorLOGO.SetTrigger("go");
                myanimatorSTARTER.SetTrigger("go");
                myanimatorBALL.SetTrigger("ballgo");

                is_starter_active = false;

                is_game_start = true;
                if (is_sound_off != 1) {
                    start.Play();
                }
                stars.worldVelocity = new Vector3(10f, 0f, 0f);
                scoreTxt.SetActive(true);
            }
            else if (!isJumping && !is_gameover && is_rotating)
            {
                // Jumps only from the ground: isJumping stays true until BallCollision sees a
                // slide or the plane slide.
                isJumping = true;
                ballRb.AddForce(0f, 5f, 0f, ForceMode.Impulse);
            }
        }

        //### Game starts from here
        if (is_game_start && !is_gameover && is_rotating)
        {
            // Speeds up gradually: at 0.0015 per frame, going from 95 to 85 takes about 6,667
            // frames, roughly 111 s at 60 fps. Ball spin rises from 1000 to 1200 degrees per
            // second by 0.04 per frame.
            if (rotationSpeed > 85f) {
                rotationSpeed = rotationSpeed - 0.0015f;
            }
            if (ballrotationspeed < 1200) {
                ballrotationspeed = ballrotationspeed + 0.04f;
            }
            ball.transform.Rotate(ballrotationspeed * Time.deltaTime, 0f, 0f);

            // The turn per frame is 360 / rotationSpeed cut to two decimals: at 95 it is 3.78°.
            // From 85 down it is fixed at 4.25°. It is not scaled by deltaTime, so it depends on
            // the frame rate.
            float tempAngle = 360f / (rotationSpeed);
            tempAngle = Mathf.Floor(tempAngle * 100) / 100;
            if (rotationSpeed <= 85f) {
                tempAngle = 4.25f;
            }

            // Drops two units per full turn of the camera's total rotation, which matches the
            // slide spacing. totalRotation is read before this frame's ManualUpdate.
            float yPosition = 2.16f - (gameCamera.totalRotation /360f * 2);

            gameCamera.ManualUpdate();

            BallContainer.transform.RotateAround(middle.transform.position, Vector3.down, tempAngle);
            BallContainer.transform.position = new Vector3(BallContainer.transform.position.x, yPosition, BallContainer.transform.position.z);
            
            // The visible ball follows the fake ball's height, offset by 0.2 and multiplied by
            // 2.5, so a jump looks larger than the physics one.
            ball.transform.localPosition = new Vector3(ball.transform.localPosition.x, (fakeball.transform.localPosition.y - 0.2f) * 2.5f, ball.transform.localPosition.z);

            int nowLevel = slideIndex;
            // Converts the container's height to a slide number. For example, y -3 and scale 1
            // give (-3 - 2 - 0.5) / -2 = 2.75, which truncates to 2.
            slideIndex = (int)((BallContainer.transform.position.y - 2f - BallContainer.transform.localScale.y / 2f) / -2f);
            
            if (slideIndex > nowLevel) {
                SlideChange();
            }
        }
		else {
            gameCamera.ManualUpdate();
		}

        // The column holds at y 2.5 for the first two slides, then stays 6.5 above the active
        // slide. outCollider always sits one unit above it.
        if (slideIndex < 2) {
            middle.transform.position = new Vector3(0f, 2.5f + 0f, 0f);
            outCollider.transform.position = new Vector3(0f, middle.transform.position.y + 1f, 0f);
        } else {
            middle.transform.position = new Vector3(0f, activeSlide.transform.position.y + 6.5f + 0f, 0f);
            outCollider.transform.position = new Vector3(0f, middle.transform.position.y + 1f, 0f);
        }
    }

    /// <summary>
    /// Moves the texture tick to this entry and reloads so it takes effect. The other selecttexture
    /// methods differ only in the id.
    /// </summary>
    public void selecttexture0() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 0;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture1() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 1;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture2() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 2;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture3() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 3;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture4() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 4;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture5() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 5;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    public void selecttexture6() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 6;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

     public void selecttexture7() {
        texturechecklockers[textureid].SetActive(false);
        textureid = 7;
        texturechecklockers[textureid].SetActive(true);
        Reload();
    }

    /// <summary>
    /// Moves the ball tick to this entry and reloads so it takes effect. The other selectball
    /// methods differ only in the id.
    /// </summary>
    public void selectball0() {
        checklockers[characterid].SetActive(false);
        characterid = 0;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball1() {
        checklockers[characterid].SetActive(false);
        characterid = 1;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball2() {
        checklockers[characterid].SetActive(false);
        characterid = 2;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball3() {
        checklockers[characterid].SetActive(false);
        characterid = 3;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball4() {
        checklockers[characterid].SetActive(false);
        characterid = 4;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball5() {
        checklockers[characterid].SetActive(false);
        characterid = 5;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball6() {
        checklockers[characterid].SetActive(false);
        characterid = 6;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball7() {
        checklockers[characterid].SetActive(false);
        characterid = 7;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball8() {
        checklockers[characterid].SetActive(false);
        characterid = 8;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball9() {
        checklockers[characterid].SetActive(false);
        characterid = 9;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball10() {
        checklockers[characterid].SetActive(false);
        characterid = 10;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball11() {
        checklockers[characterid].SetActive(false);
        characterid = 11;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball12() {
        checklockers[characterid].SetActive(false);
        characterid = 12;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball13() {
        checklockers[characterid].SetActive(false);
        characterid = 13;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball14() {
        checklockers[characterid].SetActive(false);
        characterid = 14;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    public void selectball15() {
        checklockers[characterid].SetActive(false);
        characterid = 15;
        checklockers[characterid].SetActive(true);
        Reload();
    }

    /// <summary>
    /// Button entry points that pass a fixed id to unlocktexture or unlockball.
    /// </summary>
    public void unlocktexture1() {
        unlocktexture(1);
    }

    public void unlocktexture2() {
        unlocktexture(2);
    }

    public void unlocktexture3() {
        unlocktexture(3);
    }
    public void unlocktexture4() {
        unlocktexture(4);
    }

    public void unlocktexture5() {
        unlocktexture(5);
    }

    public void unlocktexture6() {
        unlocktexture(6);
    }

    public void unlocktexture7() {
        unlocktexture(7);
    }

    public void unlockball1() {
        unlockball(1);
    }

    public void unlockball2() {
        unlockball(2);
    }

    public void unlockball3() {
        unlockball(3);
    }
    public void unlockball4() {
        unlockball(4);
    }

    public void unlockball5() {
        unlockball(5);
    }

    public void unlockball6() {
        unlockball(6);
    }

    public void unlockball7() {
        unlockball(7);
    }

    public void unlockball8() {
        unlockball(8);
    }

    public void unlockball9() {
        unlockball(9);
    }

    public void unlockball10() {
        unlockball(10);
    }

    public void unlockball11() {
        unlockball(11);
    }

    public void unlockball12() {
        unlockball(12);
    }

    public void unlockball13() {
        unlockball(13);
    }

    public void unlockball14() {
        unlockball(14);
    }

    public void unlockball15() {
        unlockball(15);
    }

    /// <summary>
    /// After the delay, marks the ball unlocked in memory, selects it and moves the tick. The flag
    /// is already stored in PlayerPrefs by unlockball. is_something_unlocked makes LoadOverlays
    /// reload the scene.
    /// </summary>
    IEnumerator socialunlock(int id, float delaytime) {
        yield return new WaitForSeconds(delaytime);
        is_unlocked[id] = 1;
        checklockers[characterid].SetActive(false);
        characterid = id;
        lockers[id].SetActive(false);
        checklockers[characterid].SetActive(true);
        
        if (is_sound_off != 1) {
            start.Play();
        }
        is_something_unlocked = true;
    }

    /// <summary>
    /// Balls 1 and 2 cost no gems: the unlock is saved and the Facebook or Twitter page opens, then
    /// the ball is selected after 0.5 s. Every other id costs gemunlockamount gems. On success it
    /// writes all flags, selects the ball and deducts the gems, and otherwise plays the error
    /// sound.
    /// </summary>
    public void unlockball(int id) {
        if (id == 1) {
            PlayerPrefs.SetInt("is_unlocked1", 1);
            PlayerPrefs.Save();
            likefacebook();
            StartCoroutine(socialunlock(id, 0.5f));
        } else if (id == 2) {
            PlayerPrefs.SetInt("is_unlocked2", 1);
            PlayerPrefs.Save();
            liketwitter();
            StartCoroutine(socialunlock(id, 0.5f));
        } else {
            if (gemscore >= gemunlockamount) {
                is_unlocked[id] = 1;

                PlayerPrefs.SetInt("is_unlocked1", is_unlocked[1]);
                PlayerPrefs.SetInt("is_unlocked2", is_unlocked[2]);
                PlayerPrefs.SetInt("is_unlocked3", is_unlocked[3]);
                PlayerPrefs.SetInt("is_unlocked4", is_unlocked[4]);
                PlayerPrefs.SetInt("is_unlocked5", is_unlocked[5]);
                PlayerPrefs.SetInt("is_unlocked6", is_unlocked[6]);
                PlayerPrefs.SetInt("is_unlocked7", is_unlocked[7]);
                PlayerPrefs.SetInt("is_unlocked8", is_unlocked[8]);
                PlayerPrefs.SetInt("is_unlocked9", is_unlocked[9]);
                PlayerPrefs.SetInt("is_unlocked10", is_unlocked[10]);
                PlayerPrefs.SetInt("is_unlocked11", is_unlocked[11]);
                PlayerPrefs.SetInt("is_unlocked12", is_unlocked[12]);
                PlayerPrefs.SetInt("is_unlocked13", is_unlocked[13]);
                PlayerPrefs.SetInt("is_unlocked14", is_unlocked[14]);
                PlayerPrefs.SetInt("is_unlocked15", is_unlocked[15]);

                checklockers[characterid].SetActive(false);
                characterid = id;
                lockers[id].SetActive(false);
                checklockers[characterid].SetActive(true);


                gemscore = gemscore - gemunlockamount;
                PlayerPrefs.SetInt("gemscore", gemscore);
                gemscoreText.text = gemscore.ToString();
                if (is_sound_off != 1) {
                    start.Play();
                }
                is_something_unlocked = true;
            } else {
                if (is_sound_off != 1) {
                    errorsound.Play();
                }
            }
        }
            
    }

    /// <summary>
    /// The same gem-priced flow for textures. The selection itself is persisted only when Reload
    /// runs.
    /// </summary>
    public void unlocktexture(int id) {
        if (gemscore >= gemunlockamount) {
            is_unlocked_texture[id] = 1;

            PlayerPrefs.SetInt("is_unlocked_texture1", is_unlocked_texture[1]);
            PlayerPrefs.SetInt("is_unlocked_texture2", is_unlocked_texture[2]);
            PlayerPrefs.SetInt("is_unlocked_texture3", is_unlocked_texture[3]);
            PlayerPrefs.SetInt("is_unlocked_texture4", is_unlocked_texture[4]);
            PlayerPrefs.SetInt("is_unlocked_texture5", is_unlocked_texture[5]);
            PlayerPrefs.SetInt("is_unlocked_texture6", is_unlocked_texture[6]);
            PlayerPrefs.SetInt("is_unlocked_texture7", is_unlocked_texture[7]);
            texturechecklockers[textureid].SetActive(false);
            textureid = id;
            texturelockers[id].SetActive(false);
            texturechecklockers[textureid].SetActive(true);
            gemscore = gemscore - gemunlockamount;
            gemscoreText.text = gemscore.ToString();
            PlayerPrefs.SetInt("gemscore", gemscore);

            if (is_sound_off != 1) {
                start.Play();
            }
            is_something_unlocked = true;
        } else {
            if (is_sound_off != 1) {
                errorsound.Play();
            }
        }
    }

    /// <summary>
    /// Unlocks all eight textures in memory, index 0 included. PlayerPrefs gets them only when
    /// Reload writes the array.
    /// </summary>
    public void unlockalltextures() {
        for (int i = 0; i < 8; i++) {
            is_unlocked_texture[i] = 1;
            texturelockers[i].SetActive(false);
        }
        if (is_sound_off != 1) {
            start.Play();
        }
    }

    /// <summary>
    /// Unlocks all sixteen balls in memory, saved only on a later Reload.
    /// </summary>
    public void unlockallballs() {
        for (int i = 0; i < 16; i++) {
            is_unlocked[i] = 1;
            lockers[i].SetActive(false);
        }
        if (is_sound_off != 1) {
            start.Play();
        }
    }
    public void share() {
        Debug.Log("share!!!!");
        if (is_sound_off != 1) {
            start.Play();
        }
        // Shares a screenshot along with this run's score.
        myshare.ShareScreenshotWithScore(score);
    }

    /// <summary>
    /// Opens the Facebook app link if the app package is installed, and otherwise the web page.
    /// </summary>
    public void likefacebook() {
        if (IsApplication.Installed("com.facebook.katana")) {
            Application.OpenURL(kFBAppLink);
        } else {
            Application.OpenURL(kFBPageLink);
        }
    }

    /// <summary>
    /// Opens the Twitter app link if the app package is installed, and otherwise the web page.
    /// </summary>
    public void liketwitter() {
        if (IsApplication.Installed("com.twitter.android")) {
            Application.OpenURL(kTWAppLink);
        } else {
            Application.OpenURL(kTWPageLink);
        }
    }

    public void rateme() {
        if (is_sound_off != 1) {
            start.Play();
        }
        // Opens the game's store listing so the player can rate it.
        Application.OpenURL("market://details?id=com.telbetor.spiral");
    }

    public static void AuthenticateToGameCenter()
    {

    }

    public void ShowLeaderBoard() {
        Debug.Log("ShowLeaderBoard");
        if (is_sound_off != 1) {
            start.Play();
        }
        // Does nothing when the player is not signed in to Play Games.
        if (PlayGamesPlatform.Instance.localUser.authenticated) {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
        }
    }

    /// <summary>
    /// Reports the score only when signed in. The result is only logged, and a failed report is not
    /// retried.
    /// </summary>
    public void SendScore(int score)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated) {
            Social.ReportScore(score, "LEADERBOARD_ID", (bool success) => {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }
    }

    public void restore_IAP() {
        if (is_sound_off != 1) {
            start.Play();
        }
        // Asks the purchaser to restore earlier purchases, such as ad removal.
        mypurchaser.RestorePurchases();
    }
}
