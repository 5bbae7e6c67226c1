// Stand-in for Photon PUN's PhotonView (classic 1.x, global namespace), written for this project: the network-sync component the car prefab carries; with one local client there is nothing to sync.
using UnityEngine;

public class PhotonView : MonoBehaviour
{
}
