using UnityEngine;
using UnityEngine.UI;


public class Tutorial : MonoBehaviour {
	public static Tutorial Obj= null;
	public GameObject[] Alltutoralobjs;
	public Image[] Allcontrolimgs;
	public static int Tutorialcount;

	/// <summary>
	/// Runs only on level 1. Obj is set even when deactivated; only level 1 sets both stocks to 2,
	/// so other levels keep what was bought.
	/// </summary>
	void Awake(){
		if(UIcontrol.Levelselected != 1){
			this.gameObject.SetActive(false);
		}else{
			PlayerPrefs.SetInt(Upgradepage.Totalavailablemissiles,2);
			PlayerPrefs.SetInt(Upgradepage.Totalavailableairstrikes,2);
		}
		Obj = this;
	}
	// Use this for initialization
	void Start () {
		// All controls start hidden and unclickable; tutorial steps reveal them one by one.
		for(int i=0;i<Allcontrolimgs.Length; i++){
			Allcontrolimgs[i].gameObject.SetActive(false);
			Allcontrolimgs[i].raycastTarget = false;
		}
		Disableallitems ();
	}
	
	/// <summary>
	/// Shows only one hint at a time.
	/// </summary>
	public void Enableitem(int indexvalue){
		Disableallitems ();
		Alltutoralobjs[indexvalue].SetActive(true);
	}

	public void Enableallbuttons(){
		for(int i=0;i<Allcontrolimgs.Length; i++){
			Allcontrolimgs[i].gameObject.SetActive(true);
			Allcontrolimgs[i].raycastTarget = true;
		}
	}
	public void Disableallitems(){
		for (int i = 0; i < Alltutoralobjs.Length; i++) {
			Alltutoralobjs[i].SetActive(false);
		}
	}

	/// <summary>
	/// Shows the control without making it clickable; Enablebutton does that separately.
	/// </summary>
	public void Enablebuttonobject(int indexvalue){
		Allcontrolimgs[indexvalue].gameObject.SetActive(true);
	}

	public void Enablebutton(int indexvalue){
		Allcontrolimgs[indexvalue].raycastTarget = true;
	}

	public void Disablebutton(int indexvalue){
		Allcontrolimgs[indexvalue].raycastTarget = false;
	}
}
