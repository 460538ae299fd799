namespace TalveRa.GUI
{
    /// <summary>
    /// A full-screen view shown by <see cref="ViewManager"/>. Subclasses set themselves up in SetupBasicComponents
    /// and may animate in WalkIn/WalkOut, returning how long that takes.
    /// </summary>
    public class View : CachedMonoBehaviour
    {
        public ViewIndex viewIndex;
        protected object viewParams;

        public void Setup(object param)
        {
            viewParams = param;
            SetupBasicComponents();
        }

        protected virtual void SetupBasicComponents() { }

        public virtual void ActionWithParam(object param) { }

        public virtual bool PreWalkIn()
        {
            return true;
        }

        public virtual bool PreWalkOut()
        {
            return true;
        }

        public virtual float WalkIn()
        {
            return 0f;
        }

        public virtual float WalkOut()
        {
            return 0f;
        }

        public virtual void WalkedOut() { }
    }
}
