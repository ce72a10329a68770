/*
 * Copies one row of a two-dimensional string array into a new one-dimensional array; a null matrix
 * or a row index at or beyond the row count yields an empty array instead of an error.
 */
namespace EllaLio.Core.Data.Utils
{
    public static class Matrix
    {
        public static string[] GetRow(string[,] matrix, int row)
        {
            var rowVector = new string[0];
            if (matrix != null)
            {
                if (row < matrix.GetLength(0))
                {
                    rowVector = new string[matrix.GetLength(1)];
                    for (var i = 0; i < matrix.GetLength(1); i++)
                    {
                       rowVector[i] = matrix[row, i];
                    }
                }
            }
            return rowVector;
        }
    }
}
