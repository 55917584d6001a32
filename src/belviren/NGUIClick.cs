using UnityEngine;

namespace belviren
{
    /// <summary>
    /// On each button: NGUI's click goes to UIManager, which hands it to every page. A drag over
    /// the main page's drag area turns the garage camera.
    /// </summary>
    public class NGUIClick : MonoBehaviour
    {
        void OnClick()
        {
            SingletonObject<UIManager>.Instance.HandleClick(this);
        }

        void OnDrag(Vector2 delta)
        {
            Singleton<UIMainPage>.Instance.HandleDrag(delta);
        }
    }
}
