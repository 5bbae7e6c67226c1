/*
 * Stages the player's car for menu screens by loading the vehicle model with gloss, cosmetics and
 * textures. It then places the rig, car and camera at fixed poses for the cars menu, paintshop or
 * repairs view. Each Open method raises the shadow distance to the menu value and reloads the
 * whole vehicle only when no model exists; otherwise it just reapplies cosmetics. Close restores
 * the race shadow distance. The other methods animate the camera and car between poses with
 * ZestKit tweens, including camera poses bookmarked per panel.
 */
using UnityEngine;
using Prime31.ZestKit;

[System.Serializable]
public class camBookmark
{
	[HideInInspector]
	public string name;
	public Vector3 camPos;
	public Vector3 camRot;
}

public class UIMenuCar : MonoBehaviour
{
	public GameManager gm;
	public VehicleController controller;

	public Transform vehicle;
	public Transform cam;
	public GameObject background;

	/// <summary>
	/// Deactivated by each Open method, but only when it is set.
	/// </summary>
	[HideInInspector]
	public GameObject track;

	public Vector3 TrackPos;
	public Vector3 TrackRot;

	public camBookmark[] panelBookmarks;

	/// <summary>
	/// controller.Init comes before Reload, because Reload works through controller.LoadVehicle.
	/// </summary>
	public void Init()
	{
		controller.Init();
		Reload();
	}

	public void Close()
	{
		QualitySettings.shadowDistance = GameManager.Instance.SHADOW_DIST_RACE;
		this.gameObject.SetActive(false);
	}

	public void Reload()
	{
		CosmeticData currCosmetic = GameManager.Instance.playerSettings.cosmeticInfo;
		VehicleData currVehicle = GameManager.Instance.playerSettings.vehicle;
		
		LoadVehicle(currVehicle, currCosmetic);
	}
	/// <summary>
	/// Reapplies cosmetics to the existing model without loading a new one.
	/// </summary>
	public void ReloadCosmetics()
	{

		controller.ApplyCosmetics(GameManager.Instance.playerSettings.cosmeticInfo);
	}

	/// <summary>
	/// Any earlier model is destroyed first so two models never stack. Then comes the layer, gloss,
	/// cosmetics and finally the body texture and normal map.
	/// </summary>
	public void LoadVehicle(VehicleData vehicle, CosmeticData cosmetic)
	{
		if(controller.model != null)
			GameObject.Destroy(controller.model.gameObject);
			
			
		controller.LoadVehicle(VehicleMode.menus, vehicle);
		controller.model.gameObject.SetLayerRecursively(14); // 14 is our vehicle preview layer
		
		controller.SetGlossLevel(vehicle.gloss);
		
		controller.ApplyCosmetics(cosmetic);
		
		
		
		Texture2D vehicleBodyTexture = vehicle.GetBodyTexture(false);
		Texture2D vehicleNormalmap = vehicle.GetNormalmap(false);

		controller.ApplyTextures(vehicleBodyTexture, vehicleNormalmap);




	}
	public void OpenAsCarsMenu()
	{
		QualitySettings.shadowDistance = GameManager.Instance.SHADOW_DIST_MENU;
		this.gameObject.SetActive(true);
		
		// A model that already exists only gets its cosmetics refreshed, so a changed vehicle does
		// not replace it here.
		if(controller.model == null)
		{
			Reload();
		}
		else ReloadCosmetics();
		
		background.SetActive(true);
		if(track != null)
		{
			track.SetActive(false);
		}
		
		
		// The rig is reset to the world origin so the local poses below land in the same place
		// every time.
		this.transform.position = Vector3.zero;
		this.transform.eulerAngles = Vector3.zero;
		
		
		vehicle.localPosition = new Vector3(1.46f, -0.77f, -1.11f);
		vehicle.localRotation = Quaternion.identity;
		
		cam.localPosition = new Vector3(-1463, 200, -48);
		cam.localRotation = Quaternion.Euler(new Vector3(6, 50, 0));
		
	}
	
	public void OpenAsPaintshop()
	{
		QualitySettings.shadowDistance = GameManager.Instance.SHADOW_DIST_MENU;
		this.gameObject.SetActive(true);
				
		if(controller.model == null)
		{
			Reload();
		}
		else ReloadCosmetics();
		
		background.SetActive(true);
		if(track != null)
			track.SetActive(false);
		
		this.transform.position = Vector3.zero;
		this.transform.eulerAngles = Vector3.zero;
		
		
		// The paintshop pose is also the target of ZoomOutPaintBooth and TweenToPaintshopSide, so
		// those return here.
		vehicle.localPosition = new Vector3(0, -0.2f, 0.15f);
		vehicle.localRotation = Quaternion.identity;
		
		cam.localPosition = new Vector3(0, 683, -697);
		cam.localRotation = Quaternion.Euler(new Vector3(20, 0, 0));
		

	}
	
	public void OpenAsRepairs()
	{
		QualitySettings.shadowDistance = GameManager.Instance.SHADOW_DIST_MENU;

		this.gameObject.SetActive(true);
		
		if(controller.model == null)
		{
			Reload();
		}
		else ReloadCosmetics();
		
		background.SetActive(true);
		
		if(track != null)
			track.SetActive(false);
		
		this.transform.position = Vector3.zero;
		this.transform.eulerAngles = Vector3.zero;
		
		
		// Uses the same camera pose as the paintshop, with the car set lower (-0.69 rather than
		// -0.2).
		vehicle.localPosition = new Vector3(0, -0.69f, 0.15f);
		vehicle.localRotation = Quaternion.identity;
		
		cam.localPosition = new Vector3(0, 683, -697);
		cam.localRotation = Quaternion.Euler(new Vector3(20, 0, 0));
		
	}
	
	/// <summary>
	/// i must be a valid index into panelBookmarks, or an IndexOutOfRangeException is thrown.
	/// Position and rotation tween separately, both over 0.3 seconds.
	/// </summary>
	public void SetViewToPanel(int i)
	{
		cam.ZKlocalPositionTo(panelBookmarks[i].camPos, 0.3f).start();
		cam.ZKlocalEulersTo(panelBookmarks[i].camRot, 0.3f).start();
	}
	
	/// <summary>
	/// Moves the camera closer and lower and shifts the car; ZoomOutPaintBooth reverses both to the
	/// paintshop pose.
	/// </summary>
	public void ZoomInPaintBooth()
	{
		cam.ZKlocalPositionTo(new Vector3(0, 320, -636), 0.3f).start();
		cam.ZKlocalEulersTo(new Vector3(9, 0, 0), 0.3f).start();
		
		
		vehicle.ZKlocalPositionTo(new Vector3(-0.2f, -0.6f, 0.15f), 0.3f).start();
		vehicle.ZKlocalEulersTo(new Vector3(0, 0, 0), 0.3f).start();
	}
	
	public void ZoomOutPaintBooth()
	{
		cam.ZKlocalPositionTo(new Vector3(0, 683, -697), 0.3f).start();
		cam.ZKlocalEulersTo(new Vector3(20, 0, 0), 0.3f).start();
		
		
		vehicle.ZKlocalPositionTo(new Vector3(0, -0.2f, 0.15f), 0.3f).start();
		vehicle.ZKlocalEulersTo(new Vector3(0, 0, 0), 0.3f).start();
	}
	
	
	
	/// <summary>
	/// Keeps the paintshop camera and turns the car -65 degrees about Y over one second.
	/// </summary>
	public void TweenToPaintshopHoodStickers()
	{
		cam.ZKlocalPositionTo(new Vector3(0, 683, -697), 1f).start();
		cam.ZKlocalEulersTo(new Vector3(20, 0, 0), 1f).start();
		
		
		vehicle.ZKlocalPositionTo(new Vector3(0, -0.2f, 0.15f), 1.0f).start();
		vehicle.ZKlocalEulersTo(new Vector3(0, -65, 0), 1.0f).start();
		
	}
	
	
	/// <summary>
	/// Returns the car to zero rotation at the paintshop pose, undoing
	/// TweenToPaintshopHoodStickers.
	/// </summary>
	public void TweenToPaintshopSide()
	{
		cam.ZKlocalPositionTo(new Vector3(0, 683, -697), 1f).start();
		cam.ZKlocalEulersTo(new Vector3(20, 0, 0), 1f).start();
		
		
		vehicle.ZKlocalPositionTo(new Vector3(0, -0.2f, 0.15f), 1.0f).start();
		vehicle.ZKlocalEulersTo(new Vector3(0, 0, 0), 1.0f).start();
		
	}
	
	
	
}
