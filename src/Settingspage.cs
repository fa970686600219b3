/*
 * A settings popup that mutes or unmutes all game audio through the static IsMute flag and the
 * global AudioListener volume, and shows a matching sound icon. It hides itself in Awake, opens
 * through Settingsup and closes one second after Closepopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settingspage : MonoBehaviour {

    public Animator Setanim;
    public static bool IsMute;
    public static Settingspage Obj=null;
    public GameObject Soundon;
    public GameObject Soundoff;
  
    void Awake()
    {
        Obj = this;
        gameObject.SetActive(false);
    }
	// Use this for initialization
	void Start () {

    }
    public void Soundonfunc()
    {
        IsMute = false;
        CheckSoundStatus();
        AudioListener.volume = 1f;
    }
    public void Soundofffunc()
    {
        IsMute = true;
        AudioListener.volume = 0f;
        CheckSoundStatus();
    }
    void CheckSoundStatus()
    {
        // Both icons are cleared first so only one ends up visible. When muted, Soundon shows,
        // otherwise Soundoff. The button sound plays on every call, including when the popup
        // opens.
        Soundoff.SetActive(false);
        Soundon.SetActive(false);
        if (IsMute)
        {
            Soundon.SetActive(true);
          
        }
        else
        {
            Soundoff.SetActive(true);
        }
        Menupage.Playbuttonsound();
    }
    public void Settingsup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        CheckSoundStatus();
    }
    public void SettingsDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();
        Menupage.Playbuttonsound();
    }
    public void ShowMenunow()
    {
        SettingsDown();
    }
    public void Closepopup()
    {
        Menupage.Showfadeobj();
        // The Setout trigger is set before this call, and the one-second delay gives it time to
        // play before the object is deactivated.
        Invoke("Disablenow", 1f); 
    }
    void Disablenow()
    {
        gameObject.SetActive(false);
    }
}
