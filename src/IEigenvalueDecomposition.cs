namespace AlraLio.Utility
{
	/// <summary>
	/// A EigenvalueDecompisition interface
	/// </summary>
	public interface IEigenvalueDecomposition
	{
		/// <summary>
		/// Function to get the real part of the eigenvalue
		/// </summary>
		double[] RealEigenvalues { get; }

		/// <summary>
		/// Function to get the imaginary part of the eigenvalue
		/// </summary>
		double[] ImaginaryEigenvalues { get; }

		/// <summary>
		/// Get the eigenvector matrix
		/// </summary>
		IMatrix EigenvectorMatrix { get; }

		/// <summary>
		/// The diagonal matrix
		/// </summary>
		IMatrix DiagonalMatrix { get;}
	}
}
