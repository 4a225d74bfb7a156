/// <summary>
/// A CharacterBase subclass that adds nothing; all behaviour is inherited.
/// </summary>
public class CharacterDad : CharacterBase
{
    
    public CharacterDad()
    {
        
    }

}
