/*
 * Shows confetti with heavy emission for a winner or light emission for a loser, then hides and
 * clears it.
 */
using UnityEngine;

public class UIConfettiController : MonoBehaviour {

    public ParticleSystem particleSys;

    public void OpenAsWinner() {
        particleSys.emissionRate = 150;
        gameObject.SetActive(true);
    }

    public void OpenAsLoser() {
        particleSys.emissionRate = 10;
        gameObject.SetActive(true);
    }

    public void Close() {
        gameObject.SetActive(false);
        // Clearing removes leftover particles so the next open starts empty.
        particleSys.Clear();
    }
}
