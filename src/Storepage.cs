/*
 * A store popup with the same open and close pattern as the settings popup. It hides itself in
 * Awake, and on opening it refreshes the cash label from Upgradepage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storepage : MonoBehaviour {

    public static Storepage Obj;
    public Animator Setanim;
    public static bool IsMute;
    public Text Availablecashtext;
    void Awake()
    {
        Obj = this;
        gameObject.SetActive(false);
    }
	// Use this for initialization
	void Start () {
   
    }

    public void Storeup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        CheckCash();
    }
    public void StoreDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();     
    }
    public void Showupgradenow()
    {
        StoreDown();
        // The upgrade popup opens half a second later through Invoke, while this popup's
        // one-second close is still pending.
        Upgradepage.Obj.Invoke("Upgradeup",0.5f);
        Menupage.Playbuttonsound();
        
    }
    public void Closepopup()
    {
        Menupage.Showfadeobj();
        Invoke("Disablenow", 1f);
    }
    void Disablenow()
    {
        gameObject.SetActive(false);
    }

    void CheckCash()
    {
        Availablecashtext.text = Upgradepage.CheckCash().ToString();
    }
}
