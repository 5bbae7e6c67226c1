// Stand-in for Prime31 ZestKit's ZestKitExtensions, written for this project: tweens of a transform's values and a material's alpha, from their current values.
using UnityEngine;

namespace Prime31.ZestKit
{
	public static class ZestKitExtensions
	{
		static Vector3 LerpVector3(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		public static ITween<Vector3> ZKpositionTo(this Transform self, Vector3 to, float duration = 0.3f)
		{
			return new Tween<Vector3>(self, () => self.position, v => self.position = v, LerpVector3, null, to, duration);
		}

		public static ITween<Vector3> ZKlocalPositionTo(this Transform self, Vector3 to, float duration = 0.3f)
		{
			return new Tween<Vector3>(self, () => self.localPosition, v => self.localPosition = v, LerpVector3, null, to, duration);
		}

		/// <summary>Euler angles move straight from the current ones to the given ones (no shortest-way wrapping), as in ZestKit.</summary>
		public static ITween<Vector3> ZKlocalEulersTo(this Transform self, Vector3 to, float duration = 0.3f)
		{
			return new Tween<Vector3>(self, () => self.localEulerAngles, v => self.localEulerAngles = v, LerpVector3, null, to, duration);
		}

		public static ITween<Vector3> ZKlocalScaleTo(this Transform self, Vector3 to, float duration = 0.3f)
		{
			return new Tween<Vector3>(self, () => self.localScale, v => self.localScale = v, LerpVector3, null, to, duration);
		}

		/// <summary>Tweens the alpha of the material's colour property (by default "_Color", the main colour).</summary>
		public static ITween<float> ZKalphaTo(this Material self, float to, float duration = 0.3f, string propertyName = "_Color")
		{
			return new Tween<float>(self,
				() => self.GetColor(propertyName).a,
				v => { Color c = self.GetColor(propertyName); c.a = v; self.SetColor(propertyName, c); },
				PropertyTweens.LerpFloat, null, to, duration);
		}
	}
}
