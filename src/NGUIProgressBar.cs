/// <summary>
/// The game's progress bar: NGUI's UIProgressBar under the name the panels use.
/// </summary>
public class NGUIProgressBar : UIProgressBar
{
}
