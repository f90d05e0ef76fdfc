// RT3 wheel: the same number ring and ball as RT1.
public class WheelR3 : WheelR1
{
}
