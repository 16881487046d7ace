namespace CinemaDirector.Helpers
{
	/// <summary>
	/// Defines a class that is bakeable to a flattened animation track.
	/// </summary>
	internal interface IBakeable
	{
		/// <summary>
		/// Bakes the bakeable track, or cutscene item.
		/// </summary>
		void Bake();
	}
}
