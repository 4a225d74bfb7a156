/// <summary>
/// The game's button: NGUI's UIButton under the name the panels use.
/// </summary>
public class NGUIButton : UIButton
{
}
