// Stand-in for billing (Unibill): the inventory comes from unibillInventory.json next to the program; no
// payment can be made here, so every purchase ends unpaid (failed). Only a test's RecordPurchase completes one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

#pragma warning disable CS0414 // events for paths that can't happen here (cancel, defer, downloads)
public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseDeferred;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
	public static event Action<PurchasableItem, string> onDownloadFailedEvent;
	public static event Action<PurchasableItem, string> onDownloadCompletedEventString;

	static List<PurchasableItem> items = new List<PurchasableItem>();
	static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

	public static PurchasableItem[] AllConsumablePurchasableItems { get { return items.Where(i => i.consumable).ToArray(); } }
	public static PurchasableItem[] AllNonConsumablePurchasableItems { get { return items.Where(i => !i.consumable).ToArray(); } }

	// Reads the inventory; reports SUCCESS, or CRITICAL_ERROR when the file can't be read.
	public static void Initialise()
	{
		UnibillState state = UnibillState.SUCCESS;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "unibillInventory.json"))))
				items = doc.RootElement.EnumerateArray().Select(e => new PurchasableItem(e.GetProperty("id").GetString(), e.GetProperty("name").GetString(),
					e.GetProperty("description").GetString(), e.GetProperty("price").GetString(), e.GetProperty("type").GetString() == "Consumable")).ToList();
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("billing inventory unreadable: " + e.Message);
			items = new List<PurchasableItem>();
			state = UnibillState.CRITICAL_ERROR;
		}
		if (onBillerReady != null)
			onBillerReady(state);
	}

	public static int GetPurchaseCount(string id) { return purchaseCounts.TryGetValue(id, out int n) ? n : 0; }

	public static int GetPurchaseCount(PurchasableItem item) { return GetPurchaseCount(item.Id); }

	// No payment can be taken: the purchase fails.
	public static void initiatePurchase(string id, string developerPayload)
	{
		if (onPurchaseFailed != null)
			onPurchaseFailed(items.FirstOrDefault(i => i.Id == id));
	}

	// The restored purchases are the ones recorded (GetPurchaseCount).
	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}

	public static void clearTransactions() { purchaseCounts.Clear(); }

	// For tests only (nothing in the game or host calls it): records a completed purchase of id and reports it.
	public static void RecordPurchase(string id)
	{
		PurchasableItem item = items.First(i => i.Id == id);
		purchaseCounts[id] = GetPurchaseCount(id) + 1;
		if (onPurchaseCompleteEvent != null)
			onPurchaseCompleteEvent(new PurchaseEvent(item, "test receipt " + Guid.NewGuid().ToString("N")));
	}

	// For tests: a fresh billing state (no listeners, no inventory, no purchases).
	public static void Reset()
	{
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseCancelled = null;
		onPurchaseFailed = null;
		onPurchaseDeferred = null;
		onPurchaseCompleteEvent = null;
		onDownloadProgressedEvent = null;
		onDownloadFailedEvent = null;
		onDownloadCompletedEventString = null;
		items = new List<PurchasableItem>();
		purchaseCounts.Clear();
	}
}
