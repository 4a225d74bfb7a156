/*
 * Holds one text value, TipContent, which ToString returns unchanged.
 */
using UnityEngine;

public class LoadingTips
{
	private string _tipContent;
	public string TipContent
	{
		get
		{			return _tipContent;
		}
		set
		{			_tipContent = value;
		}
	}
	
	public override string ToString()
	{		return TipContent;
	}
}
