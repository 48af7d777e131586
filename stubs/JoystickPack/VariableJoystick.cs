// Stand-in for the Joystick Pack's VariableJoystick: a Joystick the game can place (it moves like the base one here).
public class VariableJoystick : Joystick
{
}
