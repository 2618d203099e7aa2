/// <summary>
/// Fixed IDs the scripts name.
/// </summary>
public class Constants
{
	/// <summary>
	/// Word IDs of tips.
	/// </summary>
	public enum Tips
	{
		/// <summary>
		/// The new card's current lead material is at the highest level.
		/// </summary>
		NewCardCurrentLeadMaxLevel = 21600100,
	}
}
