/// <summary>
/// Adds nothing to CharacterBase.
/// </summary>
public class CharacterPanda : CharacterBase
{
    
    public CharacterPanda()
    {
        
    }

}
