/*
 * Connects a channel to the current Android activity and forwards purchases to it as a "Billing"
 * call with the product id and a quantity of 1.
 */
using UnityEngine;

public class PaySMSBase : PayBase
{
	protected string receiverName;
	protected string receiveMethod;

	AndroidJavaClass _agent;
	public AndroidJavaClass Agent
	{
		get
		{
			return _agent;
		}
	}

	AndroidJavaObject _content;
	public AndroidJavaObject Content
	{
		get
		{
			return _content;
		}
	}
	
	public override void InitPlugin(string _receiverName, string _receiveMethod)
	{
		///initilize SMS platform SDK
		receiverName = _receiverName;
		receiveMethod = _receiveMethod;

		// Any failure here is swallowed and leaves Content null, so Buy then only logs.
		try 
		{	
			_agent = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_content = _agent.GetStatic<AndroidJavaObject>("currentActivity");
		}
		catch (System.Exception)
		{
		}
	}
	
	public override void Buy(PayItem _item)
	{
		if(Content != null){Content.Call("Billing", _item.id, 1);}
		Debug.Log("PaySMSBase Buy: itemID= " + _item.id);
	}
}
