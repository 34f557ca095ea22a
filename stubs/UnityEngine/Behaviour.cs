// Stand-in for UnityEngine.Behaviour (Unity 4 engine): a component that can be switched off; a script gets OnEnable/OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (this is MonoBehaviour)
                    {
                        MonoBehaviour.Refresh((MonoBehaviour)this);
                    }
                }
            }
        }
    }
}
