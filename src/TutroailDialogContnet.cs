/*
 * Plain holder for four settable values: an int index, a Role, a bool flag and a string text.
 * ToString joins them with tabs in that order; index 3, flag true and text Hi give 3, the Role
 * text, True and Hi.
 */
using UnityEngine;

public class TutroailDialogContnet
{
	private int _index;
	public int Index
	{
		get
		{			return _index;
		}
		set
		{			_index = value;
		}
	}
	
	private Role _dialogRoleType;
	public Role DialogRoleType
	{
		get
		{			return _dialogRoleType;
		}
		set
		{			_dialogRoleType = value;
		}
	}
	
	private bool _isRight;
	public bool IsRight
	{
		get
		{			return _isRight;
		}
		set
		{			_isRight = value;
		}
	}
	
	private string _dialogContent;
	public string DialogContent
	{
		get
		{			return _dialogContent;
		}
		set
		{			_dialogContent = value;
		}
	}
	
	public override string ToString()
	{		return Index + "\t" + DialogRoleType + "\t" + IsRight + "\t" + DialogContent;
	}
}
