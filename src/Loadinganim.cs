/*
 * Loads the scene named in the static Levelname asynchronously each time this object is enabled,
 * and shows the progress as a fill bar and a percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loadinganim : MonoBehaviour {

	public static string Levelname = string.Empty;
	private AsyncOperation _async;
	public Image _ProgressBarSlider;
	public Text _Loadingnumbertext;
	
	void OnEnable()
	{
		_ProgressBarSlider.fillAmount = 0.0f;
		StartCoroutine(ieRequestToLoadNextScene());
	}

	void Update()
	{
		if(_async != null)
		{
		// Adding 0.1 offsets the reported progress, so progress 0.45 shows as a fill of 0.55 and
		// the text 55.
		_ProgressBarSlider.fillAmount = _async.progress + 0.1f;
		_Loadingnumbertext.text = string.Empty + (int)(_ProgressBarSlider.fillAmount*100.0f);
		}
	}

	IEnumerator ieRequestToLoadNextScene()
	{
		if(Levelname != string.Empty)
		{
			_async = SceneManager.LoadSceneAsync(Levelname);
			yield return _async;
		}
	}
}
