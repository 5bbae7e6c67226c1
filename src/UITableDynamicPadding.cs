/*
 * Sets a table's horizontal padding in proportion to a reference transform's x scale. It does this
 * on enable and, in the editor too, whenever repositionNow is ticked.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITableDynamicPadding : MonoBehaviour {

	public UITable table;
	public Transform measurement;
	public bool repositionNow;
	public float padding = 0.1f;

	private void Reposition() {
		// With padding 0.1 and an x scale of 2000, padding.x becomes 0.02.
		table.padding.x = padding * measurement.localScale.x * 0.0001f;
		table.repositionNow = true;
	}

	private void OnEnable() {
		Reposition();
	}

	private void LateUpdate() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}
}
