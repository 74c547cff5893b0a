// Stand-in for DOTween (DG.Tweening): tweens that take their start value when they start and advance with the engine's frames in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback ();

	public enum Ease { OutQuad, Linear, InQuad, OutBack, InOutElastic }

	public enum LoopType { Restart, Yoyo }

	public class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal Func<Action<float>> begin;
		internal Action<float> apply;
		internal TweenCallback onStart, onComplete;
		internal bool started, done;

		internal virtual float Length { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		/// <summary>Moves the tween to the given time since it was created; true once it is complete.</summary>
		internal virtual bool To (float time)
		{
			if (done)
				return true;
			if (time < delay)
				return false;
			if (!started)
			{
				started = true;
				apply = begin ();
				onStart?.Invoke ();
			}
			float p = time - delay;
			if (loops >= 0 && p >= duration * loops - 1e-5f)
			{
				apply (loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
				return Complete ();
			}
			int loop = (int)(p / duration);
			float t = p / duration - loop;
			apply (Eval (loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t));
			return false;
		}

		internal bool Complete ()
		{
			done = true;
			onComplete?.Invoke ();
			return true;
		}

		float Eval (float t)
		{
			switch (ease)
			{
			case Ease.Linear:
				return t;
			case Ease.InQuad:
				return t * t;
			case Ease.OutBack:
				return (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f) + 1;
			case Ease.InOutElastic:
				if (t <= 0 || t >= 1)
					return t;
				t = t * 2 - 1;
				float wave = (float)Math.Sin ((t - 0.1125f) * 2 * Math.PI / 0.45f);
				return t < 0 ? -0.5f * (float)Math.Pow (2, 10 * t) * wave : 0.5f * (float)Math.Pow (2, -10 * t) * wave + 1;
			default:
				return t * (2 - t);
			}
		}
	}

	public class Sequence : Tween
	{
		readonly List<(float start, Tween tween)> items = new List<(float, Tween)> ();
		float end, lastStart;

		internal override float Length { get { return end; } }

		public Sequence Append (Tween t)
		{
			lastStart = end;
			return Join (t);
		}

		public Sequence Join (Tween t)
		{
			DOTween.tweens.Remove (t);
			items.Add ((lastStart, t));
			end = Math.Max (end, lastStart + t.Length);
			return this;
		}

		internal override bool To (float time)
		{
			if (done)
				return true;
			if (!started)
			{
				started = true;
				onStart?.Invoke ();
			}
			bool all = true;
			foreach (var item in items.ToArray ())
				all &= time >= item.start && item.tween.To (time - item.start);
			return all && time >= end - 1e-5f && Complete ();
		}
	}

	public static class DOTween
	{
		internal static List<Tween> tweens = new List<Tween> ();

		internal static Tween Add (object target, float duration, Func<Action<float>> begin)
		{
			var t = new Tween { target = target, duration = duration, begin = begin };
			tweens.Add (t);
			return t;
		}

		public static Tween To (Func<Color> getter, Action<Color> setter, Color endValue, float duration)
		{
			return Add (null, duration, () => {
				Color a = getter ();
				return k => setter (a + (endValue - a) * k);
			});
		}

		public static Sequence Sequence ()
		{
			var s = new Sequence ();
			tweens.Add (s);
			return s;
		}

		/// <summary>Stops the target's tweens where they are, without completing them.</summary>
		public static int Kill (object target, bool complete = false)
		{
			// The complete argument is ignored in this stub, so tweens always stop where they are;
			// DOTween completes them first when it is true.
			return tweens.RemoveAll (t => t.target == target);
		}

		internal static void Step (float dt)
		{
			foreach (Tween t in tweens.ToArray ())
			{
				if (!tweens.Contains (t))
					continue;
				if (t.target is UnityEngine.Object o && o == null)
				{
					tweens.Remove (t);
					continue;
				}
				t.elapsed += dt;
				if (t.To (t.elapsed))
					tweens.Remove (t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		static Tween Move (Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
		{
			return DOTween.Add (t, duration, () => {
				Vector3 a = get (), b = end (a);
				return k => set (a + (b - a) * k);
			});
		}

		/// <summary>
		/// The snapping argument is ignored in this stub, here and in the other move shortcuts;
		/// DOTween rounds the values to integers when it is true.
		/// </summary>
		public static Tween DOLocalMove (this Transform t, Vector3 to, float duration, bool snapping = false)
		{
			return Move (t, duration, () => t.localPosition, v => t.localPosition = v, a => to);
		}

		public static Tween DOLocalMoveX (this Transform t, float to, float duration, bool snapping = false)
		{
			return Move (t, duration, () => t.localPosition, v => t.localPosition = v, a => new Vector3 (to, a.y, a.z));
		}

		public static Tween DOMoveY (this Transform t, float to, float duration, bool snapping = false)
		{
			return Move (t, duration, () => t.position, v => t.position = v, a => new Vector3 (a.x, to, a.z));
		}

		public static Tween DOScale (this Transform t, Vector3 to, float duration)
		{
			return Move (t, duration, () => t.localScale, v => t.localScale = v, a => to);
		}

		public static Tween DOScaleX (this Transform t, float to, float duration)
		{
			return Move (t, duration, () => t.localScale, v => t.localScale = v, a => new Vector3 (to, a.y, a.z));
		}

		/// <summary>Shakes around the start position with a fading random offset, and ends where it began.</summary>
		public static Tween DOShakePosition (this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
		{
			// Only strength is used, fading linearly with a new random offset each frame; vibrato
			// and randomness are ignored here, while DOTween uses them for the number and
			// direction of the shakes.
			return DOTween.Add (t, duration, () => {
				Vector3 a = t.position;
				return k => t.position = k >= 1 ? a : a + new Vector3 (Offset (), Offset (), 0) * (strength * (1 - k));
			});
		}

		static float Offset () { return (float)(UnityEngine.Engine.random.NextDouble () * 2 - 1); }

		public static T SetEase<T> (this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T> (this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnStart<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
