/*
 * Declares the compositor sample's app class, which adds nothing to SampleApp.
 */
using SampleBase;
using Vivid.App;
using Vivid.Geometry;
using Vivid.Material;
using Vivid.Scene;
using Vivid.Util;

namespace Sample6_Compositor
{
    public class SampleCompositorApp : SampleApp
    {
    }
}
