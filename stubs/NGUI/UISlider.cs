// Part of the stand-in for the NGUI library: a progress bar that the player can drag.
public class UISlider : UIProgressBar
{
}
