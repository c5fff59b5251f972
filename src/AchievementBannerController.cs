/*
 * Shows a newly earned achievement banner. On start it refreshes the achievements window and plays
 * the gain sound. Three seconds later it fades out and destroys itself.
 */
using UnityEngine;

public class AchievementBannerController : MonoBehaviour 
{
	public TweenAlpha BannerTweenAlpha;
	public UILabel AchievementName;
	public UILabel AchievementDescription;
	public UILabel AchievementBenefit;
	public UISprite BannerSprite;

	void Start()
	{
		Invoke("ClearBanner", 3f);
		AchievementsController.Instance.UpdateAchievementsWindow();
		SoundController.PlayClip(SoundController.Instance.AchievementGainedClip);
	}

	void ClearBanner()
	{
		BannerTweenAlpha.PlayReverse();
		StartCoroutine(Util.DestroyDelayed(BannerTweenAlpha.duration, gameObject));
	}
}
