namespace CinemaDirector
{
	/// <summary>
	/// Defines the revert mode for a RevertableTrack.
	/// </summary>
	public enum RevertMode
	{
		/// <summary>
		/// Revert to the objects initial state.
		/// </summary>
		Revert,


		/// <summary>
		/// Finalize the state of the objects by maintaining the final position.
		/// </summary>
		Finalize
	}
}
