/*
 * Serializable holders for purchase receipts: a generic store receipt, a Google receipt's JSON and
 * signature, and the purchase fields inside that JSON.
 */
using System;

[Serializable]
public class PurchaseReceipts
{
	public string Store;
	public string TransactionID;
	public string Payload;
}

[Serializable]
public class GoogleReceipt
{
    public string json;
    public string signature;
}

[Serializable]
public class GoogleReceiptData
{
    public string packageName;
    //Sku của hàng hoá
    public string productId;
    public long purchaseTime;
    public int purchaseState;
    public string purchaseToken;
}
