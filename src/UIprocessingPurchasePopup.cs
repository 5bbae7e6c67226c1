/*
 * Shows purchase progress. Open shows the connecting state with an animated "PROCESSING" label
 * driven by the DotDotDot coroutine. SetAsCancelled stops the animation, shows the failure text
 * and enables the close button. The float overload shows the connecting state first and switches
 * to cancelled after the given delay.
 */
using UnityEngine;
using System.Collections;

public class UIprocessingPurchasePopup : MonoBehaviour
{
    public UILabel connectingLabel;
    public UILabel failedLabel;
    public UILabel messageLabel;

    public UIButton closeBtn;
	
	public void Open(){
		this.gameObject.SetActive(true);

        SetAsConnecting();
	}

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void SetAsConnecting()
    {
        connectingLabel.alpha = 1f;
        failedLabel.alpha = 0f;
        messageLabel.text = string.Empty;
        closeBtn.isEnabled = false;

        // Unity cannot start coroutines on an inactive GameObject, hence the check. Stopping first
        // keeps a single dot loop running.
        if (this.gameObject.activeInHierarchy)
        {
            StopCoroutine("DotDotDot");
            StartCoroutine("DotDotDot");
        }
    }

    public void SetAsCancelled()
    {
        // The string form stops only coroutines started by name, which is how DotDotDot is
        // started.
        StopCoroutine("DotDotDot");
        connectingLabel.alpha = 0f;
        failedLabel.alpha = 1f;
        messageLabel.text = "YOUR PAYMENT WAS CANCELLED BEFORE IT WAS COMPLETED.";
        closeBtn.isEnabled = true;
    }

    public void SetAsCancelled(float delay)
    {
        this.gameObject.SetActive(true);
        SetAsConnecting();
        StartCoroutine("delayedCancel",delay);
    }

    IEnumerator delayedCancel(float delay)
    {
        yield return new WaitForSeconds(delay);

        // If the popup was hidden during the wait, the cancelled state is not applied.
        if(this.gameObject.activeInHierarchy)
            SetAsCancelled();
    }

    /// <summary>
    /// Cycles four texts every 0.4 s, a full loop taking 1.6 s, until stopped.
    /// </summary>
    IEnumerator DotDotDot()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.4f);
            connectingLabel.text = "PROCESSING";
            yield return new WaitForSeconds(0.4f);
            connectingLabel.text = "PROCESSING.";
            yield return new WaitForSeconds(0.4f);
            connectingLabel.text = "PROCESSING..";
            yield return new WaitForSeconds(0.4f);
            connectingLabel.text = "PROCESSING...";
        }
    }

    public void OnCloseBtn()
    {
        Close();
    }
}
