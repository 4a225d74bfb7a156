using UnityEngine;

/// <summary>
/// The second confirmation before a gem payment: shows the price and what it buys. Its buttons
/// are wired to PopPackageLogic, which keeps the pending callback.
/// </summary>
public class WSecConfirm2Tip : MonoBehaviour
{
    [SerializeField]
    private UILabel priceTxt;
    [SerializeField]
    private UILabel contentTxt;

    public void Init(string _price, string _content)
    {
        priceTxt.SetText(_price);
        contentTxt.SetText(_content);
    }
}
