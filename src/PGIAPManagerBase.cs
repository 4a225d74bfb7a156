using UnityEngine;

#if UNITY_IPHONE			//苹果
using Prime31;
#elif !UNITY_IPHONE && !UNITY_ANDROID		//Editor 模式
using Prime31;
#endif

public class PGIAPManagerBase : MonoBehaviour 
{
	public virtual void InitSMSPayChannel(){}
	public virtual void InitGooglePayChannel(){}
	public virtual void InitApplePayChannel(){}
}
