using Microsoft.Xna.Framework;
using MyCamera.ViewportAdapters;

namespace MyCamera
{
    /// <summary>
    /// The camera over the virtual canvas (480x800 in portrait). The screens lay everything out in
    /// canvas units; this camera maps them to window pixels and maps taps back.
    /// </summary>
    public class Camera2D
    {
        private readonly BoxingViewportAdapter _viewportAdapter;

        public float Zoom { get; set; }

        public Camera2D(BoxingViewportAdapter viewportAdapter)
        {
            _viewportAdapter = viewportAdapter;
            Zoom = 1f;
        }

        /// <summary>
        /// The camera never moves, so the parallax factor has nothing to scale.
        /// </summary>
        public Matrix GetViewMatrix(Vector2 parallax)
        {
            return Matrix.CreateScale(Zoom, Zoom, 1f) * _viewportAdapter.GetScaleMatrix();
        }

        /// <summary>
        /// A window point (a tap) in canvas units, so it can be tested against layout rectangles.
        /// </summary>
        public Vector2 ScreenToWorld(Vector2 screenPosition)
        {
            return Vector2.Transform(screenPosition, Matrix.Invert(GetViewMatrix(Vector2.Zero)));
        }
    }
}
