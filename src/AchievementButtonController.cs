/*
 * Shows one achievement's icon, greyed and locked when the achievement is not unlocked. Selecting
 * a button enlarges it among all the achievement buttons.
 */
using UnityEngine;

public class AchievementButtonController : MonoBehaviour 
{
	public UISprite LockSprite;
	public UISprite IconSprite;

	public AchievementDetails AchievementDetails;

	public void InitWithAchievementDetails(AchievementDetails details)
	{
		AchievementDetails = details;

		IconSprite.spriteName = details.AchievementIconName;
		if(AchievementDetails.Unlocked)
		{
			IconSprite.color = Color.white;
			LockSprite.enabled = false;
		}
		else
		{
			// Locked achievements get a mid-grey tint; unlocked ones use untinted white.
			IconSprite.color = new Color(0.5f,0.5f,0.5f);
			LockSprite.enabled = true;
		}
	}

	public void ButtonSelected()
	{
		AchievementsController.Instance.AchievementButtonSelected();
		// Every button is reset to normal scale first, so only the one just selected ends up at
		// 1.1.
		foreach(AchievementButtonController controller in GameObject.FindObjectsOfType<AchievementButtonController>())
		{
			controller.transform.localScale = Vector3.one;
		}
		transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
	}
}
