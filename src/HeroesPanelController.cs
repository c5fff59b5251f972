/*
 * Fills a grid with one row per hero in the current game state. Each row shows the hero's name and
 * icon, with the unlock level on its button, and is named with a zero-padded unlock level before
 * the grid is repositioned.
 */
using UnityEngine;

public class HeroesPanelController : MonoBehaviour {
	public UIGrid HeroesGrid;
	
	public GameObject ButtonPrefab;
	
	public void AddHeroes()
	{
		foreach (HeroDetails heroDetails in DataController.Instance.CurrentGameState.Heroes)
		{			
			AddItemToGrid(heroDetails.HeroIconSpriteName, heroDetails.HeroName, null, heroDetails.HeroUnlockedLevel, heroDetails.HeroUnlockedLevel);
		}

		HeroesGrid.Reposition();
	}

	private GameObject AddItemToGrid(string spriteName, string heroName, string functionToCall, int currentLevel, int heroLevel)
	{
		HeroPanelItemController listItem = NGUITools.AddChild(HeroesGrid.gameObject, ButtonPrefab).GetComponent<HeroPanelItemController>();
		listItem.HeroNameLabel.text = heroName;
		listItem.HeroSprite.spriteName = spriteName;
		listItem.ActionButtonLabel.text = string.Empty + currentLevel;

		// For example, an unlock level of 5 gives "000005 " followed by the name.
		listItem.name = heroLevel.ToString("d6") + " " + heroName;

		return listItem.gameObject;
	}
}
