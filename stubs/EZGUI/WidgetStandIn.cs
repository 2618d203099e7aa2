// Stand-in for the EZ GUI library: what the stand-in player reads off a widget and how its
// input reaches a widget (the player's `show`, `tap`, `type` and `slide` commands).
public interface IWidgetStandIn
{
    // One line: the widget's text and state as the scripts set them, e.g. `text="Login" state=NORMAL`.
    string DescribeState();

    // The player taps the widget: it reacts as the real control does to a touch
    // (press and release on it), calling the delegates the scripts registered.
    void PlayerTap();

    // The player types text into the widget (text fields); other widgets ignore it.
    void PlayerType(string text);

    // A touch that moves on the control before it is let go: the control gets RELEASE instead of
    // TAP, as the library sends it; other widgets ignore it.
    void PlayerSlide();
}
