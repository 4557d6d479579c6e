using System.Collections;
using UnityEngine;
using EventRoutineResult;

/// <summary>
/// One member on the routine result: thumbnail, level and EXP bar filling from before to after
/// (through each level up), and the level-up, affection-up, routine-bonus and max-level marks.
/// </summary>
public class EventRoutineResultCharaItem : MonoBehaviour
{
	private const int ExpFrames = 10;

	[SerializeField] private UITexture thumbnail;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private UISprite expBar;
	[SerializeField] private GameObject levelUpMark;
	[SerializeField] private GameObject loveUpMark;
	[SerializeField] private GameObject bonusMark;
	[SerializeField] private GameObject maxLevelMark;

	private int levelBefore, levelAfter, maxLevel, expBefore, maxExpBefore, expAfter, maxExpAfter;
	private bool isMaxLevel, isLevelUp, isLoveUp;

	// Shown or hidden, blank, at alpha 0 until AppearAnimation.
	public void Initialize(bool isActive)
	{
		gameObject.SetActive(isActive);
		thumbnail.alpha = 0f;
		levelUpMark.SetActive(false);
		loveUpMark.SetActive(false);
		maxLevelMark.SetActive(false);
	}

	public void SetData(int levelBefore, int levelAfter, int maxLevel, int expBefore, int maxExpBefore, int expAfter, int maxExpAfter, bool isMaxLevel, bool isLevelUp, bool isLoveUp, bool isRoutineBonus)
	{
		this.levelBefore = levelBefore;
		this.levelAfter = levelAfter;
		this.maxLevel = maxLevel;
		this.expBefore = expBefore;
		this.maxExpBefore = maxExpBefore;
		this.expAfter = expAfter;
		this.maxExpAfter = maxExpAfter;
		this.isMaxLevel = isMaxLevel;
		this.isLevelUp = isLevelUp;
		this.isLoveUp = isLoveUp;
		bonusMark.SetActive(isRoutineBonus);
		SetLevel(levelBefore);
		expBar.fillAmount = Ratio(expBefore, maxExpBefore);
	}

	public void LoadThumbnail(int cardId, bool evolved)
	{
		SingletonBehaviour<ImageLoader>.Instance.LoadCardImage(ImageLoader.CardImageType.THUMB_SQUARE, thumbnail, cardId, evolved);
	}

	public void AppearAnimation()
	{
		TweenAlpha.Begin(thumbnail.gameObject, 0.2f, 1f);
	}

	// Fills the bar to the end of each level gained, then to the EXP after; a tap skip jumps to the end.
	public IEnumerator ExpAnimationCoroutine()
	{
		float from = Ratio(expBefore, maxExpBefore);
		for (int level = levelBefore; level <= levelAfter; level++)
		{
			float to = level < levelAfter ? 1f : Ratio(expAfter, maxExpAfter);
			for (int i = 1; i <= ExpFrames && !EventRoutineResultController.eventRoutineResultController.AnimationSkipFlag; i++)
			{
				expBar.fillAmount = Mathf.Lerp(from, to, (float)i / ExpFrames);
				yield return null;
			}
			SetLevel(level);
			from = 0f;
		}
		expBar.fillAmount = isMaxLevel ? 1f : Ratio(expAfter, maxExpAfter);
		levelUpMark.SetActive(isLevelUp);
		loveUpMark.SetActive(isLoveUp);
		maxLevelMark.SetActive(isMaxLevel);
	}

	private void SetLevel(int level)
	{
		levelLabel.text = level + "/" + maxLevel;
	}

	private static float Ratio(int exp, int max)
	{
		return max > 0 ? Mathf.Clamp01((float)exp / max) : 1f;
	}
}
