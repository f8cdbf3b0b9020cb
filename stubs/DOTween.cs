// Stand-in for DOTween: a tween of an AudioSource's volume over the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		static readonly List<Tweener> running = new List<Tweener>();
		readonly Action<float> setter;
		readonly float from, to, duration;
		float elapsed;
		TweenCallback onComplete;

		static Tweener()
		{
			Engine.Frame += () => running.ToList().ForEach(t => t.Step());
			Engine.Loaded += running.Clear;
		}

		internal Tweener(Action<float> setter, float from, float to, float duration)
		{
			this.setter = setter;
			this.from = from;
			this.to = to;
			this.duration = duration;
			running.Add(this);
		}

		public bool IsPlaying() { return running.Contains(this); }
		public void Kill() { running.Remove(this); }

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		void Step()
		{
			if (!IsPlaying())
				return;
			elapsed += Time.deltaTime;
			// Moves linearly from the start value to the end value; DOTween's default ease is
			// OutQuad.
			setter(from + (to - from) * Mathf.Clamp(elapsed / duration, 0, 1));
			if (elapsed >= duration)
			{
				Kill();
				if (onComplete != null)
					onComplete();
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return new Tweener(v => target.volume = v, target.volume, endValue, duration);
		}
	}
}
