/*
 * A fixed-size grid of boxed cells holding double or Complex values, with a product that mixes
 * both kinds. Multiply creates the result grid and seeds each cell with a zero whose type follows
 * the top-left cells of the inputs. It then sums row-times-column terms, switching to Complex
 * through ToComplex whenever a Complex term or accumulator is met.
 */
namespace QuareLia.Arithmetic
{
    /// <summary>
    /// Matrix.
    /// </summary>
    public class Matrix
    {
        /// <summary>
        /// Cells are untyped; Multiply unboxes each one as double or Complex, so any other content
        /// makes the product throw, and null throws NullReferenceException.
        /// </summary>
        private readonly object[,] _matrix;

        public Matrix(int dim1, int dim2)
        {
            _matrix = new object[dim1, dim2];
        }

        public int Height => _matrix.GetLength(0);

        public int Width => _matrix.GetLength(1);

        public object this[int x, int y]
        {
            get { return _matrix[x, y]; }
            set { _matrix[x, y] = value; }
        }

        /// <summary>
        /// Cell (i, j) sums m1[i, k] * m2[k, j] over k below m1.Width, so m2 needs at least
        /// m1.Width rows; the result is m1.Height by m2.Width. A 2x2 of doubles [[1,2],[3,4]] times
        /// itself gives [[7,10],[15,22]].
        /// </summary>
        public static Matrix Multiply(Matrix m1, Matrix m2)
        {
            var result = new Matrix(m1.Height, m2.Width);

            for (int i = 0; i < result.Height; ++i)
            {
                for (int j = 0; j < result.Width; ++j)
                {
                    // The type of the accumulator is chosen from the top-left cells only; a double
                    // accumulator is promoted to Complex when a Complex term is met, and a double
                    // term is promoted when the accumulator is Complex.
                    if (m1[0, 0] is Complex || m2[0, 0] is Complex)
                    {
                        result[i, j] = new Complex(0.0, 0.0, 0);
                    }
                    else
                    {
                        result[i, j] = 0.0;
                    }

                    for (int k = 0; k < m1.Width; ++k)
                    {
                        if (m1[i, k] is Complex)
                        {
                            if (m2[k, j] is Complex)
                            {
                                result[i, j] = ToComplex(result[i, j]) + ((Complex)m1[i, k] * (Complex)m2[k, j]);
                            }
                            else
                            {
                                result[i, j] = ToComplex(result[i, j]) + ((Complex)m1[i, k] * (double)m2[k, j]);
                            }
                        }
                        else
                        {
                            if (m2[k, j] is Complex)
                            {
                                result[i, j] = ToComplex(result[i, j]) + ((double)m1[i, k] * (Complex)m2[k, j]);
                            }
                            else
                            {
                                if (result[i, j] is Complex)
                                {
                                    result[i, j] = ToComplex(result[i, j]) + ToComplex((double)m1[i, k] * (double)m2[k, j]);
                                }
                                else
                                {
                                    result[i, j] = (double)result[i, j] + ((double)m1[i, k] * (double)m2[k, j]);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Boxed doubles become Complex values with a zero imaginary part; Complex values pass
        /// through.
        /// </summary>
        private static Complex ToComplex(object value)
        {
            return value is Complex ? (Complex)value : new Complex((double)value, 0.0, 0);
        }
    }
}
