// Stand-in for the race itself (the cars and their driving): starting a race only shows the HUD
// and marks the race as running.
namespace belviren
{
    public class CarManager : Singleton<CarManager>
    {
        public CarMove GetCarMove = new CarMove();

        public void InitRacingCarInfo()
        {
            Singleton<UIRacing>.Instance.Show();
            GetCarMove.RacingState = RacingState.Racing;
        }
    }

    public class CarMove
    {
        public RacingState RacingState;
    }
}
