using UnityEngine;

/// <summary>
/// Status of the classic mode: its counters, kept in statics between scenes, and the removal of
/// cans that leave the play area.
/// </summary>
public class GameStatusNormal : MonoBehaviour
{
	public static GameStatusNormal instance = null;

	public static int BallsNo;
	public static int Points;
	public static int Level;
	public static int Bonus = 1;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Destroys a can that left the play area; objects that are not cans are left alone.
	/// </summary>
	public void UnregisterPuszka(GameObject p){
		if(p.GetComponent<Puszka>()){
			Destroy(p);
		}
	}
}
