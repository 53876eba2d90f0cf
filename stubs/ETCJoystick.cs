// Stand-in for the Easy Touch Controls asset's joystick: its two axes, with no touch input here.
using UnityEngine;

public class ETCJoystick : Component
{
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();
}

public class ETCAxis
{
    public float speed;
    public bool enable = true;
}
