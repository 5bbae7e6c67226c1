// Stand-in for NGUI's SpringPanel, written for this project: springs a panel to a local position, shifting its clip offset the other way.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	/// <summary>Starts (or retargets) the spring on the panel's object.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		// NGUI's spring: each millisecond closes 0.1% x strength of the gap, on unscaled time.
		float delta = Mathf.Min(Time.unscaledDeltaTime, 1f);
		float ms = Mathf.Round(delta * 1000f);
		float factor = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);

		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, factor);
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 clip = panel.clipOffset;
			clip.x -= after.x - before.x;
			clip.y -= after.y - before.y;
			panel.clipOffset = clip;
		}
	}
}
