/*
 * Builds a fixed 3D scene in code and makes it the control's whole content. It places a
 * perspective camera over an 18 by 18 square in the z = 0 plane and adds a red directional light.
 * The square is made of two triangles that carry opposite front and back materials. Nothing is
 * animated or updated after construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace Weiqi.Board
{
    /// <summary>
    /// WeiqiBoard3D.xaml の相互作用ロジック
    /// </summary>
    public partial class WeiqiBoard3D : UserControl
    {
        public WeiqiBoard3D()
        {
            InitializeComponent();
            // The scene is built after InitializeComponent, and init replaces Content, so anything
            // loaded from XAML content is discarded.
            init();
        }

        private void init()
        {
            Viewport3D v3d = new Viewport3D();

            Model3DGroup p = new Model3DGroup();

            GeometryModel3D gmodel = new GeometryModel3D();

            ModelVisual3D mv3d = new ModelVisual3D();

            PerspectiveCamera myPCamera = new PerspectiveCamera();

            // Placing the camera at x = 9, y = 9 centres it over the square, which spans 0 to 18,
            // and it sits 39 units above the plane.
            myPCamera.Position = new Point3D(9, 9, 39);

            myPCamera.LookDirection = new Vector3D(0, 0, -1);

            // With a 60 degree field of view at distance 39, the visible width at the plane is
            // about 2 × 39 × tan 30° ≈ 45 units, so the 18-unit square fills roughly 40 percent of
            // it.
            myPCamera.FieldOfView = 60;

            //カメラのセット
            v3d.Camera = myPCamera;


            //環境指向光
            DirectionalLight myDirectionLight = new DirectionalLight();
            myDirectionLight.Color = Colors.Red;
            myDirectionLight.Direction = new Vector3D(-0.61, -0.50, -0.61);
            p.Children.Add(myDirectionLight);



            // The vertices go (0,0) → (0,18) → (18,18), and this winding gives a normal pointing
            // toward −z. A camera on the +z side therefore sees the back face, which here shows
            // the Red BackMaterial.
            MeshGeometry3D mg = new MeshGeometry3D();

            mg.Positions.Add(new Point3D(0, 0, 0));
            mg.Positions.Add(new Point3D(0, 18, 0));
            mg.Positions.Add(new Point3D(18, 18, 0));

            mg.TriangleIndices = new Int32Collection() { 0, 1, 2 };

            gmodel.Geometry = mg;
            //マテリアルの作成
            gmodel.Material = new DiffuseMaterial(Brushes.Cyan);
            gmodel.BackMaterial = new DiffuseMaterial(Brushes.Red);

            p.Children.Add(gmodel);

            GeometryModel3D gmodel2 = new GeometryModel3D();

            // This triangle winds the same way as the first, so from the camera it shows its Cyan
            // BackMaterial, and the two halves of the square look different.
            mg = new MeshGeometry3D();


            mg.Positions.Add(new Point3D(18, 18, 0));
            mg.Positions.Add(new Point3D(18, 0, 0));
            mg.Positions.Add(new Point3D(0, 0, 0));


            mg.TriangleIndices = new Int32Collection() { 0, 1, 2 };

            gmodel2.Geometry = mg;
            gmodel2.Material = new DiffuseMaterial(Brushes.Red);
            gmodel2.BackMaterial = new DiffuseMaterial(Brushes.Cyan);


            p.Children.Add(gmodel2);

            mv3d.Content = p;

            v3d.Children.Add(mv3d);

            this.Content = v3d;
        }



    }
}
