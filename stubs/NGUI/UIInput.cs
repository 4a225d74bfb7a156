// Part of the stand-in for the NGUI library: a text input field; value is the text typed in.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}
