// Plain stand-in for the Prime31 StoreKit plug-in's MonoBehaviourGUI (base of its demo GUI scripts).
using UnityEngine;

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour
    {
    }
}
