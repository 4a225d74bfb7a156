/// <summary>
/// Adds nothing to CharacterBase.
/// </summary>
public class CharacterMeiXian : CharacterBase
{
    
    public CharacterMeiXian()
    {
        
    }

}
