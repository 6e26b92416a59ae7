// Stand-in for Unity's Animation, AnimationState and AnimationClip (UnityEngine): which clips play and where, nothing animated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float speed = 1f, time;
		public bool enabled;
		// Every clip here lasts one second, so the fraction played is the time.
		public float normalizedTime { get { return time; } set { time = value; } }
	}

	public class Animation : Behaviour
	{
		[field: SerializeField] public AnimationClip clip { get; set; }
		// Not [SerializeField]: Instantiate gives the copy an empty table of its own.
		Dictionary<string, AnimationState> m_vStates = new Dictionary<string, AnimationState>();

		// A state is made on first use of its name.
		public AnimationState this[string name] {
			get {
				AnimationState s;
				if(!m_vStates.TryGetValue(name, out s)) m_vStates[name] = s = new AnimationState();
				return s;
			}
		}

		// The default clip, else the first known state.
		public bool Play()
		{
			if(clip != null) return Play(clip.name);
			return m_vStates.Count > 0 && Play(m_vStates.Keys.First());
		}

		// Stops (and rewinds) the others; a state already playing keeps its time.
		public bool Play(string name)
		{
			AnimationState p = this[name];
			foreach(AnimationState s in m_vStates.Values) if(s != p && s.enabled) { s.enabled = false; s.time = 0f; }
			p.enabled = true;
			return true;
		}

		public void Rewind() { foreach(AnimationState s in m_vStates.Values) s.time = 0f; }
	}
}
