using Vivid.Light;
using Vivid.Resonance;
using Vivid.Scene;
using Vivid.Universe.State;

namespace SampleBase
{
    /// <summary>
    /// The start state every sample derives from: a scene graph holding one light, and the sample's UI.
    /// </summary>
    public class SampleBaseState : VividState
    {
        public SceneGraph3D Graph;
        public Light3D Light1;
        public UI SUI;

        public override void InitState()
        {
            Graph = new SceneGraph3D();
            Light1 = new Light3D();
            Graph.Add(Light1);
        }
    }
}
