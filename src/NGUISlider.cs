/// <summary>
/// The game's slider: NGUI's UISlider under the name the panels use.
/// </summary>
public class NGUISlider : UISlider
{
}
