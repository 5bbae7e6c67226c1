/*
 * Plays the alpha tween when enabled and rewinds it when disabled.
 */
using UnityEngine;

public class emptyWidget : MonoBehaviour 
{
	public TweenAlpha tweener;	
	
	void OnEnable()
	{
		tweener.Play(true);
	}
	
	void OnDisable()
	{
		tweener.ResetToBeginning();
	}
	
		
}
