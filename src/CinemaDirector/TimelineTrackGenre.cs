namespace CinemaDirector
{
	/// <summary>
	/// Defines the type of a TimelineTrack.
	/// </summary>
	public enum TimelineTrackGenre
	{
		/// <summary>
		/// Specifies that the track is a GlobalTrack and can hold GlobalItems.
		/// </summary>
		GlobalTrack,
		/// <summary>
		/// Specifies that the track is an ActorTrack and can hold ActorItems.
		/// </summary>
		ActorTrack,
		/// <summary>
		/// Specifies that the track is a CharacterTrack and can hold PropSheets and MecanimItems.
		/// </summary>
		MultiActorTrack,
		/// <summary>
		/// Specifies that the track is a CharacterTrack and can hold AudioClipItems, PropSheets and MecanimItems.
		/// </summary>
		CharacterTrack,
		/// <summary>
		/// Specifies that the track is a ShotTrack and can hold CameraShots.
		/// </summary>
		ShotTrack
	}
}
