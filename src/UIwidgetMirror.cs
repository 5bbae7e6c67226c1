/*
 * Keeps a mirror camera active exactly while this widget is active, starting at Init.
 */
using UnityEngine;

public class UIwidgetMirror : MonoBehaviour 
{
	GameObject cam;
	
	public void Init(GameObject _cam)
	{
		cam = _cam;
		cam.SetActive(gameObject.activeInHierarchy);
	}
	
	void OnEnable()
	{
		if(cam != null) cam.SetActive(true);
	}
	
	void OnDisable()
	{
		if(cam != null) cam.SetActive(false);
	}	
}
