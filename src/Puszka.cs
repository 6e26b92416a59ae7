using UnityEngine;

/// <summary>
/// A can. In time attack it registers for scoring; a bonus can applies its bonus once, on the
/// first ball that hits it.
/// </summary>
public class Puszka : MonoBehaviour
{
	public enum eBonus
	{
		None,
		Plus5,
		Minus5,
		Bonus2,
		Bonus4,
		TimeSlow,
		TimeFast,
		InstantEnd,
		RunBulletTime,
		PracticePlus10
	}

	public eBonus Bonus = eBonus.None;

	bool bonus_used = false;

	void Start(){
		if(GameStatusTA.instance){
			GameStatusTA.instance.RegisterPuszka(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision){
		if(Bonus == eBonus.None || bonus_used || collision.gameObject.tag != "ball") return;
		bonus_used = true;

		if(Bonus == eBonus.PracticePlus10){
			if(GameStatusPractice.instance) GameStatusPractice.instance.BonusPlus10();
			return;
		}

		GameStatusTA ta = GameStatusTA.instance;
		if(!ta) return;
		switch(Bonus){
			case eBonus.Plus5:			ta.Plus5();			break;
			case eBonus.Minus5:			ta.Minus5();		break;
			case eBonus.Bonus2:			ta.Bonus(2);		break;
			case eBonus.Bonus4:			ta.Bonus(4);		break;
			case eBonus.TimeSlow:		ta.TimeSlow();		break;
			case eBonus.TimeFast:		ta.TimeFast();		break;
			case eBonus.InstantEnd:		ta.InstantEnd();	break;
			case eBonus.RunBulletTime:	ta.RunBulletTime();	break;
		}
	}
}
