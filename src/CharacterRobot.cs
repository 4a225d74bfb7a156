/// <summary>
/// Adds nothing to CharacterBase.
/// </summary>
public class CharacterRobot : CharacterBase
{
    
    public CharacterRobot()
    {
        
    }

}
