/// <summary>
/// Holds string constants for tag point names; the root and most ship tags share "Point", the
/// cannon uses "FirePoint" and the rear wave "RearPoint", so several constants hold the same value.
/// </summary>
public class TagPointDefine
{
    public const string TAG_POINT_ROOT = "Point";

    public const string TAG_POINT_SHIP_BREAK_DOWN = "Point";

    public const string TAG_POINT_SHIP_CANNON = "FirePoint";

    public const string TAG_POINT_SHIP_CHIMNEY = "Point";

    public const string TAG_POINT_SHIP_DESTROY_FRONT = "Point";

    public const string TAG_POINT_SHIP_DESTROY_BACK = "Point";

    public const string TAG_POINT_SHIP_SPRAY = "Point";

    public const string TAG_POINT_SHIP_WAVE_FRONT_LEFT = "Point";

    public const string TAG_POINT_SHIP_WAVE_FRONT_RIGHT = "Point";

    public const string TAG_POINT_SHIP_WAVE_BACK = "RearPoint";
}
