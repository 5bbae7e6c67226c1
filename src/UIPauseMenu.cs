/*
 * Shows and hides the pause menu, fading the three HUD panels out by alpha while it is open.
 * Opening help swaps them: the help overlay and the HUD are visible and the pause panel is hidden,
 * and closing help restores the paused look. Resume and exit go straight to GameManager.
 */
using UnityEngine;

public class UIPauseMenu : MonoBehaviour
{
    public GameManager gm;
    public UIPanel panel;
    
    public void Open()
    {
        NGUITools.SetActive(gameObject, true);
        // The HUD is hidden by alpha, not deactivated, so Close only has to set the alpha back to
        // 1.
        GameManager.Instance.HUD.panel.alpha = 0f;
        GameManager.Instance.HUD.damageMeter.panel.alpha = 0f;
        GameManager.Instance.HUD.widgets.panel.alpha = 0f;
    }
    
    public void Close()
    {
        NGUITools.SetActive(gameObject, false);
        GameManager.Instance.HUD.panel.alpha = 1f;
        GameManager.Instance.HUD.damageMeter.panel.alpha = 1f;
        GameManager.Instance.HUD.widgets.panel.alpha = 1f;
    }

    public void onResumeButton()
    {
        GameManager.Instance.ResumeRace();
    }
    
    public void onExitButton()
    {
        GameManager.Instance.LeaveRace();
    }

    public void OnOpenHelp()
    {
        NGUITools.SetActive(GameManager.Instance.helpOverlay, true);
        GameManager.Instance.HUD.panel.alpha = 1f;
        GameManager.Instance.HUD.damageMeter.panel.alpha = 1f;
        GameManager.Instance.HUD.widgets.panel.alpha = 1f;
        // Only the alpha of the pause panel is changed, so it stays active behind the help
        // overlay.
        panel.alpha = 0f;
    }

    public void OnCloseHelp()
    {
        NGUITools.SetActive(GameManager.Instance.helpOverlay, false);
        GameManager.Instance.HUD.panel.alpha = 0f;
        GameManager.Instance.HUD.damageMeter.panel.alpha = 0f;
        GameManager.Instance.HUD.widgets.panel.alpha = 0f;
        panel.alpha = 1f;
    }
}
