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

        vc.EmitSparks(speed, collision);
    }

    void TakeDamage(float speed, Collision collision) {
        if (!isActive) {
            return;
        }

        float multiplier = GameManager.Instance.getTrackDamageMultiplier();
        float maxDamage = GameManager.Instance.getTrackMaxDamage();
        if (speed <= minImpactSpeed) {
            return;
        }

        int panel = NearestPanel(collision.contacts[0].point);

        VehicleData.DamageInfo info = vehicle.damageSettings[panel];
        float damage = (speed - minImpactSpeed) * damagePerSpeed * multiplier;
        damage = Mathf.Min(damage, maxDamage * info.maxHealth);
        info.cachedHealth = Mathf.Max(0f, info.cachedHealth - damage);

        ShowPanel(panel);
    }

    /// <summary>
    /// The panel whose trigger is nearest the point.
    /// </summary>
    int NearestPanel(Vector3 point) {
        int nearest = 0;
        float best = Mathf.Infinity;
        for (int i = 0; i < vc.model.damagePanels.Count; i++) {
            Collider trigger = vc.model.damagePanels[i].trigger;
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

        // The menu car's damage controller is a child object without a VehicleController.
        if (vc != null) {
            VehicleModel.DamagePanel part = vc.model.damagePanels[index];
            part.normalPart.SetActive(!damaged);
            part.damagedPart.SetActive(damaged);
        }

        if (mode == VehicleMode.player) {
            GameManager.Instance.HUD.damageMeter.SetPanel(index, info.cachedHealth, info.maxHealth);
        }
    }
}
