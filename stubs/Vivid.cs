// Stand-in for the Vivid engine (all of its namespaces but Vivid.Resonance): no window, GPU or model loader. The frame
// loop reads one mouse line a frame from standard input, and what a frame draws is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OpenTK;
using Vivid.Composition;
using Vivid.Light;
using Vivid.Scene;
using Vivid.Texture;
using Vivid.Universe.State;

namespace Vivid.App
{
    public static class AppInfo
    {
        public static int W, H;
    }

    public class VividApp
    {
        public static VividState InitState;
        public static int MouseX, MouseY;
        public static bool MouseDown;

        public VividApp(string title, int w, int h)
        {
            AppInfo.W = w;
            AppInfo.H = h;
        }

        // One frame per line "X Y B" of standard input; an empty line keeps the mouse as it was.
        public void Run()
        {
            MouseX = MouseY = 0;
            MouseDown = false;
            VividState state = InitState;
            state.InitState();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] m = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (m.Length == 3)
                {
                    MouseX = int.Parse(m[0]);
                    MouseY = int.Parse(m[1]);
                    MouseDown = m[2] == "1";
                }
                state.UpdateState();
                state.DrawState();
            }
        }
    }
}

namespace Vivid.Universe.State
{
    public class VividState
    {
        public virtual void InitState()
        {
        }

        public virtual void UpdateState()
        {
        }

        public virtual void DrawState()
        {
        }
    }
}

namespace Vivid.Scene
{
    public class Node3D
    {
        public string Name;
        public Vector3 LocalPos;
        public Vector3 LocalScale = Vector3.One;
        // Degrees about each axis.
        public Vector3 LocalTurn;

        public void SetPos(Vector3 pos)
        {
            LocalPos = pos;
        }

        public void Turn(Vector3 degrees)
        {
            LocalTurn += degrees;
        }
    }

    public class Entity3D : Node3D
    {
        public bool MultiPass;

        public void SetMultiPass()
        {
            MultiPass = true;
        }
    }

    public class SceneGraph3D
    {
        public List<Node3D> Nodes = new List<Node3D>();

        public void Add(Node3D node)
        {
            Nodes.Add(node);
        }

        public void RenderShadows()
        {
            foreach (Light3D light in Nodes.OfType<Light3D>())
            {
                Console.WriteLine("shadows from light at " + light.LocalPos);
            }
        }

        public void Render()
        {
            foreach (Node3D node in Nodes)
            {
                Console.WriteLine("draw " + node.Name + " at " + node.LocalPos + " turned " + node.LocalTurn);
            }
        }
    }
}

namespace Vivid.Light
{
    public class Light3D : Node3D
    {
        public Light3D()
        {
            Name = "light";
        }
    }
}

namespace Vivid.Import
{
    public static class Import
    {
        // The models are not parsed: a file that exists gives an entity named after it, a missing one null.
        public static Node3D ImportNode(string path)
        {
            return File.Exists(path) ? new Entity3D { Name = Path.GetFileName(path) } : null;
        }
    }
}

namespace Vivid.Texture
{
    // An image is only the words for what it holds.
    public class Texture2D
    {
        public string Holds;

        public Texture2D(string holds)
        {
            Holds = holds;
        }
    }
}

namespace Vivid.Composition
{
    public class Compositer
    {
        public string Name;

        public Compositer(string name)
        {
            Name = name;
        }

        public virtual Texture2D Pass(Texture2D tex)
        {
            return new Texture2D(tex.Holds + " > " + Name);
        }
    }

    public class Composite
    {
        public List<Compositer> Composites = new List<Compositer>();
        public Action<Texture2D> Render;
        SceneGraph3D graph;

        public void SetGraph(SceneGraph3D graph)
        {
            this.graph = graph;
        }

        public void AddCompositer(Compositer compositer)
        {
            Composites.Add(compositer);
        }

        // The graph's image goes through each compositer in chain order and the last is handed to Render.
        public void RenderFinal()
        {
            if (Composites.Count == 0)
            {
                return;
            }
            Texture2D tex = new Texture2D("graph of " + string.Join(", ", graph.Nodes.Select(n => n.Name)));
            foreach (Compositer compositer in Composites)
            {
                tex = compositer.Pass(tex);
            }
            Render(tex);
        }
    }
}

namespace Vivid.Composition.Compositers
{
    public class BloomCompositer : Compositer
    {
        public BloomCompositer() : base("bloom")
        {
        }
    }

    public class BlurCompositer : Compositer
    {
        public BlurCompositer() : base("blur")
        {
        }
    }

    public class OutlineCompositer : Compositer
    {
        public OutlineCompositer() : base("outline")
        {
        }
    }

    public class DOFCompositer : Compositer
    {
        public float ZFocus, ZRange;

        public DOFCompositer() : base("dof")
        {
        }

        public void SetZFocus(float z)
        {
            ZFocus = z;
        }

        public void SetZRange(float range)
        {
            ZRange = range;
        }

        public override Texture2D Pass(Texture2D tex)
        {
            return new Texture2D(base.Pass(tex).Holds + " (focus " + ZFocus + ", range " + ZRange + ")");
        }
    }
}

namespace Vivid.Draw
{
    public static class IntelliDraw
    {
        public static void BeginDraw(bool clear)
        {
        }

        public static void DrawImg(int x, int y, int w, int h, Texture2D tex, Vector4 tint, bool flip)
        {
            Console.WriteLine("image at " + x + "," + y + " " + w + "x" + h + " tint " + tint + ": " + tex.Holds);
        }

        public static void EndDraw(object fx, bool clear)
        {
        }
    }
}

namespace Vivid.Util
{
    public static class Maths
    {
        public static float DegToRad(float degrees)
        {
            return degrees * (float)Math.PI / 180f;
        }
    }
}

namespace Vivid.FX
{
}

namespace Vivid.Geometry
{
}

namespace Vivid.Material
{
}
