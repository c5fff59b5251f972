// Stand-in for billing (Unibill): the item, purchase and state types the game's scripts name.

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public string description { get; private set; }
	public string localizedPriceString { get; private set; }
	/// <summary>
	/// A bool here, where Unibill uses a PurchaseType enum that also covers subscriptions.
	/// </summary>
	public bool consumable { get; private set; }

	public PurchasableItem(string id, string name, string description, string localizedPriceString, bool consumable)
	{
		Id = id;
		this.name = name;
		this.description = description;
		this.localizedPriceString = localizedPriceString;
		this.consumable = consumable;
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public string Receipt { get; private set; }

	public PurchaseEvent(PurchasableItem item, string receipt)
	{
		PurchasedItem = item;
		Receipt = receipt;
	}
}

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}
