// Stand-in for the stores (UM_InAppPurchaseManager and the WP8 store): a catalogue that the host
// gives, a connection that succeeds, and purchases that answer unpaid. Only a test's own call may
// set TestAnswersPaid. The WP8 store has no products. No billing.
using System;
using System.Collections.Generic;

public class UM_InAppProduct {
	public string id, LocalizedPrice;
	public bool IsConsumable, IsPurchased;
}

public class UM_BillingConnectionResult { }

public class UM_PurchaseResult {
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : SA.Pattern.Singleton<UM_InAppPurchaseManager> {
	public static UM_InAppPurchaseManager Client => Instance;
	public List<UM_InAppProduct> Products = new List<UM_InAppProduct>();
	public bool IsConnected, TestAnswersPaid;
	public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
	public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };

	public static UM_InAppProduct GetProductById(string id) => Client.Products.Find(p => p.id == id);

	public void Connect() {
		IsConnected = true;
		StandIn.Say("[billing] connected");
		OnServiceConnected(new UM_BillingConnectionResult());
	}

	public void Purchase(string id) {
		var product = GetProductById(id);
		if (TestAnswersPaid && !product.IsConsumable) product.IsPurchased = true;
		StandIn.Say("[billing] " + id + (TestAnswersPaid ? " paid" : " unpaid"));
		OnPurchaseFinished(new UM_PurchaseResult { isSuccess = TestAnswersPaid, product = product });
	}
}

public class WP8ProductTemplate { }

public class WP8_Result {
	public bool IsSucceeded { get; }
	public WP8_Result(bool success) { IsSucceeded = success; }
}

public class WP8InAppPurchasesManager : SA.Pattern.Singleton<WP8InAppPurchasesManager> {
	public List<WP8ProductTemplate> Products = new List<WP8ProductTemplate>();
}
