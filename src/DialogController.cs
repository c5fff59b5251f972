/*
 * Shows a paged dialog with an optional hero portrait. ShowWithStringsAndHeroNumber stores the
 * pages and the completion callback, then shows the first page. Each later PageDialog call
 * advances one page until the dialog closes itself.
 */
using UnityEngine;

public class DialogController : MonoBehaviour 
{
	public UISprite ButtonSprite;
	public UISprite BackgroundButtonSprite;
	public UISprite HeroSprite;
	public UISprite Window;
	public UILabel DialogLabel;
	public TweenAlpha DialogTweenAlpha;

	string[] textPages;
	int currentTextPage;
	System.Action dialogOnCompleteCallback;
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void ShowWithStringsAndHeroNumber(string[] strings, int heroNumber, System.Action callback)
	{
		textPages = strings;
		currentTextPage = 0;
		// -1 hides the portrait; any other number selects the sprite named "hero" followed by that
		// number.
		if(heroNumber == -1)
		{
			HeroSprite.gameObject.SetActive(false);
		}
		else
		{
			HeroSprite.spriteName = "hero" + heroNumber;
		}
		dialogOnCompleteCallback = callback;
		PageDialog();
	}

	/// <summary>
	/// Example with two pages: the first call shows page 0. The next call shows page 1 and swaps
	/// the button to the accept icon. The third call disables the button's collider, runs the
	/// callback, fades out and destroys the dialog. The index grows on every call, including the
	/// closing one.
	/// </summary>
	public void PageDialog()
	{
		if(currentTextPage < textPages.Length)
		{
			DialogLabel.text = textPages[currentTextPage]; 
			if(currentTextPage == textPages.Length -1)
			{
				ButtonSprite.spriteName = "ButtonIcons_Accept";
				ButtonSprite.flip = UIBasicSprite.Flip.Nothing;
				ButtonSprite.transform.localRotation = Quaternion.identity;
			}

		}
		else
		{
			// Turning off the collider stops further presses from running the callback again while
			// the fade plays.
			ButtonSprite.transform.parent.collider.enabled = false;
			if(dialogOnCompleteCallback != null)
			{
				dialogOnCompleteCallback.Invoke();
			}
			DialogTweenAlpha.PlayReverse();
			StartCoroutine(Util.DestroyDelayed(DialogTweenAlpha.duration, gameObject));
		}
		currentTextPage++;
	}
}
