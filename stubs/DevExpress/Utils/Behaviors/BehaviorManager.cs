// Stand-in for DevExpress (not the real library): the behaviour manager component (no behaviours are attached).
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager() { }

        public BehaviorManager(IContainer container)
        {
            container?.Add(this);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
