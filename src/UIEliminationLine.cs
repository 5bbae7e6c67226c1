/*
 * Moves the line to a stored local position chosen by round index.
 */
using UnityEngine;

public class UIEliminationLine : MonoBehaviour {
	public Vector3[] positions;

	public void MoveTo(int index)
	{
		transform.localPosition = positions[index];
	}
}
