using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade page, the last page before a mission. Also owns the saved totals: cash, missions
/// unlocked, missiles and airstrikes live in PlayerPrefs under the keys below.
/// </summary>
public class Upgradepage : MonoBehaviour {

	public static Upgradepage Obj;
	public static int Chopperindexvalue;
	public static string Totalcash = "Totalcash";
	public static string Totalmissionsunlocked = "Totalmissionsunlocked";
	public static string Totalavailablemissiles = "Totalavailablemissiles";
	public static string Totalavailableairstrikes = "Totalavailableairstrikes";
	public Animator Setanim;
	public Text Availablecashtext;

	void Awake(){
		Obj = this;
		gameObject.SetActive(false);
	}
	/// <summary>
	/// First run only: a key already saved keeps its value.
	/// </summary>
	public static void Initializedata(){
		if(!PlayerPrefs.HasKey(Totalcash)){
			PlayerPrefs.SetInt(Totalcash,0);
		}
		if(!PlayerPrefs.HasKey(Totalmissionsunlocked)){
			PlayerPrefs.SetInt(Totalmissionsunlocked,1);
		}
		if(!PlayerPrefs.HasKey(Totalavailablemissiles)){
			PlayerPrefs.SetInt(Totalavailablemissiles,2);
		}
		if(!PlayerPrefs.HasKey(Totalavailableairstrikes)){
			PlayerPrefs.SetInt(Totalavailableairstrikes,2);
		}
	}
	public static void Addcash(int value){
		PlayerPrefs.SetInt(Totalcash,CheckCash()+value);
	}
	public static void Deductcash(int value){
		PlayerPrefs.SetInt(Totalcash,CheckCash()-value);
	}
	public static int CheckCash(){
		return PlayerPrefs.GetInt(Totalcash);
	}
	public void Upgradeup(){
		gameObject.SetActive(true);
		Setanim.SetTrigger("Setin");
		CheckCashfunc();
	}
	public void CheckCashfunc(){
		Availablecashtext.text = CheckCash().ToString();
	}
	/// <summary>
	/// Play button: the loading panel's Loadinganim loads the chosen level when it is shown.
	/// </summary>
	public void Playnow(){
		Loadinganim.Levelname = "Level" + UIcontrol.Levelselected;
		Menupage.Obj.Loadingset.SetActive(true);
	}
}
