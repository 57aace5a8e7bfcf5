namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// One ball a cannon throws: the cell it lands on and its flying position.
    /// </summary>
    class Bubble_Shoot
    {
        public int row;
        public int col;
        public TweenAccesors.TweenObject _position;
    }
}
