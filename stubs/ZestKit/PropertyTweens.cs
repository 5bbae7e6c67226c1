// Stand-in for Prime31 ZestKit's PropertyTweens, written for this project (with the game's from argument and extension form): tweens a float property found by name.
using System;
using System.Reflection;

namespace Prime31.ZestKit
{
	public static class PropertyTweens
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Tweens the float property named propertyName of self, e.g. a panel's "alpha", from from to to.</summary>
		public static ITween<float> floatPropertyTo(this object self, string propertyName, float from, float to, float duration)
		{
			PropertyInfo prop = self.GetType().GetProperty(propertyName, Flags);
			if (prop == null || prop.PropertyType != typeof(float))
				throw new ArgumentException("no float property " + propertyName + " on " + self.GetType().Name);
			return new Tween<float>(self, () => (float)prop.GetValue(self, null), v => prop.SetValue(self, v, null), LerpFloat, from, to, duration);
		}

		internal static float LerpFloat(float a, float b, float t)
		{
			return a + (b - a) * t;
		}
	}
}
