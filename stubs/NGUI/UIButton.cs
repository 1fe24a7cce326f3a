// Stand-in for NGUI: UIButton, only named by the house ad (its static "current" button).
public class UIButton
{
}
