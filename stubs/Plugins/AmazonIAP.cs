// Stand-in for the Amazon in-app purchasing plug-in (AmazonIAP), which AmazonStore calls.
// No Amazon Appstore here: every purchase is refused unpaid, so nothing is owned or credited.
using System;

public static class AmazonIAP
{
	public static void initiatePurchaseRequest(string sku)
	{
		Console.WriteLine("Amazon billing: purchase of \"" + sku + "\" refused, not paid (no Amazon Appstore here); nothing owned or credited");
	}
}
