/*
 * Declares an empty component deriving from MonoBehaviourGUI, adding no members.
 */
using Prime31;


public class StoreKitGUIManager : MonoBehaviourGUI
{
}
