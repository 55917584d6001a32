using UnityEngine;

namespace belviren
{
    /// <summary>
    /// A page of the UI: its panel, shown and hidden with all its children.
    /// </summary>
    public class UIBase<T> : Singleton<T> where T : class, new()
    {
        public GameObject uiPanel;

        public bool active
        {
            get { return uiPanel.active; }
        }

        public virtual void Init(GameObject panel)
        {
            uiPanel = panel;
        }

        public virtual void HandleAction(NGUIClick uiEvent)
        {
        }

        public virtual void Show()
        {
            uiPanel.SetActiveRecursively(true);
        }

        public virtual void Hide()
        {
            uiPanel.SetActiveRecursively(false);
        }
    }
}
