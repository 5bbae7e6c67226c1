// Stand-in for NGUI's UISlider, written for this project: a progress bar the player drags (value and onChange come from UIProgressBar).
public class UISlider : UIProgressBar
{
}
