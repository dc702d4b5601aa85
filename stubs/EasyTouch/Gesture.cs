// Stand-in for EasyTouch's Gesture: the type the game's gesture handlers take as parameter; they read none of its members.
public class Gesture
{
}
