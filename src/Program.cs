/*
 * Prints a banner, sets the compositor state as VividApp.InitState, then creates the sample app
 * and runs it.
 */
using System;
using Vivid.App;

namespace Sample6_Compositor
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Running sample 6 - Compositor - Vivid Engine");
            VividApp.InitState = new SampleCompositorState();
            SampleCompositorApp app = new SampleCompositorApp();
            app.Run();
        }
    }
}
