using UnityEngine;

/// <summary>
/// A ring-road piece (环城公路机关); it puts itself on its road at the spot the road table gives.
/// </summary>
public class RoadCurveBase : MonoBehaviour
{
    public void Init(RoadCurveInfo _info, Transform _root)
    {
        transform.parent = _root;
        transform.localPosition = _info.Pos;
        transform.localRotation = Quaternion.identity;
        gameObject.SetActive(true);
    }
}
