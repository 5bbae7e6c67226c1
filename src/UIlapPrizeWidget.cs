/*
 * Shows the bonus for the latest completed lap: the last entry of lapStandings is the player's
 * standing, converted to cash and shown in that lap's item.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIlapPrizeWidget : UIbaseclass
{
    public UIlapPrizeItem[] items;


    public void Refresh(List<int> lapStandings)
    {
        int lapsComplete = lapStandings.Count;

        if (lapsComplete > 0)
        {
            // Example: after 3 laps, lapStandings[2] sets items[2]; earlier items keep their
            // values until Reset.
            int playerStanding = lapStandings[lapsComplete-1];
            int cash = GameManager.Instance.multiplayer.GetLapBonusCash(playerStanding);
            items[lapsComplete-1].SetPrize(cash);
        }
    }

    public void Reset()
    {
        foreach (UIlapPrizeItem item in items)
            item.Clear();
    }

}
