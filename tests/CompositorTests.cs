/*
 * Runs the compositor sample's real entry point against the console engine stubs. Each test feeds
 * mouse frames through standard input and then checks the printed output and the state object left
 * in VividApp.InitState. Run redirects the static Console streams, so every test relies on the
 * serial execution set below.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using OpenTK;
using Sample6_Compositor;
using Vivid.App;
using Vivid.Composition;
using Vivid.Composition.Compositers;
using Vivid.Scene;
using Xunit;

// The program's console, start state and mouse are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Compositor.Tests
{
    public class CompositorTests
    {
        // Runs the program's entry point with the given frame lines; gives its output and the state it ran.
        static (string Out, SampleCompositorState State) Run(params string[] frames)
        {
            StringWriter output = new StringWriter();
            // Each frame gets its own newline, so ReadLine yields one line per frame. A null entry
            // becomes an empty line, which keeps the mouse as it was: new string[300] gives 300
            // frames with the mouse at 0,0 and up.
            Console.SetIn(new StringReader(string.Concat(frames.Select(f => f + "\n"))));
            Console.SetOut(output);
            // Anything the sample throws comes back wrapped in TargetInvocationException, because
            // the entry point is called by reflection.
            typeof(SampleCompositorApp).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            return (output.ToString(), (SampleCompositorState)VividApp.InitState);
        }

        static string[] Chain(string output)
        {
            // Keeps only the lines that draw an image and cuts each one at its first '>'. For
            // example, "image at 0,0 1024x768 tint (1, 1, 1, 1): graph of light, ... > dof (focus
            // 0, range 0)" becomes "> dof (focus 0, range 0)".
            return output.Split('\n').Where(l => l.StartsWith("image")).Select(l => l.Substring(l.IndexOf('>'))).ToArray();
        }

        [Fact]
        public void StartImportsModelsAndDrawsDirectly()
        {
            // A single empty frame leaves the mouse up at 0,0, so nothing is clicked. With no
            // compositers, RenderFinal returns early, no image line appears, and the graph is
            // drawn node by node.
            var (output, state) = Run("");

            Assert.StartsWith("Running sample 6", output);
            Assert.Equal(new Node3D[] { state.Light1, state.Char1, state.CubeRoom }, state.Graph.Nodes);
            Assert.True(state.Char1.MultiPass && state.CubeRoom.MultiPass);
            Assert.Equal(new Vector3(4.5f, 4.5f, 4.5f), state.Char1.LocalScale);
            Assert.Equal(new Vector3(0, -1, 0), state.Char1.LocalPos);
            Assert.Empty(state.Comp.Composites);
            Assert.Contains("draw scene.gltf at (0, -1, 0)", output);
            Assert.Contains("ui: Compositor | Bloom? [ ]", output);
            Assert.DoesNotContain("image", output);
        }

        [Fact]
        public void EffectsChainInFixedOrderAndReplaceDirectDraw()
        {
            // The presses alternate with releases because a checkbox only toggles on the frame the
            // button goes down. The image lines start on the first frame, so chain[1], [3] and [5]
            // are the released frames after each new box. The second press at 52,92 unchecks blur
            // again, which leaves bloom and dof.
            var (output, state) = Run("52 152 1", "52 152 0", "52 92 1", "52 92 0", "52 62 1", "52 62 0", "52 92 1", "52 92 0");

            string[] chain = Chain(output);
            Assert.Equal("> dof (focus 0, range 0)", chain[1]);
            Assert.Equal("> blur > dof (focus 0, range 0)", chain[3]);
            Assert.Equal("> bloom > blur > dof (focus 0, range 0)", chain[5]);
            Assert.Equal(new Compositer[] { state.Bloom, state.Dof }, state.Comp.Composites);
            Assert.Contains("image at 0,0 1024x768 tint (1, 1, 1, 1)", output);
            Assert.DoesNotContain("draw ", output);
        }

        [Fact]
        public void SlidersSetDepthOfField()
        {
            // Sliders react while the button is held over them, so no release frame is needed
            // between the two presses.
            var (output, state) = Run("132 612 1", "87 652 1");

            DOFCompositer dof = (DOFCompositer)state.Dof;
            Assert.Equal(0.5f, dof.ZFocus);
            Assert.Equal(0.25f, dof.ZRange);
            Assert.Contains("Z:0.5", output);
            Assert.Contains("R:0.25", output);
        }

        [Fact]
        public void CharacterTurnsAndLightOrbits()
        {
            var (_, state) = Run(new string[300]);

            // After 300 frames a turn of 300 degrees means one degree about Y per frame.
            Assert.Equal(300f, state.Char1.LocalTurn.Y, 3);
            Assert.True((state.Light1.LocalPos - new Vector3(13, 3, 0)).Length < 0.001f);
        }

        [Fact]
        public void PressOutsideEveryBoxChangesNothing()
        {
            // This press lands between the boxes hit at y 92 and y 152 in the chain test.
            var (output, state) = Run("52 120 1");

            Assert.Empty(state.Comp.Composites);
            Assert.DoesNotContain("[x]", output);
        }

        [Fact]
        public void MissingModelThrowsAtStart()
        {
            // Without the file, ImportNode gives null and the sample's start throws. The finally
            // block moves the file back so that later tests still find the model.
            File.Move("Asset/ComplexModel/scene.gltf", "scene.gltf.away");
            try
            {
                Exception e = Assert.Throws<TargetInvocationException>(() => Run(""));
                Assert.IsType<NullReferenceException>(e.InnerException);
            }
            finally
            {
                File.Move("scene.gltf.away", "Asset/ComplexModel/scene.gltf");
            }
        }
    }
}
