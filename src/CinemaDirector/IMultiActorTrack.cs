namespace CinemaDirector
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Defines a 'multi-actor' track that has more than one actor.
	/// </summary>
	public interface IMultiActorTrack
	{
		/// <summary>
		/// Gets all of the actors on this MultiActorTrack as a list.
		/// </summary>
		List<Transform> Actors { get; }
	}
}
