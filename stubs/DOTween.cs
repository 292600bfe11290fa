// Stand-in for DOTween (DG.Tweening): a small working tween engine with the members this project
// calls. The engine's frame loop drives it through a MonoBehaviour made with the first tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, InQuad, InOutSine, OutBack, InBack }

	public enum LoopType { Restart, Yoyo }

	public class Tweener
	{
		internal Component target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		internal Vector3 start, end;
		internal float duration, delay, elapsed, strength;
		internal int loops = 1, vibrato;
		internal bool started, shake;
		internal object id;
		internal Ease ease = Ease.OutQuad;
		internal LoopType loopType;
		internal Action onStart, onComplete;

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public Tweener SetId(object id) { this.id = id; return this; }
		public Tweener OnStart(Action action) { onStart = action; return this; }
		public Tweener OnComplete(Action action) { onComplete = action; return this; }

		// Advances the tween; false once it has ended.
		internal bool Step(float deltaTime)
		{
			elapsed += deltaTime;
			float t = elapsed - delay;
			if (t < 0) {
				return true;
			}
			if (!started) {
				started = true;
				start = get();
				onStart?.Invoke();
			}
			int loop = (int)(t / duration);
			if (loops >= 0 && loop >= loops) {
				set(shake || (loopType == LoopType.Yoyo && loops % 2 == 0) ? start : end);
				onComplete?.Invoke();
				return false;
			}
			float f = t / duration - loop;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) {
				f = 1 - f;
			}
			// A shake swings around the start, vibrato times, by up to strength, dying down.
			set(shake ? start + Vector3.one * (strength * (1 - f) * ((int)(f * vibrato) % 2 == 0 ? 1 : -1)) : start * (1 - Evaluate(f)) + end * Evaluate(f));
			return true;
		}

		float Evaluate(float f) => ease switch {
			Ease.InQuad => f * f,
			Ease.InOutSine => (1 - MathF.Cos(MathF.PI * f)) / 2,
			Ease.OutBack => 1 + 2.70158f * MathF.Pow(f - 1, 3) + 1.70158f * MathF.Pow(f - 1, 2),
			Ease.InBack => 2.70158f * f * f * f - 1.70158f * f * f,
			_ => f * (2 - f)
		};
	}

	public static class ShortcutExtensions
	{
		class TweenDriver : MonoBehaviour
		{
			internal List<Tweener> tweens = new();

			void Update()
			{
				foreach (Tweener tween in tweens.ToArray()) {
					if (tweens.Contains(tween) && !tween.Step(Time.deltaTime)) {
						tweens.Remove(tween);
					}
				}
			}
		}

		static TweenDriver driver;

		// A new world (Engine.Reset) gets a new driver: no tween outlives its world.
		static List<Tweener> Tweens
		{
			get {
				if (driver == null || !Engine.live.Contains(driver)) {
					driver = new GameObject("[DOTween]").AddComponent<TweenDriver>();
				}
				return driver.tweens;
			}
		}

		static Tweener Add(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			Tweener tween = new Tweener { target = target, get = get, set = set, end = end, duration = duration };
			Tweens.Add(tween);
			return tween;
		}

		public static Tweener DOScale(this Transform target, Vector3 end, float duration) =>
			Add(target, () => target.localScale, v => target.localScale = v, end, duration);

		public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
		{
			Tweener tween = target.DOScale(target.localScale, duration);
			tween.shake = true;
			tween.strength = strength;
			tween.vibrato = vibrato;
			return tween;
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 end, float duration) =>
			Add(target, () => target.anchoredPosition, v => target.anchoredPosition = v, end, duration);

		// Every caller passes complete as false: the killed tweens stop where they are.
		public static int DOKill(this Component target, bool complete) => Tweens.RemoveAll(t => t.target == target);
	}
}
