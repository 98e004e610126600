// Stand-in for Unity's legacy Animation (Animation, AnimationState, AnimationClip, PlayMode): clips are
// named in the layout with a length (1 s when none is given) and move nothing; a clip plays on scaled
// time, forwards or, with a negative speed, backwards from its time, until its end, or for ever when it
// loops. A clip started makes the trigger colliders under its object enter again what they overlap, as a
// swing moves them through it anew.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public bool loop;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public string name { get { return clip.name; } }
		public float speed = 1f;
		public float time;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>The clips, as a layout names them: "name", "name:length" or "name:length:loop".</summary>
		internal string[] clips = new string[0];
		/// <summary>The clip played when the object wakes, if any.</summary>
		internal string clip;
		[System.NonSerialized] List<AnimationState> states;
		[System.NonSerialized] bool autoPlayed;

		List<AnimationState> States
		{
			get
			{
				if (states == null)
					states = clips.Select(c =>
					{
						string[] p = c.Split(':');
						return new AnimationState
						{
							clip = new AnimationClip
							{
								name = p[0],
								length = p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 1f,
								loop = p.Length > 2 && p[2] == "loop"
							}
						};
					}).ToList();
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }

		public bool isPlaying { get { return States.Any(s => s.playing); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play() { return clip != null && Play(clip); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState o in States)
				if (o != s)
					Halt(o);
			if (!s.playing && s.speed < 0 && s.time <= 0)
				s.time = s.length;
			Begin(s);
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		/// <summary>Plays the clip beside the others.</summary>
		public void Blend(string animation)
		{
			AnimationState s = this[animation];
			if (s != null)
				Begin(s);
		}

		/// <summary>A clip started moves the object's trigger colliders through what they overlap again.</summary>
		void Begin(AnimationState s)
		{
			if (!s.playing)
				Physics.Reenter(transform);
			s.playing = true;
		}

		public void Stop()
		{
			foreach (AnimationState s in States)
				Halt(s);
		}

		static void Halt(AnimationState s)
		{
			if (s.playing)
				s.time = 0;
			s.playing = false;
		}

		public IEnumerator GetEnumerator() { return States.ToList().GetEnumerator(); }

		internal void PlayAutomatically()
		{
			if (!autoPlayed && clip != null)
				Play(clip);
			autoPlayed = true;
		}

		internal void Advance(float dt)
		{
			if (!enabled)
				return;
			foreach (AnimationState s in States.Where(s => s.playing))
			{
				s.time += dt * s.speed;
				if (s.clip.loop)
					continue;
				if ((s.speed >= 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0))
				{
					s.playing = false;
					s.time = 0;
				}
			}
		}
	}
}
