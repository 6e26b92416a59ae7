// Stand-in for Unity's Light (UnityEngine): colour, data only.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color = Color.white;
	}
}
