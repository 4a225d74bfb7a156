/*
 * An empty MonoBehaviour with no fields and an empty constructor.
 */
using UnityEngine;

public class CharacterBaseInfo : MonoBehaviour
{
    
    public CharacterBaseInfo()
    {
        
    }

}
