/*
 * Shows one store item and maps its product Id, through chains of comparisons with Constants, to a
 * title, a quantity text, an icon and a bonus banner. Pressing buy highlights this item, shows its
 * description, and then either restores purchases or starts a Unibiller purchase. Unknown Ids log
 * a warning and fall back to the item's description as title and an empty icon name.
 */
using UnityEngine;

public class IAPItemController : MonoBehaviour {

	public UILabel TitleLabel;
	public UILabel ValueLabel;
	public UILabel CostLabel;
	public UILabel BonusLabel;
	public UISprite IconSprite;
	public GameObject BonusBanner;

	public PurchasableItem IapItem;

	public void InitWithPurchaseableItem(PurchasableItem item)
	{
		IapItem = item;

		// The restore entry shows "RESTORE" in place of a localized price.
		if(item.Id == Constants.IAP_RESTORE_TRANSACTIONS)
		{
			CostLabel.text = "RESTORE";
		}
		else
		{
			CostLabel.text = IapItem.localizedPriceString;
		}

		TitleLabel.text = TitleForID();
		ValueLabel.text = ValueForID();
		IconSprite.spriteName = IconForID();

		SetBannerStateForItem();
	}

	private string TitleForID()
	{
		string result = string.Empty;

		// All seven token Ids share the same title; only ValueForID and SetBannerStateForItem tell
		// them apart.
		if (IapItem.Id == Constants.IAP_10_TOKENS || IapItem.Id == Constants.IAP_50_TOKENS)
		{
			result = "INFINITY TOKENS";
		}
		else if (IapItem.Id == Constants.IAP_150_TOKENS || IapItem.Id == Constants.IAP_500_TOKENS)
		{
			result = "INFINITY TOKENS";
		}
		else if (IapItem.Id == Constants.IAP_5_PERCENT_TOKENS || IapItem.Id == Constants.IAP_20_PERCENT_TOKENS || IapItem.Id == Constants.IAP_50_PERCENT_TOKENS)
		{
			result = "INFINITY TOKENS";
		}
		else if (IapItem.Id == Constants.IAP_POWER_PACK)
		{
			result = "POWER PACK";
		}
		else if(IapItem.Id == Constants.IAP_RESTORE_TRANSACTIONS)
		{
			result = "RESTORE PURCHASES";
		}
		else
		{
			Debug.LogWarning("no definition for itemID title: " + IapItem.Id);
			result = IapItem.description;
		}

		return result;
	}

	private string ValueForID()
	{
		// The power pack, the restore entry and unknown Ids all get an empty value text.
		string result = string.Empty;
		
		if (IapItem.Id == Constants.IAP_10_TOKENS)
		{
			result = "X10";
		}
		else if (IapItem.Id== Constants.IAP_50_TOKENS)
		{
			result = "X50";
		}
		else if (IapItem.Id== Constants.IAP_150_TOKENS)
		{
			result = "X150";
		}
		else if (IapItem.Id== Constants.IAP_500_TOKENS)
		{
			result = "X500";
		}
		else if (IapItem.Id == Constants.IAP_5_PERCENT_TOKENS)
		{
			result = "+5%";
		}
		else if (IapItem.Id == Constants.IAP_20_PERCENT_TOKENS)
		{
			result = "+20%";
		}
		else if (IapItem.Id == Constants.IAP_50_PERCENT_TOKENS)
		{
			result = "+50%";
		}

		return result;
	}

	private string IconForID()
	{
		string iconName = string.Empty;
		if (IapItem.Id == Constants.IAP_10_TOKENS || IapItem.Id == Constants.IAP_50_TOKENS)
		{
			iconName = "Infinity Token Large";

		}
		else if (IapItem.Id == Constants.IAP_150_TOKENS || IapItem.Id == Constants.IAP_500_TOKENS)
		{
			iconName = "Infinity Token Large";
			
		}
		else if (IapItem.Id == Constants.IAP_5_PERCENT_TOKENS || IapItem.Id == Constants.IAP_20_PERCENT_TOKENS || IapItem.Id == Constants.IAP_50_PERCENT_TOKENS)
		{
			iconName = "Infinity Token Large";
			
		}
		else if (IapItem.Id == Constants.IAP_POWER_PACK)
		{
			iconName = "IAP Power Pack";
		}
		else if (IapItem.Id == Constants.IAP_RESTORE_TRANSACTIONS)
		{
			iconName = "ButtonIcons_Refresh";
		}
		else
		{
			Debug.LogWarning("no definition for itemID icon: " + IapItem.Id);
		}

		return iconName;
	}

	private void SetBannerStateForItem()
	{
		// Only the 50, 150 and 500 token packs show a banner; every other Id hides it.
		if (IapItem.Id == Constants.IAP_10_TOKENS || IapItem.Id == Constants.IAP_POWER_PACK)
		{
			BonusBanner.SetActive(false);
		}
		else if (IapItem.Id== Constants.IAP_50_TOKENS)
		{
			BonusBanner.SetActive(true);
			BonusLabel.text = "+25%";
		}
		else if (IapItem.Id== Constants.IAP_150_TOKENS)
		{
			BonusBanner.SetActive(true);
			BonusLabel.text = "+65%";
		}
		else if (IapItem.Id== Constants.IAP_500_TOKENS)
		{
			BonusBanner.SetActive(true);
			BonusLabel.text = "+100%";
		}
		else
		{
			BonusBanner.SetActive(false);
		}
	}

	public void BuyButtonPressed()
	{
		// Selecting comes first, so the item is highlighted and described even when the purchase
		// or restore goes no further.
		IAPButtonSelected();

		if(IapItem.Id == Constants.IAP_RESTORE_TRANSACTIONS)
		{
			MenuController.Instance.ManualRestoreTransactions();
		}
		else
		{
			Unibiller.initiatePurchase(IapItem.Id, string.Empty);
		}
	}

	public void IAPButtonSelected()
	{
		foreach(IAPItemController item in GameObject.FindObjectsOfType<IAPItemController>())
		{
			// Resets the first child of every active store item to normal size before this one is
			// enlarged to 1.05, so only one item looks selected.
			item.transform.GetChild(0).localScale = new Vector3(1,1,1);
		}

		this.transform.GetChild(0).localScale = new Vector3(1.05f,1.05f,1.05f);

		MenuController.Instance.SetIAPDescription(IapItem);
	}


}
