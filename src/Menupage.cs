/*
 * Runs the main menu. Awake sets the static Obj, which other pages use for the shared background,
 * music, fade and button sound. Start shows the normal background and unmutes the menu music while
 * muting the selection music. On a later scene load after a level was chosen, Start reopens
 * mission selection. Leaving the menu plays the Setout trigger, shows the fade and deactivates
 * this page after one second. Any target page's up method is invoked by name after 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menupage : MonoBehaviour {

	public Animator Setanim;
	public Animator Bganim;
	public GameObject Fadeobj;
	/// <summary>
	/// Statics survive scene reloads. The first Start only sets this flag, and later Starts check
	/// IsFromChallengespage instead.
	/// </summary>
	public static bool Isstarted;
	public AudioSource AudiosourceMenu;
	public AudioSource Selectionaudiosource;
	public static bool Checkistwoway;
	public static bool Missionmode;
	public static bool Nightmode;
	public static bool IsMultiplayer;
	public static bool IsFromChallengespage;
	public static bool IsFromDayNightmodepage;
	/// <summary>
	/// The static helpers dereference Obj, so they need a Menupage that has run Awake.
	/// </summary>
	public static Menupage Obj=null;
	public Image Bgimage;
	public Sprite Normlabg;
	public Sprite Levelsbg;
	public Sprite Upgradebg;
	public GameObject Loadingset;
	public AudioSource Butttonsound;
	public Color Colorvalue;


	void Awake(){
		Obj=this;
		// Upgrade data is initialised in Awake, before any Start runs.
		Upgradepage.Initializedata();
	}

	void Start () {
		Bgimage.sprite=Normlabg;
		if(!Isstarted){
			Isstarted=true;
		}else if(IsFromChallengespage){
			ShowChallengespage();
		}
		AudiosourceMenu.Play();
		Selectionaudiosource.Play();
		Loadingset.SetActive(false);
		// Both sources keep playing. Muting one switches the audible track without restarting
		// either.
		Obj.AudiosourceMenu.mute=false;
		Obj.Selectionaudiosource.mute=true;
		if(AdManager.instance){
			AdManager.instance.RunActions(AdManager.PageType.Menu,1,0);
		}
	}
	public void Menupageup(){
		gameObject.SetActive(true);
		Setanim.SetTrigger("Setin");
		Bgimage.gameObject.SetActive(true);
		Bgimage.sprite=Normlabg;
		BganimStatus(true,Colorvalue);
		Obj.AudiosourceMenu.mute=false;
		Obj.Selectionaudiosource.mute=true;
	}
	public void MenupageDown(){
		Setanim.SetTrigger("Setout");
		Closepopup();
	}
	public void ShowChallengespage(){
		// The next page comes up 0.5 seconds later, while this page is still fading and has not
		// yet been disabled.
		Missionselectionpage.Obj.Invoke("Missionselectionup",0.5f);
		MenupageDown();
		Playbuttonsound();
	}
	public void ShowUpgradenow(){
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
		MenupageDown();
	}
	public void ShowSettingsnow(){
		Settingspage.Obj.Invoke("Settingsup",0f);
		Playbuttonsound();
	}
	public void Closepopup(){
		Showfadeobj();
		// Deactivation happens one second after the fade is shown.
		Invoke("Disablenow",1f);
	}
	void Disablenow(){
		gameObject.SetActive(false);
	}
	public static void Showfadeobj(){
		Obj.Fadeobj.SetActive(true);
	}
	public void Showachievements(){
		AdManager.instance.ShowAchievements();
	}
	public void Showleaderboard(){
		AdManager.instance.ShowLeaderBoards();
	}
	public void BganimStatus(bool status,Color colorvalue){
		// Works through the static Obj, so any page can recolour and toggle the shared background.
		Obj.Bganim.enabled=status;
		Obj.Bganim.GetComponent<Image>().color=colorvalue;
	}
	public static void Playbuttonsound(){
		Obj.Butttonsound.Play();
	}
}
