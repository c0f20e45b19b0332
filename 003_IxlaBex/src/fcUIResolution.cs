/*
 * Runs the subclass hook on Awake, then calls Change with true when the screen is taller than it
 * is wide.
 */
using UnityEngine;

	public class fcUIResolution : MonoBehaviour 
	{
        private void Awake()
        {
            _Awake();

            Change(Screen.height > Screen.width);
        }

        protected virtual void _Awake() { }

        public virtual void Change(bool bVertical) {}
}
