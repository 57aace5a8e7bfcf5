namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// The jobs a fixed item queues for the board once its last stage is hit.
    /// </summary>
    enum Work
    {
        RocketToy,
        NutCreate,
        EggCreate
    }

    /// <summary>
    /// A queued fixed-item job: the item's cell, what it does, and the item's Object_in_list, by
    /// which the board finds it. The item removes the job once its work has landed.
    /// </summary>
    class MatrixUpdateObjects
    {
        public int row;
        public int col;
        public Work work;
        public int object_index;

        public MatrixUpdateObjects(int row, int col, Work work, int object_index)
        {
            this.row = row;
            this.col = col;
            this.work = work;
            this.object_index = object_index;
        }
    }
}
