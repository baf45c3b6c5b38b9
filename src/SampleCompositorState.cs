/*
 * Shows an imported room and model through a post-processing Composite, with on-screen controls
 * for choosing its effects. InitState loads both models into Graph and builds four compositers. It
 * also gives Comp a Render delegate that draws the final texture over the screen, and wires
 * checkboxes and depth-of-field sliders. Each checkbox click flips one flag and calls setComp,
 * which rebuilds Comp's list from the flags. UpdateState spins the model and moves Light1 in a
 * circle. DrawState renders shadows, draws the graph directly only when no compositer is active,
 * then runs the composite and draws the UI.
 */
using SampleBase;
using System;
using Vivid;
using Vivid.App;
using Vivid.Composition;
using Vivid.Composition.Compositers;
using Vivid.Draw;
using Vivid.FX;
using Vivid.Import;
using Vivid.Light;
using Vivid.Material;
using Vivid.Scene;
using Vivid.Resonance.Forms;
using Vivid.Resonance;
using Vivid.Universe;
using Vivid.Universe.State;
using Vivid.Util;
using Vivid.Texture;

using OpenTK;


namespace Sample6_Compositor
{
    public class SampleCompositorState : SampleBaseState
    {

        public Entity3D Char1 = null;
        public Entity3D CubeRoom = null;
        /// <summary>
        /// Post-processing chain over Graph; setComp refills its Composites list, and InitState
        /// sets the delegate that puts its output on screen.
        /// </summary>
        public Composite Comp;
        public Compositer Blur;
        public Compositer Bloom;
        public Compositer Dof;
        public Compositer SSR;
        public Compositer Outline;
        public Compositer BloomUI;
        /// <summary>
        /// One flag per checkbox; setComp reads only these to decide which compositers join Comp.
        /// </summary>
        bool cBloom = false;
        bool cOutline = false;
        bool cBlur = false;
        bool cDof = false;

        public override void InitState()
        {
            base.InitState();

           
            // The as casts yield null if an import is not an Entity3D, and the following
            // SetMultiPass call would then throw a NullReferenceException.
            CubeRoom = Import.ImportNode("Asset/CubeRoom1T.obj") as Entity3D;
            CubeRoom.SetMultiPass();

            Char1 = Import.ImportNode("Asset/ComplexModel/scene.gltf") as Entity3D;
            Char1.SetMultiPass();

            Graph.Add(Char1);
            Graph.Add(CubeRoom);

            Char1.LocalScale = new Vector3(4.5f, 4.5f, 4.5f);
            Char1.SetPos(new Vector3(0, -1, 0));

            Comp = new Composite();
            // Comp draws from the same graph that holds both models.
            Comp.SetGraph(Graph);

            Blur = new BlurCompositer();
            Outline = new OutlineCompositer();
            Bloom = new BloomCompositer();
            Dof = new DOFCompositer();

            // Receives the composite's output texture and draws it as one image spanning AppInfo.W
            // by AppInfo.H with an all-ones colour.
            Comp.Render = delegate (Texture2D tex)
            {
                IntelliDraw.BeginDraw(false);
                IntelliDraw.DrawImg(0, 0, AppInfo.W, AppInfo.H, tex, new Vector4(1, 1, 1, 1), true);
                IntelliDraw.EndDraw(null, false);
            };


            SUI = new UI();

            // The root form spans the whole screen; the effect window and the depth-of-field
            // window hang from it.
            UIForm root = new UIForm().Set(0, 0, AppInfo.W, AppInfo.H, "");
            UIForm ws = new WindowForm().Set(32, 32, 350, 250, "Compositor");
            SUI.Root = root;
            root.Add(ws);

            UIForm dofWindow = new WindowForm().Set(32, 550, 350, 150, "Depth Of Field");
            root.Add(dofWindow);

            {
                UIForm rangeLabel = new LabelForm().Set(10, 70, 120, 20, "Focus Range");
                HorizontalSliderForm rangeSlider = new HorizontalSliderForm().Set(10, 100, 180, 5, "") as HorizontalSliderForm;
                rangeSlider.Max = 1f;
                UIForm rangeValue = new LabelForm().Set(200, 100, 120, 20, "R:0");

                // Each move shows the slider value in the R: label and passes the same value to
                // SetZRange; Max is set to 1 just above.
                rangeSlider.ValChanged = delegate (float v)
                {
                    rangeValue.Text = "R:" + v.ToString();
                    (Dof as DOFCompositer).SetZRange(v);
                };
               
                UIForm focusLabel = new LabelForm().Set(10, 25, 120, 20, "Z Focus");
                HorizontalSliderForm focusSlider = new HorizontalSliderForm().Set(10, 60, 180, 5, "") as HorizontalSliderForm;
                focusSlider.Max = 1f;
                UIForm focusValue = new LabelForm().Set(200, 55, 120, 25, "Z:0");

                // Same pattern as the range slider, but the value goes to SetZFocus and the Z:
                // label.
                focusSlider.ValChanged = delegate (float v)
                {
                    focusValue.Text = "Z:" + v.ToString();
                    (Dof as DOFCompositer).SetZFocus(v);
                };

                dofWindow.Add(rangeValue);
                dofWindow.Add(focusSlider);
                dofWindow.Add(focusLabel);
                dofWindow.Add(focusValue);
                dofWindow.Add(rangeSlider);
                dofWindow.Add(rangeLabel);


                UIForm cb = new CheckBoxForm().Set(20, 30, 28, 28, "Bloom?");
                UIForm cb2 = new CheckBoxForm().Set(20, 60, 28, 28, "Blur?");
                UIForm cb3 = new CheckBoxForm().Set(20, 90, 28, 28, "Outline?");
                UIForm cb4 = new CheckBoxForm().Set(20, 120, 28, 28, "Dof?");

                ws.Add(cb);
                ws.Add(cb2);
                ws.Add(cb3);
                ws.Add(cb4);

                // cDof is not reset here, but its initializer already makes it false.
                cBlur = cOutline = cBloom = false;

                // Each checkbox handler ignores its int argument, flips its own flag rather than
                // reading the checkbox, and rebuilds the chain.
                cb4.Click = delegate (int b)
                {
                    if (cDof == true)
                    {
                        cDof = false;
                    }
                    else
                    {
                        cDof = true;
                    }
                    setComp();
                };



                cb.Click = delegate (int b)
                {

                    if (cBloom == true)
                    {
                        cBloom = false;
                    }
                    else
                    {
                        cBloom = true;
                    }
                    setComp();

                };

                cb3.Click = delegate (int b)
                {

                    if (cOutline == true)
                    {
                        cOutline = false;
                    }
                    else
                    {
                        cOutline = true;
                    }
                    setComp();
                };

                cb2.Click = delegate (int b)
                {
                    if (cBlur == true)
                    {
                        cBlur = false;
                    }
                    else
                    {
                        cBlur = true;
                    }

                    setComp();
                };
            }




        }

        private void setComp()
        {
            // Clearing first lets a switched-off effect drop out, and the list is rebuilt in a
            // fixed order: bloom, blur, outline, dof. With bloom and dof checked, the list becomes
            // Bloom then Dof; with nothing checked it stays empty, which DrawState tests.
            Comp.Composites.Clear();

            if (cBloom == true)
            {
                Comp.AddCompositer(Bloom);
            }

            if (cBlur == true)
            {
                Comp.AddCompositer(Blur);
            }

            if (cOutline == true)
            {
                Comp.AddCompositer(Outline);
            }

            if (cDof == true)
            {
                Comp.AddCompositer(Dof);
            }

          
        }

        /// <summary>
        /// Light orbit angle in degrees, growing by 0.3 each update with no wrap.
        /// </summary>
        public float LightR = 0; 

        public override void UpdateState()
        {
            base.UpdateState();

            Char1.Turn(new Vector3(0, 1, 0));

            LightR += 0.3f;

            SUI.Update();


            // The angle in radians puts Light1 on a circle of radius 13 at height 3; at LightR 90
            // the light sits at (13, 3, 0).
            float lightRad = Maths.DegToRad(LightR);

            Light1.SetPos(new Vector3((float)Math.Sin(lightRad) * 13, 3, (float)Math.Cos(lightRad) * 13));
        }

        public override void DrawState()
        {
            // Shadows are rendered before either the direct scene render or the composite.
            Graph.RenderShadows();

            // With no active compositers the graph is drawn directly; otherwise drawing is left to
            // Comp, which was given the graph.
            if (Comp.Composites.Count == 0)
            {
                Graph.Render();
            }

            Comp.RenderFinal();

            // The UI is drawn after the scene and composite output.
            SUI.Render();
        }





    }


}
