// Stand-in for NGUI's UICenterOnChild, written for this project: holds the onCenter callback a drag that centres a child would call (no drags happen here).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	[System.NonSerialized] public OnCenterCallback onCenter;
}
