// Stand-in for Unity's AudioSource (UnityEngine): no sound, only the playing state.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[field: SerializeField] public float pitch { get; set; } = 1f;
		[SerializeField] float m_fVolume = 1f;
		bool m_bPlaying;

		public float volume { get { return m_fVolume; } set { m_fVolume = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return m_bPlaying; } }

		// As in Unity, a disabled source or one on an inactive object does not start; it plays until stopped.
		public void Play() { if(enabled && gameObject.activeInHierarchy) m_bPlaying = true; }
		public void Stop() { m_bPlaying = false; }
		void OnDisable() { m_bPlaying = false; }
	}
}
