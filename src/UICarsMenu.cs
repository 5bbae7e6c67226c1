using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// My cars: one item per car of VehicleDatabase.vehicles beside the showroom car. Choosing an
/// owned car makes it the player's car; choosing another previews it and offers it for sale.
/// </summary>
public class UICarsMenu : UIbaseclass
{
    public GameObject itemPrefab;
    public Transform list;
    public float spacing = 180;

    public UIUpgradesPreview upgradesPreview;
    public UIMyCarsConfirmPopup confirmPopup;

    List<UICarMenuItem> items = new List<UICarMenuItem>();

    // The car shown in the showroom, and offered by the confirm popup.
    VehicleData selectedVehicle;

    static GameManager gm { get { return GameManager.Instance; } }

    void Update()
    {
        // Escape acts as Home unless the buy-cash screen is showing on top.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!gm.buyCash.gameObject.activeInHierarchy)
            {
                OnHomeButton();
            }
        }
    }

    public override void Open()
    {
        // Items are built on the first Open only; the vehicle list does not change afterwards.
        if (items.Count == 0)
        {
            BuildList();
        }

        gm.header.Refresh();
        gm.menuCar.OpenAsCarsMenu();
        NGUITools.SetActive(gameObject, true);
        confirmPopup.Close();

        selectedVehicle = gm.playerSettings.vehicle;
        upgradesPreview.Refresh(selectedVehicle);
        Refresh();
    }

    /// <summary>
    /// A car previewed but not bought is swapped back for the player's own car, so the other
    /// garage screens show the right one.
    /// </summary>
    public override void Close()
    {
        confirmPopup.Close();

        if (selectedVehicle != gm.playerSettings.vehicle)
        {
            gm.menuCar.Reload();
        }

        gm.menuCar.Close();
        NGUITools.SetActive(gameObject, false);
    }

    public void OnHomeButton()
    {
        Close();
        gm.mainmenu.Open();
    }

    void BuildList()
    {
        List<VehicleData> vehicles = VehicleDatabase.Instance.vehicles;

        for (int i = 0; i < vehicles.Count; i++)
        {
            GameObject itemObj = GameObject.Instantiate(itemPrefab);
            itemObj.name = i.ToString("00") + " - " + vehicles[i].name;
            itemObj.transform.parent = list;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localRotation = Quaternion.identity;
            // Items are laid out top to bottom in database order.
            itemObj.transform.localPosition = Vector3.down * i * spacing;
            itemObj.SetActive(true);

            UICarMenuItem item = itemObj.GetComponent<UICarMenuItem>();
            item.Init(vehicles[i]);
            items.Add(item);
        }
    }

    public void Refresh()
    {
        foreach (UICarMenuItem item in items)
        {
            item.Refresh();
        }
    }

    /// <summary>
    /// Shows the car with the player's paint for it and its upgrades. An owned car becomes the
    /// player's car at once; any other opens the confirm popup.
    /// </summary>
    public void SelectItem(UICarMenuItem item)
    {
        VehicleData vehicle = item.vehicle;
        int id = VehicleDatabase.Instance.vehicles.IndexOf(vehicle);

        selectedVehicle = vehicle;
        gm.menuCar.LoadVehicle(vehicle, gm.playerSettings.cachedCosmetics[id]);
        upgradesPreview.Refresh(vehicle);

        if (vehicle.purchased)
        {
            confirmPopup.Close();
            gm.playerSettings.SetVehicleById(id);
            gm.prefs.SaveGame();
            gm.header.Refresh();
        }
        else
        {
            confirmPopup.Open(vehicle);
        }
    }

    /// <summary>
    /// The confirm popup's Confirm. An in-app car goes to the store, which grants it through
    /// GameManager.OnPrototypeCarPurchased once paid; a cash car is paid from the credits.
    /// </summary>
    public void OnPopupConfirmation()
    {
        VehicleData vehicle = selectedVehicle;

        if (vehicle.priceType == VehicleData.PriceType.inAppPurchase)
        {
            PurchaseManager.Instance.RequestInAppPurchase(vehicle.purchaseItemId);
            return;
        }

        if (!vehicle.price.isAffordable())
        {
            return;
        }

        int id = VehicleDatabase.Instance.vehicles.IndexOf(vehicle);

        GameManager.credits -= vehicle.price;
        vehicle.purchased = true;
        vehicle.unlocked = true;
        // A new car starts with its default looks, as the other purchases give it.
        gm.playerSettings.cachedCosmetics[id] = vehicle.defaults.Clone();
        gm.playerSettings.SetVehicleById(id);
        gm.prefs.SaveGame();

        gm.menuCar.LoadVehicle(vehicle, gm.playerSettings.cosmeticInfo);
        upgradesPreview.Refresh(vehicle);
        Refresh();
        gm.header.Refresh();
    }

    /// <summary>
    /// GameManager has granted and selected the in-app car; the screen shows it if it is open.
    /// </summary>
    public void OnPrototypeCarPurchased()
    {
        Refresh();

        if (gameObject.activeInHierarchy)
        {
            selectedVehicle = gm.playerSettings.vehicle;
            gm.menuCar.LoadVehicle(selectedVehicle, gm.playerSettings.cosmeticInfo);
            upgradesPreview.Refresh(selectedVehicle);
            gm.header.Refresh();
        }
    }
}
