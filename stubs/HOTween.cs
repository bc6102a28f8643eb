// Small working replacement for the HOTween tween library: only HOTween.To of a Vector3 property,
// moved linearly (no easing, no callbacks, no sequences). The tweens are advanced once a frame by an
// updater object of their own that the frame step runs like any other behaviour.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween {

	public static class HOTween {
		static List<Tween> tweens = new List<Tween>();
		static GameObject updater;

		// Moves target's property from its current value to endValue over duration seconds; a tween of
		// the same target and property that is still running is replaced.
		public static void To(object target, float duration, string property, Vector3 endValue) {
			if (updater == null || !GameObject.scene.Contains(updater)) {
				tweens.Clear();
				updater = new GameObject("HOTween");
				updater.AddComponent<TweenUpdater>();
			}
			PropertyInfo p = target.GetType().GetProperty(property);
			tweens.RemoveAll(t => t.target == target && t.property == p);
			tweens.Add(new Tween { target = target, property = p, from = (Vector3)p.GetValue(target), to = endValue, duration = duration });
		}

		internal static void step(float deltaTime) {
			foreach (Tween t in tweens.ToArray()) {
				t.elapsed += deltaTime;
				float k = Mathf.Min(1, t.elapsed / t.duration);
				t.property.SetValue(t.target, t.from + (t.to - t.from) * k);
				if (k >= 1) tweens.Remove(t);
			}
		}
	}
}

namespace Holoville.HOTween.Core {

	public class Tween {
		public object target;
		public PropertyInfo property;
		public Vector3 from, to;
		public float duration, elapsed;
	}

	public class TweenUpdater : MonoBehaviour {
		void Update() { Holoville.HOTween.HOTween.step(Time.deltaTime); }
	}
}
