/*
 * Describes one purchasable product and its current order ID; CreateOrderID builds that ID from
 * the local time to the second, an underscore and a random number from 100 to 999999.
 */
using System;
using UnityEngine;

public class PayItem    //for 99, 4.99, 9.99...
{
    public int index = -1;
    public string id = string.Empty;
    public double cash;
    public string name = string.Empty;
    public int amount = 1;
    public int[] others;
    public string orderId = string.Empty;

    public PayItem(int _index, string _id, string _name, double _cash, params int[] _others)
    {
        index = _index;
        id = _id;
        cash = _cash;
        name = _name;
        amount = 1;
        // With no extra arguments, others is an empty array.
        others = _others;
    }

    public void CreateOrderID()
    {
        orderId = string.Empty + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" +
            UnityEngine.Random.Range(100, 1000000);
    }

	public string Description()
	{
		return string.Format("<PayItem> id: {0}, name: {1}, cash: {2}, amount: {3}", id, name, cash, amount);
	}
}
