namespace AlraLio.Utility
{
	/// <summary>
	/// A QR decomposition(orthogonal-triangular decomposition) interface
	/// </summary>
	public interface IQrDecomposition
	{
		/// <summary>
		/// If the matrix is full rank
		/// </summary>
		bool IsFullRank { get; }

		/// <summary>
		/// The upper triangular factor
		/// </summary>
		IMatrix UpperTriangularFactor { get; }

		/// <summary>
		/// The orthogonal factor
		/// </summary>
		IMatrix OrthogonalFactor { get; }

		/// <summary>
		/// Function to solve the problem
		/// </summary>
		/// <param name="rhs">The right-hand side of the problem</param>
		/// <returns>The solution of the problem</returns>
		IMatrix Solve(IMatrix rhs);
	}
}
