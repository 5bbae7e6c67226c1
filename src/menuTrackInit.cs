/*
 * On Awake, registers this object as the menu car's track.
 */
using UnityEngine;

public class menuTrackInit : MonoBehaviour 
{
	void Awake()
	{
		GameManager.Instance.menuCar.track = gameObject;	
	}
}
