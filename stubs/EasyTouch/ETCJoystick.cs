// Stand-in for Easy Touch Controls' joystick (ETCJoystick), not the library itself: a touch joystick
// whose axis values the host sets.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();
}

public class ETCAxis
{
    public float axisValue;
}
