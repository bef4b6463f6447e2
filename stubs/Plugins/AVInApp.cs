// Stand-in for the in-app billing plug-in: the products, and a store that answers unpaid.
// Only a test's own call to answerPaid makes it answer paid.
using UnityEngine;

public class AVInAppID {
	public string id;
	public string Price;

	public AVInAppID(string id, string price){
		this.id = id;
		Price = price;
	}
}

public class AVAppConstants {
	public static AVInAppID[] InAppPurchases = {
		new AVInAppID("gems_20", "$0.99"),
		new AVInAppID("gems_50", "$1.99"),
		new AVInAppID("gems_200", "$4.99")
	};
}

public class AVInAppUnity {
	public static AVInAppUnity Instance = new AVInAppUnity();
	bool paid;

	public void answerPaid(bool paid){
		this.paid = paid;
	}
	public void RestorePurchases(){
		Debug.Log("Billing: restore purchases, nothing to restore");
	}
	public void Purchase(AVInAppID item, InAppBoughtFunction bought, PurchaseFailedHandler failed){
		Debug.Log("Billing: purchase " + item.id + (paid ? " paid" : " not paid"));
		if(paid){
			bought();
		}else{
			failed(item);
		}
	}
}
