// RT2 wheel: GameController turns the number ring itself through GameR2.spinScriptCS (GameController.Spin.cs:277-281),
// so only the ball is run here.
public class WheelR2 : WheelR1
{
    protected override void SpinNumberRing(int number)
    {
    }
}
