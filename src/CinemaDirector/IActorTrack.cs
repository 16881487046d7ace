namespace CinemaDirector
{
	using UnityEngine;

	/// <summary>
	/// Defines an 'actor' track that has one actor.
	/// </summary>
	public interface IActorTrack
	{
		/// <summary>
		/// Gets the actor bound to this ActorTrack.
		/// </summary>
		Transform Actor { get; }
	}
}
