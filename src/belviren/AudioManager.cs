/*
 * Turns all game audio off or on by pausing or unpausing Unity's AudioListener.
 */
using UnityEngine;

namespace belviren
{
    public class AudioManager : Singleton<AudioManager>
    {
        /// <summary>The player's sound switch.</summary>
        public bool isOpenSound = true;

        public void SetPlaySound(bool value)
        {
            AudioListener.pause = !value;
        }
    }
}
