using UnityEngine;

/// <summary>
/// Body panel damage of the player's car (the game's copy of UnityCar's CarDamage). A hit harder
/// than minImpactSpeed takes health off the panel nearest the contact, scaled by the track and
/// mode's damage multiplier and capped per hit at its max damage (a fraction of the panel's
/// health). Health is kept in the car's VehicleData.DamageInfo.cachedHealth, which the repair shop
/// repairs, and shown on the HUD's damage meter.
/// </summary>
public class CarDamage : MonoBehaviour {

    /// <summary>
    /// Whether hits do damage; on for the player's car once set up.
    /// </summary>
    [HideInInspector]
    public bool isActive;

    /// <summary>
    /// Relative speeds at or below this do no damage.
    /// </summary>
    public float minImpactSpeed = 2f;
    /// <summary>
    /// Health taken per unit of speed above minImpactSpeed, before the multiplier.
    /// </summary>
    public float damagePerSpeed = 2f;
    /// <summary>
    /// Below this fraction of its health a panel shows its damaged part.
    /// </summary>
    public float damagedPartBelow = 0.5f;

    VehicleMode mode;
    VehicleData vehicle;
    VehicleController vc;

    public void Setup(VehicleMode mode, VehicleData vehicle) {
        this.mode = mode;
        this.vehicle = vehicle;
        vc = GetComponent<VehicleController>();

        isActive = (mode == VehicleMode.player);

        if (mode == VehicleMode.player || mode == VehicleMode.menus) {
            for (int i = 0; i < vehicle.damageSettings.Count; i++) {
                ShowPanel(i);
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        float speed = collision.relativeVelocity.magnitude;

        TakeDamage(speed, collision);

        if (vc != null && collision.contacts != null && collision.contacts.Length > 0) {
            vc.EmitSparks(speed, collision);
        }
    }

    void TakeDamage(float speed, Collision collision) {
        if (!isActive || mode != VehicleMode.player || vehicle == null || vehicle.damageSettings.Count == 0) {
            return;
        }

        float multiplier = GameManager.Instance.getTrackDamageMultiplier();
        float maxDamage = GameManager.Instance.getTrackMaxDamage();
        if (speed <= minImpactSpeed || multiplier <= 0f || maxDamage <= 0f) {
            return;
        }

        Vector3 point = collision.contacts != null && collision.contacts.Length > 0 ? collision.contacts[0].point : collision.gameObject.transform.position;
        int panel = NearestPanel(point);

        VehicleData.DamageInfo info = vehicle.damageSettings[panel];
        float damage = (speed - minImpactSpeed) * damagePerSpeed * multiplier;
        damage = Mathf.Min(damage, maxDamage * info.maxHealth);
        info.cachedHealth = Mathf.Max(0f, info.cachedHealth - damage);

        ShowPanel(panel);
    }

    /// <summary>
    /// The panel whose trigger is nearest the point; the first one when the model gives no triggers.
    /// </summary>
    int NearestPanel(Vector3 point) {
        int nearest = 0;
        if (vc == null || vc.model == null || vc.model.damagePanels == null) {
            return nearest;
        }

        float best = Mathf.Infinity;
        int count = Mathf.Min(vc.model.damagePanels.Count, vehicle.damageSettings.Count);
        for (int i = 0; i < count; i++) {
            Collider trigger = vc.model.damagePanels[i].trigger;
            if (trigger == null) {
                continue;
            }
            float d = (trigger.transform.position - point).sqrMagnitude;
            if (d < best) {
                best = d;
                nearest = i;
            }
        }
        return nearest;
    }

    /// <summary>
    /// Shows a panel's health on the model (normal or damaged part) and, for the player, on the HUD.
    /// </summary>
    void ShowPanel(int index) {
        VehicleData.DamageInfo info = vehicle.damageSettings[index];
        bool damaged = info.cachedHealth < info.maxHealth * damagedPartBelow;

        if (vc != null && vc.model != null && vc.model.damagePanels != null && index < vc.model.damagePanels.Count) {
            VehicleModel.DamagePanel part = vc.model.damagePanels[index];
            if (part.normalPart != null) {
                part.normalPart.SetActive(!damaged);
            }
            if (part.damagedPart != null) {
                part.damagedPart.SetActive(damaged);
            }
        }

        if (mode == VehicleMode.player && GameManager.Instance != null) {
            GameManager.Instance.HUD.damageMeter.SetPanel(index, info.cachedHealth, info.maxHealth);
        }
    }
}
