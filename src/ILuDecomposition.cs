namespace AlraLio.Utility
{
	/// <summary>
	/// LU decomposition interface
	/// </summary>
	public interface ILuDecomposition
	{
		/// <summary>
		/// If the matrix is nonsingular
		/// </summary>
		bool IsNonSingular { get; }

		/// <summary>
		/// The determinat
		/// </summary>
		double Determinant { get; }

		/// <summary>
		/// Get the lower triangular factor
		/// </summary>
		IMatrix LowerTriangularFactor { get; }

		/// <summary>
		/// The upper triangular factor
		/// </summary>
		IMatrix UpperTriangularFactor { get; }

		/// <summary>
		/// The pivot permutation vector
		/// </summary>
		double[] PivotPermutationVector { get; }

		/// <summary>
		/// A function to solve the equation
		/// </summary>
		/// <param name="rhs">The equation</param>
		/// <returns>The solution of the equation</returns>
		IMatrix Solve(IMatrix rhs);
	}
}
