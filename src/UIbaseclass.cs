/*
 * Base for UI panels, with virtual show and hide through NGUI plus helpers for gaps in race time.
 */
using UnityEngine;

public class UIbaseclass : MonoBehaviour 
{
	public Matchmaker matchmaker;

	public virtual void Open()
	{
		NGUITools.SetActive(this.gameObject, true);
	}
	
	public virtual void Close()
	{
		NGUITools.SetActive(this.gameObject, false);
	}

	public float TimeAheadSecondPlace(RacerInfo firstPlace, RacerInfo secondPlace)
	{
		// Positive when the leader is faster, e.g. 62.5 minus 60 gives 2.5.
		return  secondPlace.totalRaceTime - firstPlace.totalRaceTime;
	}

	public float TimeBehindLeader(RacerInfo firstPlace, RacerInfo racer)
	{
		// Leader minus racer, so a slower racer gives a negative result.
		return  firstPlace.totalRaceTime - racer.totalRaceTime;
	}
}
