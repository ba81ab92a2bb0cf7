/*
 * Dense row-major matrix that offers multiplication and inversion of an n×n array by Gauss-Jordan
 * elimination with partial pivoting.
 */
using System;

namespace StockCalc
{
    /// <summary>
    /// 矩阵，供 SMath.WeightFitting 解正规方程：乘法与求逆
    /// </summary>
    public class Matrix
    {
        private readonly int rows;
        private readonly int columns;

        /// <summary>
        /// 按行排列的元素
        /// </summary>
        public double[] elements;

        /// <summary>
        /// Element (i, j) is stored at i*columns+j; in a 2×3 matrix, element (1, 2) is at index 5.
        /// </summary>
        public Matrix(double[,] data)
            : this(data.GetLength(0), data.GetLength(1))
        {
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                    elements[i * columns + j] = data[i, j];
        }

        private Matrix(int rows, int columns)
        {
            this.rows = rows;
            this.columns = columns;
            elements = new double[rows * columns];
        }

        /// <summary>
        /// n 阶方阵的逆矩阵（高斯-约当消元，列主元）
        /// </summary>
        public static Matrix RerMatrix(double[,] data, int n)
        {
            var a = new double[n, n];
            // Array.Copy on two-dimensional arrays copies in row-major order, so the first n*n
            // elements of data fill a; data is expected to be n×n.
            Array.Copy(data, a, n * n);
            var result = new Matrix(n, n);
            // result starts as the identity and receives every row operation applied to a, so it
            // holds the inverse once a becomes the identity.
            for (int i = 0; i < n; i++)
                result.elements[i * n + i] = 1;

            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                // Picks the row at or below col with the largest absolute value in this column.
                for (int r = col + 1; r < n; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                // Only an exact zero pivot throws; a tiny nonzero pivot is still divided by.
                if (a[pivot, col] == 0)
                    throw new Exception("矩阵不可逆");

                for (int j = 0; j < n; j++)
                {
                    double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
                    t = result.elements[col * n + j]; result.elements[col * n + j] = result.elements[pivot * n + j]; result.elements[pivot * n + j] = t;
                }

                // The pivot is saved first, because a[col, col] becomes 1 partway through the
                // loop.
                double p = a[col, col];
                for (int j = 0; j < n; j++)
                {
                    a[col, j] /= p;
                    result.elements[col * n + j] /= p;
                }

                for (int r = 0; r < n; r++)
                {
                    // The factor is read before this row changes; the pivot row, already scaled,
                    // is subtracted f times.
                    double f = a[r, col];
                    if (r == col || f == 0)
                        continue;
                    for (int j = 0; j < n; j++)
                    {
                        a[r, j] -= f * a[col, j];
                        result.elements[r * n + j] -= f * result.elements[col * n + j];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Expects m1.columns to equal m2.rows; the inner sum runs over m1.columns.
        /// </summary>
        public static Matrix operator *(Matrix m1, Matrix m2)
        {
            var result = new Matrix(m1.rows, m2.columns);
            for (int i = 0; i < m1.rows; i++)
                for (int j = 0; j < m2.columns; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < m1.columns; k++)
                        sum += m1.elements[i * m1.columns + k] * m2.elements[k * m2.columns + j];
                    result.elements[i * m2.columns + j] = sum;
                }
            return result;
        }
    }
}
