/*
 * Defines integer state codes for radio buttons, buttons and toggle buttons; the groups reuse the
 * same small numbers, so a code only has meaning within its own group.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class GUIControlState
{
    public static int RADIO_BTN_TRUE = 0;
    public static int RADIO_BTN_FALSE = 1;
    public static int RADIO_BTN_DISABLED = 2;

    public static int BTN_NORMAL = 0;
    public static int BTN_OVER = 1;
    public static int BTN_ACTIVE = 2;
    public static int BTN_DISABLE = 3;

    public static int STATE_TOGGLE_BTN_NORMAL = 0;
    public static int STATE_TOGGLE_BTN_SELECT = 1;
}
