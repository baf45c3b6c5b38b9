// Stand-in for the Vivid engine's UI (Vivid.Resonance and its forms): nothing is drawn; the forms take the window's
// mouse, and Render prints their texts in one line.
using System;
using System.Collections.Generic;
using System.Linq;
using Vivid.App;
using Vivid.Resonance.Forms;

namespace Vivid.Resonance
{
    public class UI
    {
        public UIForm Root;
        bool wasDown;

        public void Update()
        {
            if (VividApp.MouseDown)
            {
                Root.Mouse(VividApp.MouseX, VividApp.MouseY, !wasDown);
            }
            wasDown = VividApp.MouseDown;
        }

        public void Render()
        {
            Console.WriteLine("ui: " + string.Join(" | ", Root.Texts()));
        }
    }
}

namespace Vivid.Resonance.Forms
{
    public class UIForm
    {
        public int X, Y, W, H;
        public string Text;
        // Takes the button, 0 for the left one.
        public Action<int> Click;
        public List<UIForm> Forms = new List<UIForm>();

        public UIForm Set(int x, int y, int w, int h, string text)
        {
            X = x;
            Y = y;
            W = w;
            H = h;
            Text = text;
            return this;
        }

        public void Add(UIForm form)
        {
            Forms.Add(form);
        }

        // The button is held at (mx, my) in the parent's place; press is true on the frame it went down.
        public virtual void Mouse(int mx, int my, bool press)
        {
            foreach (UIForm form in Forms)
            {
                form.Mouse(mx - X, my - Y, press);
            }
        }

        protected bool Over(int mx, int my)
        {
            return mx >= X && mx < X + W && my >= Y && my < Y + H;
        }

        public virtual string Shows()
        {
            return Text;
        }

        public IEnumerable<string> Texts()
        {
            return new[] { Shows() }.Concat(Forms.SelectMany(f => f.Texts())).Where(t => t != "");
        }
    }

    public class WindowForm : UIForm
    {
    }

    public class LabelForm : UIForm
    {
    }

    public class CheckBoxForm : UIForm
    {
        public bool Checked;

        public override void Mouse(int mx, int my, bool press)
        {
            if (press && Over(mx, my))
            {
                Checked = !Checked;
                Click(0);
            }
        }

        public override string Shows()
        {
            return Text + (Checked ? " [x]" : " [ ]");
        }
    }

    public class HorizontalSliderForm : UIForm
    {
        public float Max, Value;
        public Action<float> ValChanged;

        // Over it the mouse lies within its width, so the value stays within 0 to Max.
        public override void Mouse(int mx, int my, bool press)
        {
            if (Over(mx, my))
            {
                Value = (mx - X) / (float)W * Max;
                ValChanged(Value);
            }
        }

        public override string Shows()
        {
            return "slider " + Value;
        }
    }
}
