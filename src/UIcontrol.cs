/*
 * Runs the in-game HUD for one level. On load it sets per-aircraft weapon values, then turns held
 * fire buttons into timed shots with a draining and refilling ammo bar. It counts destroyed
 * targets and shows the pre-level countdown, pause, resume-by-ad, completion and failure panels.
 * Input handlers forward to the aircraft controller. In level 1, delayed handlers advance a shared
 * tutorial step counter one step at a time, in the order forward, reverse, guns, projectiles,
 * missiles, airstrike. Missile and airstrike stocks and cash live in PlayerPrefs under keys held
 * by Upgradepage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using UnityEngine.SocialPlatforms;

public class UIcontrol : MonoBehaviour {

    public Image Healthbarimg;
    public Image Bulletsreloadimg;
    public Image Projectilesreloadimg;

    public static UIcontrol Obj;
    private Aircraftcontroller _Aircraftcontrollerref;

    /// <summary>
    /// Static, so the value set before this scene loads is kept. It indexes LevelRewardvalues
    /// directly, and level 1 is the only level that runs the tutorial.
    /// </summary>
    public static int Levelselected = 1;

    public GameObject Controlsset;
    public GameObject Prelevelset;
    public GameObject Prelevelcompleteset;
    public GameObject Levelcompleteset;
    public GameObject Pauseset;
    public GameObject Loadingset;
    public GameObject Resumepage;

    public Text Preleveltext;
    public Text Availablemisiletext;
    public Text Availableairstriketext;

    [Header ("LEVEL STATUS")]
    public Text Totalpropertiesdestroyed;
    public Text TotalArmorsdestroyed;
    public Text TotalReward;
    public GameObject Unlockallhelicopterbutton;
    public GameObject UnlockallMissionsbtn;

    [Header ("PLAYER WEAPON VARITAIONS")]
    public int[] Allmissilemodels;
    public int[] Allbulletmaterialindexvalues;
  
    [Header ("PLAYER DAMAGE VALUES")]
    public int []  BulletDamagevalues;
    public int[] ProjectileDamagevalues;
    public int[] MissileDamagevalues;

    [Header("PLAYER DAMAGE VALUES")]
    public int[] Bulletsoundindexvalues;

    /// <summary>
    /// Static, so other code can read them without a reference to this object. They are filled in
    /// Awake from the per-aircraft tables below.
    /// </summary>
    public static int Assignbulletdamagevalue;
    public static int Assignprojectiledamagevalue;
    public static int Assignmissiledamagevalue;
    public static int Bulletindexvalue;

    public static int Missileindex;
    
    public int Aircraftindexvalue;

    /// <summary>
    /// Seconds built up toward the next bullet shot. It resets to zero on every shot and on every
    /// new press.
    /// </summary>
    private float Firetimer;
    public bool Isbulletsreloading = false;
    /// <summary>
    /// Bullet ammo bar, kept from 0 to 1. Each shot takes 0.05, so a full bar gives about 20 shots.
    /// A reload adds 0.01 per frame, so it takes about 100 frames to go from empty to full.
    /// </summary>
    public float Shootimgfillamountvalue = 1f;

    private float Projectilefiretimer;
    public bool IsProjectilereloading = false;
    public float Projectilefillamountvalue = 1f;
    /// <summary>
    /// Seconds left on the resume offer. It counts down only while Resumepageopened is true.
    /// </summary>
    private float Resumetimer = 5f;

    public Image Resumecountdownimg;
    public bool Isfiringbullets = false;
    public bool IsFiringProjectile = false;
    /// <summary>
    /// Missiles fired in this scene. Once it reaches 2, each further shot tries the missile
    /// tutorial step.
    /// </summary>
    private int count;
    /// <summary>
    /// Guards Clickedonprelevel so the countdown starts only once per scene.
    /// </summary>
    private bool onlyonce;

    public static bool IsGameStarted = false;
    /// <summary>
    /// Targets start at 0 in Awake, so any target that is never raised is already met in
    /// CheckLevelcompletestats.
    /// </summary>
    public int Targetproperties;
    public int TargetBoats;
    public int TargetChoppers;
    public int TargetCanonos;
    public int TargetTankers;

    public int Noofpropertiesdestroyed;
    public int Noofboatsdestroyed;
    public int Noofchoppersdestroyed;
    public int NoofcanonsDestroyed;
    public int Nooftankersdestroyed;
    public bool Resumepageopened = false;

    public Text StatusButtontext;
    public Text Targetachievedtext;
    public Text Cashearnedtext;
    
    /// <summary>
    /// Indexed by Levelselected, so it needs an entry at every level number that can be selected.
    /// </summary>
    public int[] LevelRewardvalues;
    
    public AudioSource Ambiencesource;
    public AudioSource Othersoundsource;
    public AudioClip[] Othersoundclips;
    
    void Awake()
    {
        Obj = this;

        // Counters are zeroed and the static IsGameStarted is cleared on each load, because static
        // fields keep their values across scene loads.
        TargetTankers = TargetCanonos = TargetChoppers = TargetBoats = Targetproperties = 0;
        Nooftankersdestroyed = NoofcanonsDestroyed = Noofchoppersdestroyed = Noofboatsdestroyed = Noofpropertiesdestroyed = 0;
        IsGameStarted = false;
       
        // Every per-aircraft array here is indexed by the chopper chosen in the upgrade page. Each
        // array needs an entry for every chopper index; a shorter array throws
        // IndexOutOfRangeException here.
        Aircraftindexvalue = Upgradepage.Chopperindexvalue;
        Assignbulletdamagevalue = BulletDamagevalues [Aircraftindexvalue];
        Assignprojectiledamagevalue = ProjectileDamagevalues [Aircraftindexvalue];
        Assignmissiledamagevalue = MissileDamagevalues [Aircraftindexvalue];
        Missileindex = Allmissilemodels [Aircraftindexvalue];
        // Labels show the stocks saved in PlayerPrefs. GetInt returns 0 for a key that was never
        // set.
        Availablemisiletext.text = PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles).ToString();
        Availableairstriketext.text = PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes).ToString();
    }

	// Use this for initialization
	void Start ()
    {
	    // The controller is taken from its static Obj. Every movement and weapon handler below
	    // forwards to this reference.
	    if(Aircraftcontroller.Obj)
        {
            _Aircraftcontrollerref = Aircraftcontroller.Obj;
        }
        Bulletsreloadimg.fillAmount = Shootimgfillamountvalue;
        
        Controlsset.SetActive(false);
        Prelevelset.SetActive(true);
        Preleveltext.text = "TILT AND SET DEVICE TO ABOUT 80* FOR EASIER GUNSHIP CONTROL.";

        if(AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, Levelselected, 0);
        }

        RenderSettings.fogStartDistance = 1800f;
        RenderSettings.fogEndDistance = 2000;
        // The firing sound index follows the same chopper index as the damage tables.
        Bulletindexvalue = Bulletsoundindexvalues[Upgradepage.Chopperindexvalue];

    }
    void LateUpdate()
    {
        // While the resume offer is open, weapons are not updated and a 5-second countdown drives
        // the fill image. For example, after 2 s the fill is 3/5 = 0.6. When it reaches zero, the
        // offer closes and the level is failed.
        if (Resumepageopened)
        {
            Resumetimer -= Time.deltaTime;
            Resumecountdownimg.fillAmount = Resumetimer / 5f;
            if (Resumetimer <= 0)
            {
                Resumetimer = 5f;
                Hideresumepage();
                Showlevelfail();
            }
        }
        else
        {
            // A held button fires each time more than 0.1 s has built up, about 10 shots a second.
            // The bar drops by 0.05 per shot, and when it is empty, firing stops and a reload
            // starts.
            if (Isfiringbullets && !Isbulletsreloading)
            {
                Firetimer += Time.deltaTime;
                if (Firetimer > 0.1f)
                {
                    _Aircraftcontrollerref.Shootnow();
                    Firetimer = 0f;
                    Shootimgfillamountvalue -= 0.05f;
                    Bulletsreloadimg.fillAmount = Shootimgfillamountvalue;
                    if (Shootimgfillamountvalue <= 0)
                    {
                        Isfiringbullets = false;
                        Isbulletsreloading = true;
                    }
                }
            }
            // The full check comes before the increment, so the flag clears on the frame after the
            // clamped value reaches 1. Until then, Isbulletsreloading blocks the firing branch
            // above even if Isfiringbullets is set again.
            if (Isbulletsreloading)
            {
                if (Shootimgfillamountvalue >= 1)
                    Isbulletsreloading = false;
                Shootimgfillamountvalue += 0.01f;
                Shootimgfillamountvalue = Mathf.Clamp(Shootimgfillamountvalue, 0, 1);
                Bulletsreloadimg.fillAmount = Shootimgfillamountvalue;
            }
            // Projectiles follow the same drain and refill rules but fire once per 0.2 s, about 5
            // shots a second and 20 shots per full bar.
            if (IsFiringProjectile && !IsProjectilereloading)
            {
                Projectilefiretimer += Time.deltaTime;
                if (Projectilefiretimer > 0.2f)
                {
                    _Aircraftcontrollerref.ShootExplosiovenow();
                    Projectilefiretimer = 0f;
                    Projectilefillamountvalue -= 0.05f;
                    Projectilesreloadimg.fillAmount = Projectilefillamountvalue;
                    if (Projectilefillamountvalue <= 0)
                    {
                        IsFiringProjectile = false;
                        IsProjectilereloading = true;
                    }
                }
            }
            if (IsProjectilereloading)
            {
                if (Projectilefillamountvalue >= 1)
                    IsProjectilereloading = false;
                Projectilefillamountvalue += 0.01f;
               
                Projectilefillamountvalue = Mathf.Clamp(Projectilefillamountvalue, 0, 1);
                Projectilesreloadimg.fillAmount = Projectilefillamountvalue;
            }
        }
    }
  
    public void Checkplayerhealth(float value)
    {
        Healthbarimg.fillAmount = value;
    }
    /// <summary>
    /// Besides moving, the press schedules DisableAccelnow two seconds later. That call advances
    /// the tutorial only in level 1 at step 0.
    /// </summary>
    public void Forwardclicked()
    {
        _Aircraftcontrollerref.Forwardclicked();
        Invoke("DisableAccelnow", 2f);
    }
    public void ForwardReleased()
    {
        _Aircraftcontrollerref.Forwardreleased();
    }
    public void Reverseclicked()
    {
        _Aircraftcontrollerref.Reverseclicked();
        Invoke("DisableReversenow", 2f);
    }
    public void ReverseReleased()
    {
        _Aircraftcontrollerref.Reversereleased();
    }
    /// <summary>
    /// LateUpdate does the actual shooting while Isfiringbullets is true. This method only arms it,
    /// restarts the shot timer, schedules the shooting tutorial step and turns on the muzzle
    /// particles.
    /// </summary>
    public void Shootbulletsnow()
    {
        Isfiringbullets = true;
        Firetimer = 0;
        Invoke("DisableShooting", 2f);
        if (_Aircraftcontrollerref)
        {
            _Aircraftcontrollerref.Enableshootparticles(true);
        }
    }
    public void Stopbulletsnow()
    {
        Isfiringbullets = false;
        _Aircraftcontrollerref.Enableshootparticles(false);
    }
    public void Shootprojectienow()
    {
        // Arms projectile fire for LateUpdate. The projectile tutorial step is scheduled two
        // seconds later.
        IsFiringProjectile = true;
        if (Projectilefillamountvalue > 0)
        {
           
            
        }
        Invoke("DisableExpolsives", 2f);
    }
    public void Stopprojectile()
    {
        IsFiringProjectile = false;
    }
    public void ShootMissilesnow()
    {
        // Fires only when the saved stock is above zero. It then writes the stock back one lower
        // and refreshes the label.
        if(PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles) > 0)
        {
            _Aircraftcontrollerref.ShootMissilenow();
            count++;
            PlayerPrefs.SetInt(Upgradepage.Totalavailablemissiles, PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles) - 1);
            Availablemisiletext.text = PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles).ToString();
            if (count >= 2)
            {
                DisableMissilesnow();
            }
           
        }
    }
    
    public void CheckAirstrikenow()
    {
        _Aircraftcontrollerref.CheckAirstrike();
    }

    public void AttackAitstrikenow()
    {
        // Uses one airstrike from the saved stock, refreshes the label and advances the airstrike
        // tutorial step.
        _Aircraftcontrollerref.Airstrikenow();
        PlayerPrefs.SetInt(Upgradepage.Totalavailableairstrikes, PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes) - 1);
        Availableairstriketext.text = PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes).ToString();
        DisableAirstike();
    }

    public void Levelcomplete()
    {
        // Both unlock buttons are hidden, then only the helicopter button is shown again. The
        // failure panel shows only the missions button instead.
        Unlockallhelicopterbutton.gameObject.SetActive(false);
        UnlockallMissionsbtn.gameObject.SetActive(false);
        Unlockallhelicopterbutton.gameObject.SetActive(true);

        Hidepausepage();
        IsGameStarted = false;
        Controlsset.SetActive(false);
        Prelevelcompleteset.SetActive(false);
        Levelcompleteset.SetActive(true);
        StatusButtontext.text = "NEXT";

        // Cash and a new mission unlock are granted only when the level is at or past the saved
        // unlocked count. With 3 unlocked, finishing level 3 raises the count to 4 and pays
        // LevelRewardvalues[3], while replaying level 2 grants neither.
        if (Levelselected >= PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked ))
        {
            PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked) + 1);
            Upgradepage.Addcash(LevelRewardvalues[Levelselected]);
        }

        // Othersoundclips needs at least three entries: index 1 is played on completion and index
        // 2 on failure.
        Ambiencesource.clip = Othersoundclips[1];
        Ambiencesource.loop = false;
        Ambiencesource.Play();

        Totalpropertiesdestroyed.text = Noofpropertiesdestroyed.ToString();
        // The armor total is the sum of boats, cannons, choppers and tankers destroyed.
        TotalArmorsdestroyed.text = (Noofboatsdestroyed + NoofcanonsDestroyed + Noofchoppersdestroyed + Nooftankersdestroyed).ToString();
        TotalReward.text = LevelRewardvalues[Levelselected].ToString();

        Cashearnedtext.text = PlayerPrefs.GetInt(Upgradepage.Totalcash).ToString();

        // Stops the aircraft's AudioSource when one is attached.
        if (_Aircraftcontrollerref.GetComponent<AudioSource>())
        {
            _Aircraftcontrollerref.GetComponent<AudioSource>().Stop();
        }

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LC, Levelselected, Upgradepage.CheckCash());
        }
    }

    //Show Failed panel and restart screen
    public void Showlevelfail()
    {
        Unlockallhelicopterbutton.gameObject.SetActive(false);
        UnlockallMissionsbtn.gameObject.SetActive(false);
        UnlockallMissionsbtn.gameObject.SetActive(true);

        Hidepausepage();
        IsGameStarted = false;
        Controlsset.SetActive(false);
        Prelevelcompleteset.SetActive(false);
        Levelcompleteset.SetActive(true);
        StatusButtontext.text = "RETRY";

        Ambiencesource.clip = Othersoundclips[2];
        Ambiencesource.loop = false;
        Ambiencesource.Play();

        Totalpropertiesdestroyed.text = Noofpropertiesdestroyed.ToString();
        TotalArmorsdestroyed.text = (Noofboatsdestroyed + NoofcanonsDestroyed + Noofchoppersdestroyed + Nooftankersdestroyed).ToString();
        TotalReward.text = "0";
        Cashearnedtext.text = PlayerPrefs.GetInt(Upgradepage.Totalcash).ToString();

        if (_Aircraftcontrollerref.GetComponent<AudioSource>())
        {
            _Aircraftcontrollerref.GetComponent<AudioSource>().Stop();
        }

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LF, Levelselected, 0);
        }
    }
    //resume game using resume panel
    public void Watchvideobuttonclicked()
    {
        if (AdManager.instance)
        {
            // The game resumes only when the callback reports true. With no AdManager nothing
            // happens, and the resume countdown keeps running.
            AdManager.instance.ShowRewardVideoWithCallback(result =>
            {

                if (result)
                {
                    Resumegame();
                }
                else
                {
                    // Ad was skipped before reward; do not give a reward

                }
            });
        }
    }

    public void WatchvideoRewardbuttonclicked()
    {
        if (AdManager.instance)
        {
            AdManager.instance.ShowRewardVideoWithCallback(result =>
            {
                if (result)
                {
                   // A completed ad adds 1000 cash through Upgradepage, and the label is then
                   // reread from PlayerPrefs.
                   Upgradepage.Addcash(1000);
                   Cashearnedtext.text = PlayerPrefs.GetInt(Upgradepage.Totalcash).ToString();
                }
                else
                {
                    // Ad was skipped before reward; do not give a reward

                }
            });
        }
    }
    
    void Resumegame()
    {
        // Sets the aircraft back to 50 health with a half-filled bar and clears its damaged flag.
        // Closing the offer also stops the LateUpdate countdown.
        _Aircraftcontrollerref.PlayerHealthvalue = 50;
        Healthbarimg.fillAmount = 0.5f;
        _Aircraftcontrollerref.IsDamaged = false;

        IsGameStarted = true;
        Hideresumepage();
    }

    public void Showprelevelcomplete()
    {
        Prelevelcompleteset.SetActive(true);
    }
    public void ShowControls()
    {
        Prelevelset.SetActive(false);
        Controlsset.SetActive(true);
    }
    public void Clickedonprelevel()
    {
        if (onlyonce)
            return;
        else if (!onlyonce)
        {
            onlyonce = true;
        }
        // Shows the 3, 2 and 1 second messages one second apart and opens the controls at 3 s.
        // Invoke runs on scaled time, so a pause delays the sequence.
        Showtext1();
        Invoke("Showtext2", 1f);
        Invoke("Showtext3", 2f);
        Invoke("Showcontrolsnow", 3f);
    }
    void Showtext1()
    {
        Preleveltext.text = "PLEASE WAIT 3 SEC...";
    }
    void Showtext2()
    {
        Preleveltext.text = "PLEASE WAIT 2 SEC...";
    }
    void Showtext3()
    {
        Preleveltext.text = "PLEASE WAIT 1 SEC...";
    }
    void Showcontrolsnow()
    {
        ShowControls();
        // The game counts as started only here, after the countdown. In level 1 the tutorial also
        // starts here, at step 0.
        IsGameStarted = true;

        //TUTORIAL
        if (Levelselected == 1 && Tutorial.Obj)
        {
            Tutorial.Tutorialcount = 0;
            Tutorial.Obj.Enablebutton(0);
            Tutorial.Obj.Enableitem(0);
            Tutorial.Obj.Enablebuttonobject(0);
        }
    }

    public bool CheckLevelcompletestats()
    {
        bool checkstatus = false;

        // True only when all five counters have reached their targets. For example, 4 of 5
        // properties fails even if every other target is met.
        if (Noofpropertiesdestroyed >= Targetproperties && Noofboatsdestroyed >= TargetBoats && Noofchoppersdestroyed >= TargetChoppers &&
           NoofcanonsDestroyed >= TargetCanonos && Nooftankersdestroyed >= TargetTankers)
        {
            checkstatus = true;
        }
        return checkstatus;
    }

    public void Showpausepage()
    {
        // A timeScale of 0 freezes Time.deltaTime and pending Invoke calls, so the firing loop,
        // the resume countdown and the scheduled tutorial steps all stop while paused.
        Time.timeScale = 0;
        Pauseset.SetActive(true);
    }
    public void Hidepausepage()
    {
        Time.timeScale = 1;
        Pauseset.SetActive(false);
    }
  
    public void Showresumepage()
    {
        Resumetimer = 5f;
        Resumepageopened = true;
        Resumepage.SetActive(true);
    }
    public void Hideresumepage()
    {
        Resumepageopened  = false;
        Resumepage.SetActive(false);
    }

    public void GotoHome()
    {
        // Time.timeScale is global, so it is restored before loading the menu scene; otherwise a
        // pause would carry over into that scene.
        Hidepausepage();
        Loadingset.SetActive(true);
        SceneManager.LoadScene("Menu");
    }
    public void Resumebuttonclicked()
    {
        Watchvideobuttonclicked();
    }

    //Tutorial

    void DisableAccelnow()
    {
        // Each tutorial step method acts only in level 1 and only when Tutorialcount equals its
        // own step, so a late or repeated call does nothing. It hides the finished button, shows
        // the next one and raises the counter by one.
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 0)
        {
            Tutorial.Obj.Disablebutton(0);
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enablebutton(1);
            Tutorial.Obj.Enablebuttonobject(1);
            Tutorial.Obj.Enableitem(1);
            Tutorial.Tutorialcount = 1;
        }
    }
    void DisableReversenow()
    {
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 1)
        {
            Tutorial.Obj.Disablebutton(1);
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enablebutton(2);
            Tutorial.Obj.Enablebuttonobject(2);
            Tutorial.Obj.Enableitem(2);
            Tutorial.Tutorialcount = 2;
        }
    }
    void DisableShooting()
    {
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 2)
        {
            Tutorial.Obj.Disablebutton(2);
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enablebutton(3);
            Tutorial.Obj.Enablebuttonobject(3);
            Tutorial.Obj.Enableitem(3);
            Tutorial.Tutorialcount = 3;
        }
    }
    void DisableExpolsives()
    {
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 3)
        {
            Tutorial.Obj.Disablebutton(3);
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enablebutton(4);
            Tutorial.Obj.Enablebuttonobject(4);
            Tutorial.Obj.Enableitem(4);
            Tutorial.Tutorialcount = 4;
        }
    }
    void DisableMissilesnow()
    {
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 4)
        {
            Tutorial.Obj.Disablebutton(4);
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enablebutton(5);
            Tutorial.Obj.Enablebuttonobject(5);
            Tutorial.Obj.Enableitem(5);
            Tutorial.Tutorialcount = 5;   
        }
    }
    void DisableAirstike()
    {
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 5)
        {
            Tutorial.Obj.Disablebutton(5);
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enableitem(6);
            Tutorial.Tutorialcount = 6;
            // After the airstrike step, every button is re-enabled three seconds later through
            // Helpfinished.
            Invoke("Helpfinished", 3f);
        }
    }

    void Helpfinished()
    {
        if (Levelselected != 1)
            return;
        //TUTORIAL
        if (Tutorial.Obj && Tutorial.Tutorialcount == 6)
        {
            Tutorial.Obj.Disableallitems();
            Tutorial.Obj.Enableallbuttons();
        }
    }
}
