/*
 * Base for items fixed to one grid cell. It stores the cell, its pixel centre, a state string and
 * a sprite, and gives empty hooks for drawing, updating, relayout and hit tests that subclasses
 * override. The shown subclasses each copy object_index_counter into Object_in_list and then
 * increment it, which numbers those items in creation order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenEngine;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    public abstract class FixedGrid
    {
        /// <summary>
        /// Shared by every subclass, so the numbering continues across item types.
        /// </summary>
        public static int object_index_counter = 0;

        private TweenAccesors.TweenTexture2D _image;
        private Vector2 _fixed_position;
        private int object_in_list;
        private int _row;
        private int _col;
        private string matrix_value;
        private static Rectangle rect = new Rectangle(0, 0, 0, 0);
        private static Vector2 vect = new Vector2(0, 0);
        public Vector2 Fixed_position { get { return _fixed_position; } set { _fixed_position = value; } }
        public TweenAccesors.TweenTexture2D Image { get { return _image; } set { _image = value; } }
        public int Row { get{ return _row; } set { _row = value; } }
        public int Col { get { return _col; } set { _col = value; } }
        public string Matrix_value { get { return matrix_value; } set { matrix_value = value; } }
        public int Object_in_list { get { return object_in_list; } set { object_in_list = value; } }

        public virtual void Draw(SpriteBatch spriteBatch) { }
        public virtual void DrawUpperLayer(SpriteBatch spriteBatch) { }
        public virtual void Update() { }
        public virtual void UpdateConfiguration() { }
        public virtual bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue) { return false; }

        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        /// <summary>
        /// Fills one static Vector2 and returns it. Because Vector2 is a struct, the caller gets a
        /// copy that later calls do not change. In subclasses, writing Vector2(x, y) without new
        /// calls this method.
        /// </summary>
        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }
    }
}
