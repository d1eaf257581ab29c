namespace AlraLio.Utility
{
	/// <summary>
	/// A singular value decomposition interface
	/// </summary>
	public interface ISingularValueDecomposition
	{
		/// <summary>
		/// The condition number
		/// </summary>
		double Condition { get; }

		/// <summary>
		/// The two norm
		/// </summary>
		double Norm2 { get; }

		/// <summary>
		/// The effective numerical rank
		/// </summary>
		int Rank { get; }

		/// <summary>
		/// The singular values
		/// </summary>
		double[] Diagonal { get; }
	}
}
