// Stand-in for the Unibill billing service (not rebuilt): a local ledger of the virtual currencies, kept across runs
// in persistentDataPath/unibill.json. Purchases always answer unpaid; only a test's own call can make them pay.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class Unibiller
{
	static string ledgerPath;
	static Dictionary<string, decimal> balances;

	/// <summary>Set by tests alone (internal): purchases then answer paid.</summary>
	internal static bool testPurchasesPaid;

	static Dictionary<string, decimal> ledger()
	{
		string path = Path.Combine(Application.persistentDataPath, "unibill.json");
		if (path != ledgerPath)
		{
			ledgerPath = path;
			balances = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, decimal>>(File.ReadAllText(path)) : new Dictionary<string, decimal>();
		}
		return balances;
	}

	static void save() { File.WriteAllText(ledgerPath, JsonSerializer.Serialize(balances)); }

	public static decimal GetCurrencyBalance(string currencyId)
	{
		decimal v;
		return ledger().TryGetValue(currencyId, out v) ? v : 0;
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		ledger()[currencyId] = GetCurrencyBalance(currencyId) + amount;
		save();
	}

	/// <summary>False, and nothing taken, when the balance is too low.</summary>
	public static bool DebitBalance(string currencyId, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount) return false;
		ledger()[currencyId] = balance - amount;
		save();
		return true;
	}

	public static void initiatePurchase(string itemId, Action<bool> onResult)
	{
		Host.log("purchase " + itemId + (testPurchasesPaid ? ": paid" : ": not paid"));
		onResult(testPurchasesPaid);
	}
}
