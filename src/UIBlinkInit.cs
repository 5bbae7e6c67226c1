/*
 * Resets the widget to full opacity and restarts its alpha tween every time the object is enabled.
 */
using UnityEngine;

public class UIBlinkInit : MonoBehaviour {
	
	UIWidget widget;
    TweenAlpha tween;
	
	void Awake () {
		widget = GetComponent<UIWidget>();
        tween = GetComponent<TweenAlpha>();
	}
	
	void OnEnable () {
        widget.alpha = 1;
        tween.ResetToBeginning();
	}
}
