namespace AlraLio.Utility
{
	/// <summary>
	/// A matrix, as the decomposition interfaces take and give it.
	/// </summary>
	public interface IMatrix
	{
	}
}
