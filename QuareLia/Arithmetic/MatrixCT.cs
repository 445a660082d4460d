/*
 * A fixed-size grid of doubles sized at construction; Height counts rows, Width counts columns,
 * and the indexer reads and writes cells directly.
 */
namespace QuareLia.Arithmetic
{
    public class MatrixCT
    {
        private readonly double[,] _matrix;

        public MatrixCT(int dim1, int dim2)
        {
            _matrix = new double[dim1, dim2];
        }

        public int Height => _matrix.GetLength(0);

        public int Width => _matrix.GetLength(1);

        public double this[int x, int y]
        {
            get { return _matrix[x, y]; }
            set { _matrix[x, y] = value; }
        }
    }
}
