// Stand-in for the DOTween tweening library, which can't be had here: real tweens of the values the
// game fades and fills, moved in the engine stand-in's scaled frame time. Only Ease.Linear.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public enum Ease { Linear }

	public class Tween {
		static readonly List<Tween> running = new List<Tween>();
		readonly Component target;
		readonly Func<float> get;
		readonly Action<float> set;
		readonly float end, duration;
		float from, elapsed;
		bool started, complete;
		Action onStart, onComplete;

		static Tween() { Engine.frame += StepAll; }

		internal Tween(Component target, Func<float> get, Action<float> set, float end, float duration)
		{
			this.target = target;
			this.get = get;
			this.set = set;
			this.end = end;
			this.duration = duration;
			running.Add(this);
		}

		public Tween SetEase(Ease ease) => this;

		public Tween OnStart(Action action)
		{
			onStart = action;
			return this;
		}

		public Tween OnComplete(Action action)
		{
			onComplete = action;
			return this;
		}

		public YieldInstruction WaitForCompletion() => new WaitUntil(() => complete);

		// A tween ends with its target's object; none moves while timeScale is 0.
		static void StepAll()
		{
			if (Time.timeScale == 0f) return;
			foreach (var tween in running.ToArray())
				if (tween.target.destroyed || tween.Step()) running.Remove(tween);
		}

		// Moves from the value at the first step to the end value; true once complete.
		bool Step()
		{
			if (!started) {
				started = true;
				from = get();
				onStart?.Invoke();
			}
			elapsed += Time.deltaTime;
			var done = elapsed >= duration - Engine.epsilon;
			set(done ? end : Mathf.Lerp(from, end, elapsed / duration));
			if (!done) return false;
			complete = true;
			onComplete?.Invoke();
			return true;
		}
	}

	public static class DOTweenModuleUI {
		public static Tween DOFade(this Image target, float endValue, float duration) =>
			new Tween(target, () => target.color.a, a => target.color.a = a, endValue, duration);

		public static Tween DOFade(this CanvasGroup target, float endValue, float duration) =>
			new Tween(target, () => target.alpha, a => target.alpha = a, endValue, duration);

		public static Tween DOFillAmount(this Image target, float endValue, float duration) =>
			new Tween(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
	}
}
