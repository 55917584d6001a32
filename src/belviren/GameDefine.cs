using UnityEngine;

namespace belviren
{
    public static class GameDefine
    {
        /// <summary>Indices 1 to 5 are the five upgradable parts.</summary>
        public static readonly string[] partName = { "Body", "Engine", "Turbo", "Intake", "Nitrous", "Tires" };

        /// <summary>"hh:mm:ss"; hours are not wrapped at 24.</summary>
        public static string getTimeHMS(int h, int m, int s)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
        }

        /// <summary>Each tween on the object starts again from its first frame.</summary>
        public static void RePlayTweenAnim(GameObject obj)
        {
            foreach (UITweener tween in obj.GetComponents<UITweener>())
            {
                tween.ResetToBeginning();
                tween.enabled = true;
            }
        }
    }
}
