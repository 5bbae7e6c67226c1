/*
 * Shows vehicle markers on a track minimap. Init sets the map sprite, finds the track's world
 * centre from the bounding box of RaceManager.DPs positions widened by padding, and clears old
 * icons. registerCar adds one icon per vehicle, RemoveCar finds one by grid id, and Update maps
 * each vehicle's world X and Z onto the sprite's local X and Y.
 */
using UnityEngine;
using System.Collections.Generic;

public class minimapWidget : MonoBehaviour 
{
    [System.Serializable]
    public class trackInfo
    {
        public string spriteName;
        public Vector2 spriteSize;
        public Vector2 scale;
    }

    const int interval = 4; //number of times HUD is updated before Minimap widget updates
    
    public GameObject iconPrefab;
    public Transform iconsContainer;
    public UISprite mapSprite;    

    public float padding = 20.0f;
    trackInfo track;
    int lastDepth;
    List<minimapIcon> icons = new List<minimapIcon>();
    Vector2 trackWorldCentre;
    Vector3 mapSpriteLocalCenter;
    int ticks;

    public void Init()
    {
        track = GameManager.Instance.track.minimap;

        mapSprite.spriteName = track.spriteName;
        mapSprite.height = Mathf.RoundToInt(track.spriteSize.y);
        mapSprite.width = Mathf.RoundToInt(track.spriteSize.x);
        
        mapSpriteLocalCenter = mapSprite.localCenter;

        //calculate track's centre point
        float minX = 99999f;
        float maxX = -99999f;
        float minZ = 99999f;
        float maxZ = -99999f;
        foreach (RaceManager.DPdata dp in RaceManager.Instance.DPs)
        {
            //find max X
            minX = Mathf.Min(minX, dp.pos.x - padding);
            maxX = Mathf.Max(maxX, dp.pos.x + padding);

            //find max Z
            minZ = Mathf.Min(minZ, dp.pos.z - padding);
            maxZ = Mathf.Max(maxZ, dp.pos.z + padding);
        }

        trackWorldCentre = new Vector2(
            (maxX + minX) / 2.0f,
            (maxZ + minZ) / 2.0f
        );

        ClearIcons();
    }

    public void registerCar(VehicleController vc)
    {
        minimapIcon icon = Instantiate(iconPrefab).GetComponent<minimapIcon>();
        icon.transform.parent = iconsContainer;
        icon.Setup(vc, lastDepth);
        icons.Add(icon);		
		
		// Each icon takes two depth levels below the previous one, starting at 0 after ClearIcons:
		// -1/-2, then -3/-4, and so on.
		lastDepth -= 2;
    }

    public void RemoveCar(int Id)
    {
        // Only the first icon with a matching grid id is removed.
        minimapIcon icon = icons.Find(x => x.gridId == Id);
        icons.Remove(icon);
        Destroy(icon.gameObject);
    }

     public void ClearIcons()
    {
        foreach (minimapIcon icon in icons)
        {
            Destroy(icon.gameObject);
        }
        icons.Clear();
		lastDepth = 0;
    }

    void Update()
    {
        // Icons move while ticks goes from 0 to 4; when it reaches 5, this branch resets it and
        // skips a frame, so they move on five of every six frames.
        if (ticks > minimapWidget.interval)
        {
            ticks = 0;
            return;
        }
        ticks++;

        for (int i = 0; i < icons.Count; i++)
        {
            Vector3 vehiclePos = icons[i].vc.transform.position;

            // Offset from the sprite centre and scaled per axis; for example, a centre x of 10,
            // scale 0.5 and a car at x 30 give centre.x + 10.
            icons[i].transform.localPosition = new Vector3
            (
                //calculate local X pos from vehicle's world X pos relative to world center
                mapSpriteLocalCenter.x + ((vehiclePos.x - trackWorldCentre.x) * track.scale.x),

                //calculate local Y pos from vehicle's world Z pos relative to world center
                mapSpriteLocalCenter.y + ((vehiclePos.z - trackWorldCentre.y) * track.scale.y),
                
                //calculate Z
                -1.0f
            );           
        }
    }
}
