namespace CinemaDirector
{
	using UnityEngine;

	/// <summary>
	/// Defines an optimizable track, or cutscene item.
	/// </summary>
	internal interface IOptimizable
	{
		/// <summary>
		/// Gets or sets a value indicating whether or not the cutscene item can be optimized.
		/// </summary>
		bool CanOptimize { get; set; }

		/// <summary>
		/// Optimizes the cutscene item.
		/// </summary>
		void Optimize();
	}
}
