/// <summary>
/// The game's panel: NGUI's UIPanel under the name the panels use.
/// </summary>
public class NGUIPanel : UIPanel
{
}
