// Stand-in for Unity's Light (UnityEngine): colour and intensity, data only.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}
}
