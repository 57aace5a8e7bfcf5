using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Fits the virtual canvas into the window at the largest scale that keeps its shape, centred,
    /// with black bars on the two sides it does not fill.
    /// </summary>
    public class BoxingViewportAdapter
    {
        private readonly GraphicsDevice _graphicsDevice;
        private readonly int _virtualWidth;
        private readonly int _virtualHeight;
        private Matrix _scaleMatrix;

        public BoxingViewportAdapter(GameWindow window, GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight)
        {
            _graphicsDevice = graphicsDevice;
            _virtualWidth = virtualWidth;
            _virtualHeight = virtualHeight;
            // A window resized by the user raises ClientSizeChanged; a new back buffer size set by
            // the game resets the device instead.
            window.ClientSizeChanged += (sender, e) => Reset();
            graphicsDevice.DeviceReset += (sender, e) => Reset();
        }

        /// <summary>
        /// Boxes the canvas into the current back buffer.
        /// </summary>
        public void Reset()
        {
            PresentationParameters window = _graphicsDevice.PresentationParameters;
            float scale = Math.Min(window.BackBufferWidth / (float)_virtualWidth, window.BackBufferHeight / (float)_virtualHeight);
            _scaleMatrix = Matrix.CreateScale(scale, scale, 1f) * Matrix.CreateTranslation((window.BackBufferWidth - _virtualWidth * scale) / 2f, (window.BackBufferHeight - _virtualHeight * scale) / 2f, 0f);
        }

        public Matrix GetScaleMatrix()
        {
            return _scaleMatrix;
        }
    }
}
