/*
 * Shows a camera-facing billboard above another car with its race standing. A coroutine swaps the
 * texture cell to the current standing while the marker is visible. LateUpdate fades the marker
 * and scales it by squared distance to the camera.
 */
using UnityEngine;
using System.Collections;
using Prime31.ZestKit;

public class VehicleMarker : MonoBehaviour {
	
	Transform cam;
	VehicleController vc;
	bool visible = false;
	Transform t;
	Material mat;
	/// <summary>
	/// Texture offsets for a 3×3 atlas: standing 1 uses entry 0, so standing must be between 1 and
	/// 9.
	/// </summary>
	Vector2[] offsets = new Vector2[] {
			new Vector2(0, 1.667f),
			new Vector2(0.334f, 1.667f),
			new Vector2(0.667f, 1.667f),
			new Vector2(0, 1.334f),
			new Vector2(0.334f, 1.334f),
			new Vector2(0.667f, 1.334f),
			new Vector2(0, 1),
			new Vector2(0.334f, 1),
			new Vector2(0.667f, 1),
	};

	const float minSize = 1;
	const float maxSize = 2;
	const float sizeMultiplier = 0.0006f;
	/// <summary>
	/// Compared with the squared distance, so the marker is hidden beyond about 70.7 units.
	/// </summary>
	const float visibleRange = 5000;

	void Start () {
		cam = RaceCamera.Instance.transform;
		t = transform;
		vc = t.parent.GetComponent<VehicleController>();
		mat = GetComponentInChildren<Renderer>().material;
		StartCoroutine(UpdateStanding());
	}

	IEnumerator UpdateStanding()
	{
		// Starts fully transparent until LateUpdate fades it in.
		mat.color = new Color(1, 1, 1, 0);
		while(true)
		{
			if (visible)
			{
				mat.mainTextureOffset = offsets[vc.racer.standing - 1];
			}
			// Refreshes only every 0.3 seconds, not every frame.
			yield return Yielders.Get(0.3f);
		}
	}

	void LateUpdate () 
	{
		t.LookAt(cam);

		float sqrDist = (t.position - cam.position).sqrMagnitude;

		if (sqrDist > visibleRange && visible)
		{
			visible = false;
			mat.ZKalphaTo(0, 3).start(); 
		}
		else if (sqrDist < visibleRange - 2 && !visible)
		{
			visible = true;
			mat.ZKalphaTo(1, 3).start();
		}

		// At a squared distance of 1000 this gives 1.6; the size reaches the maximum of 2 at about
		// 1667.
		float size = 1 + (sqrDist * sizeMultiplier);
		size = Mathf.Clamp(size, minSize, maxSize);
		t.localScale = Vector3.one * size;
	}
}
