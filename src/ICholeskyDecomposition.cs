namespace AlraLio.Utility
{
	/// <summary>
	/// Cholesky decomosition interface
	/// </summary>
	public interface ICholeskyDecomposition
	{
		/// <summary>
		/// Function to solve equation
		/// </summary>
		/// <param name="rhs">The rhs of an equation</param>
		/// <returns>The solution of the equation</returns>
		IMatrix Solve(IMatrix rhs);

		/// <summary>
		/// Whether the matrix is positive definite
		/// </summary>
		bool IsPositiveDefinite { get; }

		/// <summary>
		/// Whether the matrix is symmetric
		/// </summary>
		bool IsSymmetric { get; }

		/// <summary>
		/// The left triangle factor
		/// </summary>
		IMatrix LeftTriangularFactor { get; }
	}
}
