/*
 * Runs the level selection page. Awake registers the static Obj and hides the page.
 * Missionselectionup switches the shared background and music and shows a lock or an unlock for
 * each level, based on the unlocked count saved in PlayerPrefs. It then scrolls toward the latest
 * unlocked level. Clicking an unlocked level records it and moves to the upgrade page; clicking a
 * locked one starts purchase item 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;

public class Missionselectionpage : MonoBehaviour {

	public static Missionselectionpage Obj;
	public Animator Setanim;
	public GameObject Levelscontainer;
	public GameObject Unlockallchallenges;

	public List<GameObject> Totallocks;
	public List<GameObject> Totalunlocks;

	public Scrollbar _scrollrectref;

	public GameObject Levelset1;
	public GameObject Levelset2;
	public GameObject Levelset3;



	public Color Colorvalue;

	void Awake(){
		Obj=this;
		// Obj is set before hiding, so other pages can call this page while it is inactive.
		this.gameObject.SetActive(false);
	}

	public void Missionselectionup(){
		Menupage.Obj.Bgimage.gameObject.SetActive(true);
		Menupage.Obj.Bgimage.sprite=Menupage.Obj.Levelsbg;
		Menupage.Obj.BganimStatus(false,Colorvalue);
		this.gameObject.SetActive(true);
		Setanim.SetTrigger("Setin");
		CheckAllLevels();
		Menupage.Obj.AudiosourceMenu.mute=true;
		Menupage.Obj.Selectionaudiosource.mute=false;
		// For example, 5 unlocked levels give a scroll value of 0.5. With one or none unlocked,
		// the scroll position is left unchanged.
		if(PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)>1){
			_scrollrectref.value=PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)/10f;
		}
		if(AdManager.instance){
			AdManager.instance.RunActions(AdManager.PageType.LvlSelection,UIcontrol.Levelselected,0);
		}
	}
	public void CheckAllLevels(){
		// Totalunlocks is indexed alongside Totallocks, so it must be at least as long.
		for(int i=0;i<Totallocks.Count;i++){
			Totallocks[i].SetActive(true);
			Totalunlocks[i].SetActive(false);
			// Indices are zero-based. With 3 unlocked, levels 0, 1 and 2 show as open.
			if(i<PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)){
				Totallocks[i].SetActive(false);
				Totalunlocks[i].SetActive(true);
			}
		}
	}
	public void MissionselectionDown(){
		Setanim.SetTrigger("Setout");
		Closepopup();
	}
	public void Challengeclicked(int Number){
		if(Number<PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)){
			// Buttons pass a zero-based index and Levelselected is one-based, so button 2 selects
			// level 3.
			UIcontrol.Levelselected=Number+1;
			// Makes a later Menupage.Start reopen this page.
			Menupage.IsFromChallengespage=true;
			ShowUpgradepage();
		}else{
			AdManager.instance.BuyItem(2,true,null);
		}
		Menupage.Playbuttonsound();
	}

	public void Loadinappnow(){
		AdManager.instance.BuyItem(2,true,null);
		Menupage.Playbuttonsound();
	}
	public void ShowUpgradepage(){
		MissionselectionDown();
		Upgradepage.Obj.Invoke("Upgradeup",0.5f);
		Menupage.Playbuttonsound();
	}
	public void ShowMenunow(){
		MissionselectionDown();
		Menupage.Obj.Invoke("Menupageup",0.5f);
		Menupage.Playbuttonsound();
	}
	/// <summary>
	/// Does the same as ShowMenunow.
	/// </summary>
	public void Showmodenow(){
		MissionselectionDown();
		Menupage.Obj.Invoke("Menupageup",0.5f);
		Menupage.Playbuttonsound();
	}
	public void Closepopup(){
		Menupage.Showfadeobj();
		Invoke("Disablenow",1f);
	}
	void Disablenow(){
		gameObject.SetActive(false);
	}
}
