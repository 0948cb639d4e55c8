// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip (clip time advances with the frames; nothing moves).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queued = new List<string>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return Play(states.Find(s => (object)s.clip == (object)clip)); }
		public bool Play(string animation) { return Play(this[animation]); }
		bool Play(AnimationState state)
		{
			if (state == null) return false;
			queued.Clear();
			foreach (AnimationState s in states) if (s != state) Stop(s);
			state.enabled = true;
			return true;
		}

		/// <summary>
		/// Switches at once, ignoring fadeLength; Unity blends from the playing clips into this one
		/// over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		/// <summary>
		/// The fade length is ignored here too; the clip starts at full weight when its turn comes.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState state = this[animation];
			if (state == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) Start(state);
			else queued.Add(animation);
			return state;
		}

		public void Stop() { queued.Clear(); foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0; }
		void Start(AnimationState s) { s.time = 0; s.enabled = true; }

		// A clip that does not loop ends (and rewinds) at its end; then the next queued clip starts.
		protected internal override void EngineFrame()
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				if ((s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode) == WrapMode.Loop)
				{
					if (s.length > 0) s.time = (s.time % s.length + s.length) % s.length;
				}
				else if (s.speed > 0 ? s.time >= s.length : s.speed < 0 && s.time <= 0) Stop(s);
			}
			if (!isPlaying && queued.Count > 0)
			{
				Start(this[queued[0]]);
				queued.RemoveAt(0);
			}
		}

		protected internal override void EngineCloned(Component source)
		{
			Animation src = (Animation)source;
			states = src.states.ConvertAll(s => new AnimationState { clip = s.clip, name = s.name, enabled = s.enabled, speed = s.speed, time = s.time, wrapMode = s.wrapMode });
			queued = new List<string>(src.queued);
		}
	}
}
