/*
 * Shows one vehicle category's class event inside the mode menu. SelectCategory finds the
 * category's track, marks that track as in class events mode with this category, and passes the
 * category to the single-player manager. It then writes icon, damage, prize and description
 * straight into UIModeMenu's fields. The race button, lock overlay and locked message follow
 * whether the category is unlocked. The four category buttons pass fixed indices 0 to 3 into the
 * vehicle database's category list.
 */
using UnityEngine;

public class UIModeMenuClassEvents : MonoBehaviour {
    public Transform[] photoPosNulls;

    public void SelectCategory(int Id)
    {
        VehicleCategoryData currentCat = VehicleDatabase.Instance.categories[Id];
        UIModeMenu modeMenu = GameManager.Instance.modeMenu;

        int trackId = currentCat.trackId;
        trackClass track = GameManager.Instance.tracks[trackId];

        SinglePlayerManager.Instance.vehicleCategory = currentCat;

        // Sets the menu's track id directly, so OnRaceBtn uses the category's track while the
        // class events entry is selected.
        modeMenu.selectedTrackId = trackId;
        track.spSelectedMode = SinglePlayerManager.Mode.classEvents;
        track.spSelectedCategory = currentCat;

        modeMenu.SetDetailIcon(currentCat.iconSpriteName, false);
        modeMenu.detailHeadingLabel.text = string.Empty;

        MovePhotoTo(Id);

        modeMenu.SetDamageMeter(currentCat.damageMeterSetting);
        modeMenu.SetPrizeText("$" + currentCat.GetPrize(1).ToString("N0"));

        modeMenu.detailDescriptionLabel.text = currentCat.description.ToUpper();

        if (currentCat.Unlocked())
        {
            modeMenu.RaceBtn.gameObject.SetActive(true);
            modeMenu.detailLockedTrackOverlay.SetActive(false);
            modeMenu.lockedMessageLabel.text = string.Empty;
        }
        else
        {
            modeMenu.RaceBtn.gameObject.SetActive(false);
            modeMenu.detailLockedTrackOverlay.SetActive(true);
            modeMenu.lockedMessageLabel.text = currentCat.lockedMessage.ToUpper();
        }
    }

    /// <summary>
    /// photoPosNulls is indexed by category id. The photo is parented to that anchor and zeroed
    /// locally, unlike SetPhotoPos, which places it by world position.
    /// </summary>
    private void MovePhotoTo(int Id)
    {
        UITexture photo = GameManager.Instance.modeMenu.photo;
        photo.transform.parent = photoPosNulls[Id];
        photo.transform.localPosition = Vector3.zero;
        photo.gameObject.SetActive(true);
        photo.ParentHasChanged();
    }

    public void OnRookieCupBtn()
    {
        SelectCategory(0);
    }

    public void OnGoldenEraBtn()
    {
        SelectCategory(1);
    }

    public void OnSuperTrucksBtn()
    {
        SelectCategory(2);
    }

    public void OnModernEraBtn()
    {
        SelectCategory(3);    
    }
}
