// Stand-in for EasyTouch Controls' ETCJoystick and ETCButton (keep whether they take input and show) and EasyTouchTrigger
// (a component a host turns on and off; no touches are read).
using UnityEngine;

public abstract class ETCBase : MonoBehaviour
{
    public bool activated = true;
    public bool visible = true;
}

public class ETCJoystick : ETCBase
{
}

public class ETCButton : ETCBase
{
}

public class EasyTouchTrigger : MonoBehaviour
{
}
