using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One car of the game: its menu texts, price, class, upgrades, damage panels, default looks and
/// the resources (model, textures) it loads. Its id is its index in VehicleDatabase.vehicles.
/// </summary>
[System.Serializable]
public class VehicleData
{
    public enum PriceType
    {
        cash,
        inAppPurchase,
    }

    /// <summary>
    /// One body panel; the panels are in the order of VehicleModel.damagePanels and of the repair
    /// shop items.
    /// </summary>
    [System.Serializable]
    public class DamageInfo
    {
        public float maxHealth = 100;
        public float cachedHealth = 100;
        public float maxMphLost;
        public int maxCost;

        /// <summary>
        /// Repairs the panel to full health.
        /// </summary>
        public void Reset()
        {
            cachedHealth = maxHealth;
        }
    }

    public string name;
    public string description;
    public string iconName;

    /// <summary>
    /// Index of the vehicle's class in VehicleDatabase.categories.
    /// </summary>
    public int categoryId;

    public int price;
    public PriceType priceType;
    /// <summary>
    /// For an in-app purchase car: the index of its product in PurchaseManager.items.
    /// </summary>
    public int purchaseItemId = -1;

    public bool purchased;
    public bool unlocked;

    public float gloss;
    public float aero;

    public List<Upgrade> upgrades = new List<Upgrade>();
    public List<DamageInfo> damageSettings = new List<DamageInfo>();
    public CosmeticData defaults = new CosmeticData();

    /// <summary>
    /// Advanced tuning sliders, 0 to 1 each: x is the front (upper) slider, y the rear (lower).
    /// </summary>
    public Vector2[] advTuningSlidersValues;

    // resource paths
    public string modelPath;
    public string bodyTexturePath;
    public string normalmapPath;

    [System.NonSerialized]
    Texture2D cachedRaceBodyTexture, cachedMenuBodyTexture, cachedRaceNormalmap, cachedMenuNormalmap;
    [System.NonSerialized]
    GameObject cachedModel;

    public VehicleCategoryData category
    {
        get { return VehicleDatabase.Instance.categories[categoryId]; }
    }

    public string GetPriceText()
    {
        if (priceType == PriceType.inAppPurchase)
        {
            // The store's price once its product data has loaded, a plain BUY before.
            GoogleSkuInfo product = PurchaseManager.Instance.items[purchaseItemId].cachedProduct;
            return product != null ? product.price : "BUY";
        }

        return "$" + price.ToString("N0");
    }

    /// <summary>
    /// Maps advanced tuning slider i to its physical values (x front, y rear) inside the ranges
    /// set in VehicleDatabase.
    /// </summary>
    public Vector2 AdvTuningParameters(int i)
    {
        VehicleDatabase database = VehicleDatabase.Instance;
        Vector2 front = database.advTuningFrontRanges[i];
        Vector2 rear = database.advTuningRearRanges[i];

        return new Vector2(
            Mathf.Lerp(front.x, front.y, advTuningSlidersValues[i].x),
            Mathf.Lerp(rear.x, rear.y, advTuningSlidersValues[i].y));
    }

    /// <summary>
    /// Race cars use the race texture ("_race"), the showroom the full one. Loaded once and kept
    /// until ClearCache.
    /// </summary>
    public Texture2D GetBodyTexture(bool race)
    {
        if (race)
        {
            if (cachedRaceBodyTexture == null) cachedRaceBodyTexture = Resources.Load<Texture2D>(bodyTexturePath + "_race");
            return cachedRaceBodyTexture;
        }

        if (cachedMenuBodyTexture == null) cachedMenuBodyTexture = Resources.Load<Texture2D>(bodyTexturePath);
        return cachedMenuBodyTexture;
    }

    public Texture2D GetNormalmap(bool race)
    {
        if (race)
        {
            if (cachedRaceNormalmap == null) cachedRaceNormalmap = Resources.Load<Texture2D>(normalmapPath + "_race");
            return cachedRaceNormalmap;
        }

        if (cachedMenuNormalmap == null) cachedMenuNormalmap = Resources.Load<Texture2D>(normalmapPath);
        return cachedMenuNormalmap;
    }

    /// <summary>
    /// Instantiates the car's model under the given object and returns its VehicleModel.
    /// </summary>
    public VehicleModel LoadModelOnGameObject(GameObject parent)
    {
        if (cachedModel == null) cachedModel = Resources.Load<GameObject>(modelPath);

        GameObject go = Object.Instantiate(cachedModel);
        go.name = name + " model";
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        return go.GetComponent<VehicleModel>();
    }

    /// <summary>
    /// Drops the loaded textures and model so Resources.UnloadUnusedAssets can free them.
    /// </summary>
    public void ClearCache()
    {
        cachedRaceBodyTexture = null;
        cachedMenuBodyTexture = null;
        cachedRaceNormalmap = null;
        cachedMenuNormalmap = null;
        cachedModel = null;
    }
}
