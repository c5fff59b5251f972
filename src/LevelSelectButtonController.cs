/*
 * Sets up one level-select button. Boss levels get the gold font, the current level shows the
 * arrow, the object is renamed after its level, the button is forced to its normal state, and the
 * scale pulse runs only for a newly unlocked level. Pressing the button hands its level to
 * GameController.
 */
using UnityEngine;

public class LevelSelectButtonController : MonoBehaviour {
	
	public int Level;

	public UISprite SelectionArrow;
	public UILabel LevelLabel;

	public UIFont GoldFont;
	public UIFont NormalFont;

	public UIButton SelectButton;

	public TweenScale ButtonTweenScale;
	
	
	public void Selected()
	{
		GameController.Instance.LevelSelected(Level);
	}
	
	public void SetupWithLevel(int level, bool newUnlock)
	{
		Level = level;

		if(Util.LevelIsABossLevel(Level))
		{
			LevelLabel.bitmapFont = GoldFont;
		}
		else
		{
			LevelLabel.bitmapFont = NormalFont;
		}

		if(Level == DataController.Instance.CurrentGameState.CurrentLevel)
		{
			SelectionArrow.gameObject.SetActive(true);
		}
		else
		{
			SelectionArrow.gameObject.SetActive(false);
		}
		
		LevelLabel.text = string.Empty + Level;
		
		name = "select " + Level + " level";

		// Passing true applies the normal state at once, so a reused button doesn't keep an
		// earlier highlight.
		SelectButton.SetState(UIButtonColor.State.Normal, true);

		ButtonTweenScale.enabled = newUnlock;
	}
}
