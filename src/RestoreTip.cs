/*
 * Shows the result of restoring purchases. The success or failure text is set only when the popup
 * opens.
 */
using UnityEngine;

public class RestoreTip : MonoBehaviour 
{

    public UILabel Desc;
	public void Show(bool _state,bool _success=false)
	{
		gameObject.SetActive(_state);
		if(_state){
			if(_success){
				Desc.SetText("恢复购买完成"); 
			}else{
				Desc.SetText("恢复购买失败"); 
			}
		}
	}

	public void Invoke_OK()
	{
		// Closing leaves the last text in place.
		Show(false);
	}
}
