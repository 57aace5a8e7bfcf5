/*
 * Represents a fixed tile on the board grid at a given row and column, drawn with one set texture,
 * that never reports a color match with its neighbours.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Toy_Blast;
using Toy_Blast.Code_Files.Fixed_Items;


namespace Pet_Blast_Rescue.Script.Code_Files.Fixed_Items
{
    class Fixed_Brick : FixedGrid
    {
        /// <summary>
        /// Takes the next shared object index, then centres its image in its cell. For example, x =
        /// leftGap + col × imageWidth + imageWidth / 2, so leftGap 20, width 80 and col 2 give 20 +
        /// 160 + 40 = 220.
        /// </summary>
        public Fixed_Brick(int _row, int _col, string _matrix_value)
        {
            Object_in_list = object_index_counter;
            object_index_counter++;
            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            Fixed_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                                              GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, new Vector2(0.25f, 0.25f), 0, Color.White, "Toast");
        }

        public override void Update()
        {
            base.Update();
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            Image.Draw(spriteBatch);
        }

        /// <summary>
        /// Returns false for any arguments, so this tile reports no color match.
        /// </summary>
        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            return false;

        }
    }


}
