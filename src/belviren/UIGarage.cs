/*
 * A garage panel that only stores its root and starts it hidden.
 */
using UnityEngine;

namespace belviren
{
	public class UIGarage : UIBase<UIGarage>{
		public UIGarage(){}

		public override void Init(UnityEngine.GameObject root){
			uiPanel = root;
			uiPanel.SetActiveRecursively (false);
		}
	}
}
