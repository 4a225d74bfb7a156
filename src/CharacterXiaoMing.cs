/// <summary>
/// Adds nothing to CharacterBase.
/// </summary>
public class CharacterXiaoMing : CharacterBase
{
    
    public CharacterXiaoMing()
    {
        
    }

}
