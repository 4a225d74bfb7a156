/// <summary>
/// Adds nothing to CharacterBase.
/// </summary>
public class CharacterMum : CharacterBase
{
    
    public CharacterMum()
    {
        
    }

}
