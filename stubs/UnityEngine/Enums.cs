// Stand-in for Unity's enums (UnityEngine): SystemLanguage, NetworkReachability, KeyCode, SendMessageOptions, iPhoneGeneration.
namespace UnityEngine
{
	// The languages the game names; any other device language is Unknown.
	public enum SystemLanguage { Unknown, Chinese, English, French, German, Italian, Japanese, Korean, Polish, Russian, Spanish }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	// None is no key (a touch); the others are the keys the game reads.
	public enum KeyCode { None, Escape, Minus, Plus, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	// Only a field's type in the game; no model is named.
	public enum iPhoneGeneration { Unknown }
}
