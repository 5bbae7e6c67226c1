/*
 * Standings board marker for one vehicle: setup stores the shared list of slot transforms and
 * copies the car's number and colours. Every one to two seconds at random, Update reads the
 * racer's standing and tweens the icon to the matching slot if it changed; enabling snaps it there
 * without a tween.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31.ZestKit;

public class standingIcon : MonoBehaviour 
{
	public UILabel numberLabel;
	public UISprite boxSprite;
	
	VehicleController vc;
	public int gridId;
	
	bool isSetup;
	Transform t;
	int currentStanding;
	float timeout;
	
	List<Transform> standings = new List<Transform>();

	public void setup(VehicleController _vc, List<Transform> Standings)
	{
		t = transform;
		vc = _vc;
		gridId = vc.racer.driver.gridId;
		standings = Standings;
		
		numberLabel.text = vc.racer.driver.cosmeticInfo.number.GetText();
		numberLabel.color = vc.racer.driver.cosmeticInfo.number.fillColor;
		numberLabel.effectColor = vc.racer.driver.cosmeticInfo.number.innerColor;
		boxSprite.color = vc.racer.driver.cosmeticInfo.bodyColor;
		
		isSetup = true;
	}
	
	void OnEnable()
	{
		if(isSetup) moveTo(vc.racer.standing, false);	
	}
	
	void Update()
	{
		if(isSetup == true)
		{
			float newTime = Time.time;
			if(newTime > timeout)
			{
				timeout = newTime + Random.Range(1f, 2f);
				int newStanding = vc.racer.standing;
				if(currentStanding != newStanding)
				{
					moveTo(newStanding, true);
				}
				
				currentStanding = newStanding;			
			}															
		}
	}


    public void moveTo(int standing, bool animated)
    {
		// Only standings 1 to 8 move the icon, to slot standing - 1 (standing 3 uses index 2); any
		// other value leaves it in place.
		if(standing > 0 && standing < 9)
		{
			Vector3 pos = standings[standing - 1].position;
			pos.y -= 0.1f;
			
			if(animated == true)
	            transform.ZKpositionTo(pos, 1f).start();
			else
				t.position = pos;
		}
    }
}
