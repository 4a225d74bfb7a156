using UnityEngine;

/// <summary>
/// Base of every panel that UILogic registers and switches: UILogic finds a panel's root by this
/// component.
/// </summary>
public class BaseWin : MonoBehaviour
{
}
