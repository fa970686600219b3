/*
 * Runs the missile and air strike purchase popups, spending cash through Upgradepage and adding
 * stock to counts stored in PlayerPrefs. Prices and amounts are parallel arrays indexed by the
 * value each button passes in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Purchasegrenades : MonoBehaviour {

	[Header("MISSILES")]
	public GameObject Missilepopup;
	/// <summary>
	/// Missilesprices[i] pairs with AssignMissiles[i], so both must cover every index a button
	/// sends.
	/// </summary>
	public int[] Missilesprices;
	public int[] AssignMissiles;
	public Text Availabetext1;
	public Text Availabletext2;
	public Text AvailableMissilestext;
	public Text AvailableAirstriketext;

	[Header("AIR STRIKES")]
	public GameObject Airstrikepopup;
	public int[] Airstikeprices;
	public int[] AssignAirstrke;

	/// <summary>
	/// Closing both popups here also fills the cash and stock labels before the first frame.
	/// </summary>
	void Awake(){
		CloseMissilepoupup();
		CloseAirstrikepoupup();
	}
	public void PurchaseMissilessnow(int indexvalue){
		// When cash is short, nothing is spent or added, but the labels still refresh. For
		// example, cash 500 and price 300 leaves 200 and adds AssignMissiles at that index to the
		// stored count.
		if(Upgradepage.CheckCash()>=Missilesprices[indexvalue]){
			Upgradepage.Deductcash(Missilesprices[indexvalue]);
			PlayerPrefs.SetInt(Upgradepage.Totalavailablemissiles,PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles)+AssignMissiles[indexvalue]);
		}
		Availabetext1.text = Upgradepage.CheckCash().ToString();
		AvailableMissilestext.text = (PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles).ToString());
		// The Upgradepage refresh runs only when an instance exists in the scene.
		if(Upgradepage.Obj){
			Upgradepage.Obj.CheckCashfunc();
		}
	}

	public void OpenMissilepoupup(){
		Availabetext1.text = Upgradepage.CheckCash().ToString();
		AvailableMissilestext.text = (PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles).ToString());
		Missilepopup.SetActive(true);
	}

	public void CloseMissilepoupup(){
		Missilepopup.SetActive(false);
		Availabetext1.text = Upgradepage.CheckCash().ToString();
		AvailableMissilestext.text = (PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles).ToString());
	}



	/// <summary>
	/// Follows the missile flow, using the air strike arrays, PlayerPrefs key and labels.
	/// </summary>
	public void PurchaseAirstrikenow(int indexvalue){
		if(Upgradepage.CheckCash()>=Airstikeprices[indexvalue]){
			Upgradepage.Deductcash(Airstikeprices[indexvalue]);
			PlayerPrefs.SetInt(Upgradepage.Totalavailableairstrikes,PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes)+AssignAirstrke[indexvalue]);
		}
		Availabletext2.text = Upgradepage.CheckCash().ToString();
		AvailableAirstriketext.text = (PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes).ToString());
	if(Upgradepage.Obj){
			Upgradepage.Obj.CheckCashfunc();
		}
	}

	public void CloseAirstrikepoupup(){
		Debug.Log("Exists... in ...this...");
		Airstrikepopup.SetActive(false);
		Availabletext2.text = Upgradepage.CheckCash().ToString();
		AvailableAirstriketext.text = (PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes).ToString());
	}
	public void OpenAirstrikepoupup(){
		Availabletext2.text = Upgradepage.CheckCash().ToString();
		AvailableAirstriketext.text = (PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes).ToString());
		Airstrikepopup.SetActive(true);
	}
}
