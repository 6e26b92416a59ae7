using UnityEngine;

/// <summary>
/// The minigame's display: the word with the letters hit so far set apart, the points, the multiplier
/// and a new hi-score, as CanHitManager's events hand them on. Each label's text in the scene is its
/// format; the word's takes the letters hit ({0}) and the rest ({1}).
/// </summary>
public class CanHitDisplay : MonoBehaviour
{
	public CanHitManager _CanHitManager;
	public TextMesh _WordText;
	public TextMesh _PointsText;
	public TextMesh _MultiplierText;
	public TextMesh _HiScoreText;

	private string m_sWordFormat;
	private string m_sPointsFormat;
	private string m_sMultiplierFormat;
	private string m_sHiScoreFormat;

	private void Awake()
	{
		m_sWordFormat = _WordText.text;
		m_sPointsFormat = _PointsText.text;
		m_sMultiplierFormat = _MultiplierText.text;
		m_sHiScoreFormat = _HiScoreText.text;

		CanHitManager.EventStartGame += EvStartGame;
		CanHitManager.EventHitCorrectCan += EvHitCorrectCan;
		CanHitManager.EventHitCanInSlowMotion += EvHitCanInSlowMotion;
		CanHitManager.EventHitWrongCan += EvHitWrongCan;
		CanHitManager.EventStringCompleted += EvStringCompleted;
		CanHitManager.EventNewHiScore += EvNewHiScore;
		// The restart buttons start the next round without EventStartGame.
		DialogGameOver.EventBtnContinuePressed += EvRestartStage;
		DialogStagePanel.EventYesRestartPressed += EvRestartStage;
		EvRestartStage();
	}

	private void OnDestroy()
	{
		CanHitManager.EventStartGame -= EvStartGame;
		CanHitManager.EventHitCorrectCan -= EvHitCorrectCan;
		CanHitManager.EventHitCanInSlowMotion -= EvHitCanInSlowMotion;
		CanHitManager.EventHitWrongCan -= EvHitWrongCan;
		CanHitManager.EventStringCompleted -= EvStringCompleted;
		CanHitManager.EventNewHiScore -= EvNewHiScore;
		DialogGameOver.EventBtnContinuePressed -= EvRestartStage;
		DialogStagePanel.EventYesRestartPressed -= EvRestartStage;
	}

	private void EvStartGame(int nPlayTime)
	{
		EvRestartStage();
	}

	private void EvRestartStage()
	{
		ShowWord(0);
		ShowPoints(0, 1);
		_HiScoreText.gameObject.SetActive(false);
	}

	private void EvHitCorrectCan(CharCan coCan, int nPoints, int nMultiplier, int nCurrentLetter)
	{
		// After the word's last letter the word starts again with none hit.
		ShowWord((nCurrentLetter + 1) % _CanHitManager._StringToHit.Length);
		ShowPoints(nPoints, nMultiplier);
	}

	private void EvHitCanInSlowMotion(CharCan coCan, int nPoints, int nMultiplier, int nCanPoints)
	{
		ShowPoints(nPoints, nMultiplier);
	}

	// A wrong can starts the word again and drops the multiplier back to 1.
	private void EvHitWrongCan(int nCurrentLetter, int nMultiplier)
	{
		ShowWord(0);
		_MultiplierText.text = string.Format(m_sMultiplierFormat, 1);
	}

	// The completed word raises the multiplier.
	private void EvStringCompleted(int nMultiplier)
	{
		_MultiplierText.text = string.Format(m_sMultiplierFormat, nMultiplier);
	}

	private void EvNewHiScore(int nHiScore)
	{
		_HiScoreText.text = string.Format(m_sHiScoreFormat, nHiScore);
		_HiScoreText.gameObject.SetActive(true);
	}

	private void ShowWord(int nNumHit)
	{
		string sWord = _CanHitManager._StringToHit;
		_WordText.text = string.Format(m_sWordFormat, sWord.Substring(0, nNumHit), sWord.Substring(nNumHit));
	}

	private void ShowPoints(int nPoints, int nMultiplier)
	{
		_PointsText.text = string.Format(m_sPointsFormat, nPoints);
		_MultiplierText.text = string.Format(m_sMultiplierFormat, nMultiplier);
	}
}
