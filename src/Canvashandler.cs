/*
 * Ties the Canvas, GraphicRaycaster and CanvasScaler to the object's active state, turning all
 * three on when it is enabled and off when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvashandler : MonoBehaviour {
	void OnEnable () {
		GetComponent<Canvas>().enabled = true;
		GetComponent<GraphicRaycaster>().enabled = true;
		GetComponent<CanvasScaler>().enabled = true;
	}
	void OnDisable () {
		GetComponent<Canvas>().enabled = false;
		GetComponent<GraphicRaycaster>().enabled = false;
		GetComponent<CanvasScaler>().enabled = false;
	}
}
