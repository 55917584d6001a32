// Stand-in for the garage's 3D camera: it keeps its state and the angle that drags turn it by;
// nothing is rendered.
using UnityEngine;

namespace belviren
{
    public class CameraControlGarage : SingletonObject<CameraControlGarage>
    {
        public float angle;
        public GarageCameraState state;

        public void OnDrag(Vector2 delta)
        {
            angle += delta.x;
        }

        public void SetGarageCameraState(GarageCameraState state)
        {
            this.state = state;
        }
    }
}
